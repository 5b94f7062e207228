using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SkeletonLibrary;

namespace Skeleton.Models
{
    public class Cube : SkeletonPart
    {
        #region Private Members
		private const int TOP_LEFT_FRONT = 0;
		private const int TOP_RIGHT_FRONT = 1;
		private const int BOTTOM_RIGHT_FRONT = 2;
		private const int BOTTOM_LEFT_FRONT = 3;
		private const int TOP_LEFT_BACK = 4;
		private const int TOP_RIGHT_BACK = 5;
		private const int BOTTOM_RIGHT_BACK = 6;
		private const int BOTTOM_LEFT_BACK = 7;

		// Cube.
		VertexPositionColor[] vertexData;
		int[] indexData;
        #endregion

		#region Private Methods
		/// <summary>
		/// Sets up the cubes vertexes/
		/// </summary>
		private void SetUpVertixes(Vector3 position)
		{
			// 8 corners in total.
			vertexData = new VertexPositionColor[8];

			// All the vertices are the same to start with.

			for (int i = 0; i < vertexData.Length; i++)
			{
				vertexData[i] = new VertexPositionColor( position, Color.Green );
			}

			// Make the Cube bigger according to width and height

			// Right Side
			vertexData[BOTTOM_RIGHT_FRONT].Position.X += Width;	
			vertexData[TOP_RIGHT_FRONT].Position.X += Width;

			// Top Side
			vertexData[TOP_RIGHT_FRONT].Position.Y += Height;
			vertexData[TOP_LEFT_FRONT].Position.Y += Height;
			vertexData[TOP_LEFT_BACK].Position.Y += Height;

			// Back Side
			vertexData[TOP_LEFT_BACK].Position.Z += Lenght;
			vertexData[BOTTOM_LEFT_BACK].Position.Z += Lenght;
			vertexData[BOTTOM_RIGHT_BACK].Position.X += Width;
			vertexData[BOTTOM_RIGHT_BACK].Position.Z += Lenght;
			vertexData[TOP_RIGHT_BACK].Position.X += Width;
			vertexData[TOP_RIGHT_BACK].Position.Y += Height;
			vertexData[TOP_RIGHT_BACK].Position.Z += Lenght;
		}

		/// <summary>
		/// Sets up the cubes indexes.
		/// </summary>
		private void SetUpIndixes()
		{
			indexData = new int[36] 
			{ 
				TOP_LEFT_FRONT,BOTTOM_RIGHT_FRONT,BOTTOM_LEFT_FRONT,		//Front Face.
				TOP_LEFT_FRONT,TOP_RIGHT_FRONT,BOTTOM_RIGHT_FRONT,
				TOP_LEFT_FRONT,BOTTOM_LEFT_FRONT,BOTTOM_LEFT_BACK,		//Left Face.
				TOP_LEFT_FRONT, BOTTOM_LEFT_BACK, TOP_LEFT_BACK,
				TOP_RIGHT_FRONT, BOTTOM_RIGHT_BACK, BOTTOM_RIGHT_FRONT,		//Right Face.
				TOP_RIGHT_FRONT, TOP_RIGHT_BACK, BOTTOM_RIGHT_BACK,
				TOP_LEFT_FRONT, TOP_RIGHT_BACK, TOP_RIGHT_FRONT,		// Top Face.
				TOP_LEFT_FRONT, TOP_LEFT_BACK, TOP_RIGHT_BACK,
				BOTTOM_LEFT_FRONT, BOTTOM_RIGHT_FRONT, BOTTOM_LEFT_BACK,		// Bottom Face.
				BOTTOM_RIGHT_FRONT, BOTTOM_RIGHT_BACK, BOTTOM_LEFT_BACK,
				TOP_LEFT_BACK,BOTTOM_LEFT_BACK,BOTTOM_RIGHT_BACK,		// Back Face.
				TOP_LEFT_BACK,BOTTOM_RIGHT_BACK,TOP_RIGHT_BACK
			};
		}
		#endregion

		#region Public Members

		GraphicsDevice GameDevice { get; set; }
        public Texture2D Texture { get; set; }
        public override Vector3 Position
        {
            get;
            set;
        }
        public override Matrix Basis
        {
            get;
            set;
        }

        // Height of the cube.
		public float Height { get; set; }
		// Width of the cube.
		public float Width { get; set; }
		// Lenght of the cube.
		public float Lenght { get; set; }

		// Constructor.
		public Cube(GraphicsDevice device)
		{
			// reference the graphics device.
			GameDevice = device;
			//  Set the height, width and depth to 1 - this will create a cube.
            Lenght = Width = Height = 1;
		}

		// Create all the cubes vertexes and index them.
        public override void Initialize()
		{
            SetUpVertixes(Vector3.Zero);
			SetUpIndixes();
		}
		
		// Draw the cube.
		public override void Draw(Matrix globalSystem)
		{
            // Vertices are transformed by the cube's own Basis and the parent's frame on a copy, so
            // the stored model-space corners stay unchanged between frames.
            var localData = (VertexPositionColor[])vertexData.Clone();
            for (var i = 0; i < localData.Length; ++i)
                localData[i].Position = Vector3.Transform(localData[i].Position, Basis * globalSystem);

            // 8 corners, 36 indices, 12 triangles: two per face.
            GameDevice.DrawUserIndexedPrimitives(
			   PrimitiveType.TriangleList, 
			   localData, 
			   // Vertex Offset
			   0, 
			   // Number of Vertices
			   8,
			   //Index Buffer
			   indexData, 
			   // Index Offset
			   0, 
			   //Primitive Count
			   12);
		}

        public override void Update(GameTime gameTime)
        {
        }
        #endregion
    }
}
