namespace GeometryAlgorithm
{
    using UnityEngine;

    public static class Math
    {
        /// <summary>
        /// Twice the signed area of start, end, p: positive when p is left of start→end, 0 when
        /// the three points are on one line.
        /// </summary>
        public static float IsLeft(Vector2 start, Vector2 end, Vector2 p)
        {
            return (end.x - start.x) * (p.y - start.y) - (p.x - start.x) * (end.y - start.y);
        }
    }
}
