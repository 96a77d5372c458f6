/*
 * Holds a sphere as a public, mutable center point and radius.
 */
namespace GeometryAlgorithm
{
    using UnityEngine;

    public class Ball
    {
        public Vector3 center;
        public float radius;

        public Ball(Vector3 center,float radius)
        {
            this.center = center;
            this.radius = radius;
        }
    }
}
