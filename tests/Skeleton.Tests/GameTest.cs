using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Skeleton.Models;
using Skeleton.SkeletonParts;
using Xunit;

namespace Skeleton.Tests
{
    /// <summary>
    /// Opens the game's window, so it runs under the README's xvfb-run test command.
    /// </summary>
    public class GameTest
    {
        static Color[] BackBuffer(GraphicsDevice device)
        {
            var pixels = new Color[device.PresentationParameters.BackBufferWidth * device.PresentationParameters.BackBufferHeight];
            device.GetBackBufferData(pixels);
            return pixels;
        }

        [Fact]
        public void TestDrawsAxesCubeAndWormThenPartsArePlacedByPositionAndBasis()
        {
            using (var game = new Test())
            {
                for (var i = 0; i < 5; i++)
                {
                    game.RunOneFrame();
                }

                var device = game.GraphicsDevice;
                var frame = BackBuffer(device);
                Assert.Contains(Color.White, frame);
                Assert.Contains(Color.Red, frame);
                Assert.Contains(Color.Green, frame);

                // A cube among a composite's parts, drawn with the game's effect still applied:
                // only the composite initialises it, and its Position, its Basis and the
                // composite's Basis place it in or out of view.
                var worm = new Worm(device, Vector3.Zero, 1) { Basis = Matrix.Identity };
                var cube = new Cube(device) { Basis = Matrix.Identity };
                worm.Parts[0] = cube;
                worm.Initialize();

                device.Clear(Color.Black);
                worm.Draw(Matrix.Identity);
                Assert.Contains(Color.Green, BackBuffer(device));

                worm.Basis = Matrix.CreateTranslation(0, 100, 0);
                device.Clear(Color.Black);
                worm.Draw(Matrix.Identity);
                Assert.DoesNotContain(Color.Green, BackBuffer(device));

                cube.Position = new Vector3(0, -100, 0);
                device.Clear(Color.Black);
                worm.Draw(Matrix.Identity);
                Assert.Contains(Color.Green, BackBuffer(device));

                // The cube's own Basis is applied too.
                cube.Basis = Matrix.CreateTranslation(0, 100, 0);
                device.Clear(Color.Black);
                worm.Draw(Matrix.Identity);
                Assert.DoesNotContain(Color.Green, BackBuffer(device));
            }
        }
    }
}
