/*
 * Models a truncated cone as two 16-point rings with a length and a direction, and draws its side
 * wall as a single triangle strip. The constructor sets the direction, builds both rings and fixes
 * the strip's index order. Radius changes go through the rings, and the length is set from
 * outside. Volume, FrontPosition and DirectionWithLength are recomputed from the current radii,
 * length and direction on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Skeleton.Models
{
    public class Block
    {
        BlockFace Front;
        BlockFace Back;

        public Vector3 BackPosition;
        private Vector3 direction;

        private readonly GraphicsDevice device;

        private readonly Vector2 TextureLeftTop = new Vector2(-1, 1);
        private readonly Vector2 TextureRightTop = new Vector2(1, 1);
        private readonly Vector2 TextureLeftBottom = new Vector2(-1, -1);
        private readonly Vector2 TextureRightBottom = new Vector2(1, -1);
        private short[] indexData;

        public double Volume
        {
            get
            {
                if (Front == null || Back == null) return 0;
                var a = Front.Radius;
                var b = Back.Radius;
                // This is the frustum volume, pi/3 * L * (a^2 + ab + b^2); for radii 1 and 1 and
                // length 3 it gives 3 * pi.
                return Math.PI / 3 * Length * (a * a + a * b + b * b);
            }
        }

        public float FrontRadius { get { return Front.Radius; } set { Front.ChangeRadius(value);} }
        public float BackRadius { get { return Back.Radius; } set { Back.ChangeRadius(value); } }
        public float Length { get; set; }

        public Vector3 FrontPosition
        {
            get { return BackPosition + DirectionWithLength; }
        }

        public Vector3 NormalDirection
        {
            get { return direction;}
            // The direction is stored as a unit vector so that DirectionWithLength has a magnitude
            // of exactly Length.
            set
            {
                direction = value;
                direction.Normalize();
            }
        }

        public Vector3 DirectionWithLength
        {
            get { return direction*Length;}
        }


        public Block(GraphicsDevice graphicsDevice, Vector3 position, float radius, Vector3 direction)
        {
            device = graphicsDevice;

            BackPosition = position;
            NormalDirection = direction;

            Front = new BlockFace(radius);
            Back = new BlockFace(radius);

            SetIndexBuffer();
        }

        public void SetIndexBuffer()
        {
            indexData = new short[BlockFace.NumberOfVerticies*2 + 2];
            var j = 0;
            for (short i = 0; i < BlockFace.NumberOfVerticies*2; i++)
            {
                // The loop interleaves the two rings. Even steps take front vertex i/2 and odd
                // steps take back vertex 16 + i/2, giving 0,16,1,17,...,15,31.
                indexData[j++] = (short)(i % 2 == 0 ? i / 2 : BlockFace.NumberOfVerticies + i / 2);
            }
            // Repeating the first pair (0, 16) closes the strip across the seam, for 34 indices in
            // all.
            indexData[j++] = 0;
            indexData[j++] = indexData[1];
        }

        private VertexPositionTexture[] getVerticies()
        {
           return null;
        }

        public void Draw(Matrix globalSystem)
        {
            var vertexData = new List<VertexPositionColor>();
            // The front ring becomes vertices 0-15 and the back ring 16-31, the order the index
            // buffer expects. The back ring is moved along DirectionWithLength before the shared
            // transform is applied.
            vertexData.AddRange(Front.Vertices.Select(x => new VertexPositionColor(Vector3.Transform(x, globalSystem), Color.Green)));
            vertexData.AddRange(Back.Vertices.Select(x => new VertexPositionColor(Vector3.Transform(x , Matrix.CreateTranslation(DirectionWithLength) * globalSystem), Color.Green)));

            // A strip of 34 indices yields 32 triangles, two for each ring edge.
            device.DrawUserIndexedPrimitives(
               PrimitiveType.TriangleStrip, 
               vertexData.ToArray(), 
               0,
               vertexData.Count, 
               indexData,
               0,
               BlockFace.NumberOfVerticies*2);
        }
    }
}
