namespace GeometryAlgorithm
{
    using UnityEngine;

    /// <summary>
    /// Infinite line through P0 and P1.
    /// </summary>
    public struct Line3D
    {
        public Vector3 P0;
        public Vector3 P1;

        public Line3D(Vector3 p0, Vector3 p1)
        {
            this.P0 = p0;
            this.P1 = p1;
        }

        /// <summary>
        /// Foot of the perpendicular from point; a line of zero length gives P0.
        /// </summary>
        public Vector3 ProjectPoint(Vector3 point)
        {
            Vector3 d = this.P1 - this.P0;
            float sqrLength = d.sqrMagnitude;
            if (sqrLength == 0f)
            {
                return this.P0;
            }
            return this.P0 + d * (Vector3.Dot(point - this.P0, d) / sqrLength);
        }
    }
}
