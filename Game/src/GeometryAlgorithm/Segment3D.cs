namespace GeometryAlgorithm
{
    using UnityEngine;

    /// <summary>
    /// Line segment from P0 to P1.
    /// </summary>
    public struct Segment3D
    {
        public Vector3 P0;
        public Vector3 P1;

        public Segment3D(Vector3 p0, Vector3 p1)
        {
            this.P0 = p0;
            this.P1 = p1;
        }

        /// <summary>
        /// Point of the segment nearest to point: the projection clamped to the two ends.
        /// </summary>
        public Vector3 NearestPoint(Vector3 point)
        {
            Vector3 d = this.P1 - this.P0;
            float sqrLength = d.sqrMagnitude;
            if (sqrLength == 0f)
            {
                return this.P0;
            }
            float t = Mathf.Clamp01(Vector3.Dot(point - this.P0, d) / sqrLength);
            return this.P0 + d * t;
        }
    }
}
