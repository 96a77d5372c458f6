/*
 * Models a line through two points and offers its offset vector, its unit direction and the index
 * of the array point nearest the infinite line through them.
 */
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
                // Points from P0 to P1, so swapping the two points flips its sign.
                return (this.P1 - this.P0);
            }
        }

        public Vector2 direction
        {
            get
            {
                // If P0 equals P1 the vector is zero, and Unity then returns zero here.
                return (this.vectorForm).normalized;
            }
        }

        /// <summary>
        /// Uses the implicit line equation ax+by+c without normalizing, which is enough to rank
        /// distances. Returns the index of the nearest point, and the first one on a tie.
        /// </summary>
        public int ClosestPoint(Vector2[] points)
        {
            // For P0=(0,0) and P1=(1,0) this gives a=0, b=1 and c=0, so each point's value is its
            // y, and (2,3) scores 3.
            float a = this.P0.y - this.P1.y;
            float b = this.P1.x - this.P0.x;
            float c = (this.P0.x * this.P1.y) - (this.P1.x * this.P0.y);
            int closestIndex = 0;
            // Reading points[0] before the loop means an empty array throws.
            float closestDistance = ((a * points[0].x) + (b * points[0].y)) + c;
            if (closestDistance < 0f)
            {
                closestDistance = -closestDistance;
            }
            for (int i = 1; i < points.Length; i++)
            {
                float distance = ((a * points[i].x) + (b * points[i].y)) + c;
                if (distance < 0f)
                {
                    distance = -distance;
                }
                if (distance < closestDistance)
                {
                    closestIndex = i;
                    closestDistance = distance;
                }
            }
            return closestIndex;
        }
    }
}
