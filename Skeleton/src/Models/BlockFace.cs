/*
 * Holds a ring of 16 points of a given radius in the YZ plane, centred on the origin. It rescales
 * the ring when the radius changes and gives a per-vertex direction computed from each point's
 * neighbours.
 */
using System;
using Microsoft.Xna.Framework;

namespace Skeleton.Models
{
    public class BlockFace
    {
        private const double Epsilon = 0.0000001;
        public static readonly int NumberOfVerticies = 16;
        public Vector3[] Vertices { get; private set; }

        public float Radius;

        public BlockFace(float radius)
        {
            Radius = radius;

            Vertices = new Vector3[NumberOfVerticies];
            Vertices[0] = new Vector3(0, 0, Radius);
            // Each vertex is the previous one turned 22.5 degrees about X, starting from (0, 0,
            // R).
            var rotationStep = (float)(2 * Math.PI / NumberOfVerticies);
            for(var i = 1; i < NumberOfVerticies; ++i)
            {
                Vertices[i] = Vector3.Transform(Vertices[i - 1], Matrix.CreateRotationX(rotationStep));
            }
        }

        public void ChangeRadius(float newRadius)
        {
            // Radii below Epsilon, or equal to the current radius, are ignored, so the ring never
            // collapses to zero size.
            if (newRadius < Epsilon || Math.Abs(Radius - newRadius) < Epsilon) return;

            // Scaling every point by new/old keeps the ring's shape; going from radius 1 to 1.5
            // multiplies each vertex by 1.5.
            float ratio = newRadius/Radius;
            for (var i = 0; i < NumberOfVerticies; ++i)
            {
                Vertices[i] *= ratio;
            }

            Radius = newRadius;
        }

        public Vector3 GetNormal(int i)
        {
            var count = Vertices.Length;
            // Takes the sum of both neighbours minus twice the vertex, wrapping around at the
            // ends. On this centred ring the result points toward the centre.
            if(i == 0) return Vertices[count - 1] + Vertices[i + 1] - 2*Vertices[i];
            if (i == count - 1) return Vertices[i - 1] + Vertices[0] - 2*Vertices[i];
            return Vertices[i - 1] + Vertices[i + 1] - 2*Vertices[i];
        }
    }
}
