/*
 * Builds and draws a fixed set of coloured line segments: the three coordinate axes, a letter
 * glyph near the positive end of each axis, and unit tick marks along them. Create3DAxis fills the
 * vertex and index arrays once, and Draw submits them as a line list on each call, so Create3DAxis
 * must run before the first Draw. Both methods use the same two counts to size the arrays and to
 * set the primitive count.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Skeleton.Models
{
    public class Axis
    {
        GraphicsDevice device;
        VertexPositionColor[] vertices;
        short[] indexBuffer;
        BasicEffect effect;
        /// <summary>
        /// Vertices for the axis lines and the letter glyphs: 6 axis endpoints plus 16 glyph
        /// endpoints, 22 in all.
        /// </summary>
        int vertexCount = 22;
        /// <summary>
        /// Ticks per axis. Each tick adds two vertices on each of the three axes, so 10 ticks add
        /// 60 vertices.
        /// </summary>
        int metrCount = 10;

        public Axis(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        public void Create3DAxis()
        {
            float lineLength = 20;
            // Half the length of a tick mark, measured on either side of its axis.
            float Width = 0.5f;

            // With the default counts this is 82 slots: the 22 fixed vertices followed by 60 tick
            // vertices.
            vertices = new VertexPositionColor[vertexCount + metrCount*6];
            // Each consecutive pair is one line segment. X is white, Y green and Z red, and each
            // runs from -20 to 20.
            vertices[0] = new VertexPositionColor(new Vector3(-lineLength, 0, 0), Color.White);
            vertices[1] = new VertexPositionColor(new Vector3(lineLength, 0, 0), Color.White);
            vertices[2] = new VertexPositionColor(new Vector3(0, -lineLength, 0), Color.Green);
            vertices[3] = new VertexPositionColor(new Vector3(0, lineLength, 0), Color.Green);
            vertices[4] = new VertexPositionColor(new Vector3(0, 0, -lineLength), Color.Red);
            vertices[5] = new VertexPositionColor(new Vector3(0, 0, lineLength), Color.Red);

            // X
            vertices[6] = new VertexPositionColor(new Vector3(lineLength - 2, 1, 0), Color.White);
            vertices[7] = new VertexPositionColor(new Vector3(lineLength - 1, 4, 0), Color.White);
            vertices[8] = new VertexPositionColor(new Vector3(lineLength - 1, 1, 0), Color.White);
            vertices[9] = new VertexPositionColor(new Vector3(lineLength - 2, 4, 0), Color.White);

            // Y
            vertices[10] = new VertexPositionColor(new Vector3(1.5f, lineLength - 2.5f, 0), Color.White);
            vertices[11] = new VertexPositionColor(new Vector3(1.5f, lineLength - 4, 0), Color.White);
            vertices[12] = new VertexPositionColor(new Vector3(1.5f, lineLength - 2.5f, 0), Color.White);
            vertices[13] = new VertexPositionColor(new Vector3(2, lineLength - 1, 0), Color.White);
            vertices[14] = new VertexPositionColor(new Vector3(1.5f, lineLength - 2.5f, 0), Color.White);
            vertices[15] = new VertexPositionColor(new Vector3(1, lineLength - 1, 0), Color.White);

            // Z
            vertices[16] = new VertexPositionColor(new Vector3(0, 1, lineLength - 2), Color.White);
            vertices[17] = new VertexPositionColor(new Vector3(0, 1, lineLength - 1), Color.White);
            vertices[18] = new VertexPositionColor(new Vector3(0, 1, lineLength - 2), Color.White);
            vertices[19] = new VertexPositionColor(new Vector3(0, 4, lineLength - 1), Color.White);
            vertices[20] = new VertexPositionColor(new Vector3(0, 4, lineLength - 2), Color.White);
            vertices[21] = new VertexPositionColor(new Vector3(0, 4, lineLength - 1), Color.White);

            var j = vertexCount;
            // Ticks sit at 1 through 10 on each axis. X and Y ticks cross their axis along Z, and
            // Z ticks cross along X.
            for (var i = 1; i <= metrCount; i++)
            {
                vertices[j++] = new VertexPositionColor(new Vector3(i, 0, Width), Color.White);
                vertices[j++] = new VertexPositionColor(new Vector3(i, 0, -Width), Color.White);
                vertices[j++] = new VertexPositionColor(new Vector3(0, i, Width), Color.Green);
                vertices[j++] = new VertexPositionColor(new Vector3(0, i, -Width), Color.Green);
                vertices[j++] = new VertexPositionColor(new Vector3(Width, 0, i), Color.Red);
                vertices[j++] = new VertexPositionColor(new Vector3(-Width, 0, i), Color.Red);
            }

            // The index buffer is just 0 through 81 because the vertex array is already laid out
            // pair by pair; short is large enough for these counts.
            indexBuffer = new short[vertexCount + metrCount * 6];
            for (short i = 0; i < indexBuffer.Length; i++)
            {
                indexBuffer[i] = i;
            }
        }

        public void Draw()
        {
            // A line list reads indices two at a time, so 82 vertices give 41 segments. The arrays
            // built by Create3DAxis must already exist here.
            device.DrawUserIndexedPrimitives(
              PrimitiveType.LineList,
              vertices,
              // Vertex Offset
              0,
              // Number of Vertices
              vertexCount + metrCount * 6,
              //Index Buffer
              indexBuffer,
              // Index Offset
              0,
              //Primitive Count
              (vertexCount + metrCount * 6) / 2);
        }
    }
}
