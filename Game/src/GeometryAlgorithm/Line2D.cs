namespace GeometryAlgorithm
{
    using UnityEngine;

    public struct Line2D
    {
        public Vector2 P0;
        public Vector2 P1;

        public Line2D(Vector2 p0, Vector2 p1)
        {
            this.P0 = p0;
            this.P1 = p1;
        }

        public Vector2 vectorForm
        {
            get
            {
                return (this.P1 - this.P0);
            }
        }

        public Vector2 direction
        {
            get
            {
                return (this.vectorForm).normalized;
            }
        }

        /// <summary>
        /// Uses the implicit line equation ax+by+c without normalizing, which is enough to rank
        /// distances. Returns the index of the nearest point, and the first one on a tie.
        /// </summary>
        public int ClosestPoint(Vector2[] P)
        {
            float num = this.P0.y - this.P1.y;
            float num2 = this.P1.x - this.P0.x;
            float num3 = (this.P0.x * this.P1.y) - (this.P1.x * this.P0.y);
            int num4 = 0;
            float num5 = ((num * P[0].x) + (num2 * P[0].y)) + num3;
            if (num5 < 0f)
            {
                num5 = -num5;
            }
            for (int i = 1; i < P.Length; i++)
            {
                float num7 = ((num * P[i].x) + (num2 * P[i].y)) + num3;
                if (num7 < 0f)
                {
                    num7 = -num7;
                }
                if (num7 < num5)
                {
                    num4 = i;
                    num5 = num7;
                }
            }
            return num4;
        }
    }
}
