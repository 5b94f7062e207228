using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Skeleton.Models;
using Skeleton.SkeletonParts;

namespace Skeleton
{
    /// <summary>
    /// The game Program.Main runs: the axes, a cube at the origin and a crawling worm, seen from a
    /// fixed camera.
    /// </summary>
    public class Test : Game
    {
        GraphicsDeviceManager graphics;
        BasicEffect effect;
        Axis axis;
        Cube cube;
        Worm worm;

        public Test()
        {
            graphics = new GraphicsDeviceManager(this);
        }

        protected override void LoadContent()
        {
            // Axis, Cube and Block transform their vertices themselves, so World stays identity.
            effect = new BasicEffect(GraphicsDevice);
            effect.VertexColorEnabled = true;
            effect.View = Matrix.CreateLookAt(new Vector3(30, 25, 40), Vector3.Zero, Vector3.Up);
            effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, GraphicsDevice.Viewport.AspectRatio, 1, 200);

            axis = new Axis(GraphicsDevice);
            axis.Create3DAxis();

            // A part's basis is the zero matrix until it is set.
            cube = new Cube(GraphicsDevice) { Basis = Matrix.Identity };
            cube.Initialize();

            worm = new Worm(GraphicsDevice, new Vector3(12, 0, 6), 3) { Basis = Matrix.Identity };
            worm.Initialize();
            worm.StartToStretch();
        }

        protected override void Update(GameTime gameTime)
        {
            worm.Update(gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            effect.CurrentTechnique.Passes[0].Apply();

            axis.Draw();
            cube.Draw(Matrix.CreateTranslation(cube.Position));
            // CompositePart.Draw places the segments but not the worm itself.
            worm.Draw(Matrix.CreateTranslation(worm.Position));

            base.Draw(gameTime);
        }
    }
}
