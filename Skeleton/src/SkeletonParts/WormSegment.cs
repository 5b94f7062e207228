/*
 * A skeleton part that wraps one Block and holds its volume constant: whenever the radii change,
 * the length is recomputed from the frustum volume formula. In Compression, Update grows both
 * radii by CompressionSpeed per call; in Tension it shrinks them; once a limit is reached the
 * segment returns to Stable. Position maps directly onto the block's back position, and drawing
 * passes the segment's Basis on to the block.
 */
using System;
using Skeleton.Models;
using SkeletonLibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Skeleton.SkeletonParts
{
    public class WormSegment:SkeletonPart
    {
        private const float DefaultVolume = 10;
        private const float DefaultMaxRadius = 2;
        private const float DefaultMinRadius = 1;
        private const float DefaultCompressionSpeed = 0.01f;

        public Block Block;
        private float maxRadius, minRadius, maxLength, volume;

        public WormSegmentState State = WormSegmentState.Stable;
        public float CompressionSpeed = DefaultCompressionSpeed;

        public WormSegment(GraphicsDevice graphicsDevice,
                           Vector3 position,
                           Vector3 direction,
                           float _volume = DefaultVolume,
                           float _maxRadius = DefaultMaxRadius,
                           float _minRadius = DefaultMinRadius)
        {
            maxRadius = _maxRadius;
            minRadius = _minRadius;
            volume = _volume;
            // This is the length when both radii equal maxRadius; with the defaults it is 10 /
            // (pi/3 * 12), about 0.80.
            maxLength = (float) CalculateLength(maxRadius, maxRadius, volume);

            // The segment starts at half the maximum radius. With the defaults that is radius 1,
            // which equals minRadius, giving a length of 10 / pi, about 3.18.
            Block = new Block(graphicsDevice, position, maxRadius/2, direction);
            AdjustLength();
        }

        public float AdjustLength()
        {
            var newLength = (float) CalculateLength(Block.FrontRadius, Block.BackRadius, volume);
            Block.Length = newLength;
            return newLength;
        }

        public override Vector3 Position
        {
            get { return Block.BackPosition; }
            set { Block.BackPosition = value; }
        }

        public static double CalculateLength(float rad1, float rad2, float vol)
        {
            // This inverts the frustum volume: L = V / (pi/3 * (a^2 + ab + b^2)), so larger radii
            // give a shorter segment.
            return vol/(Math.PI/3*(rad1*rad1 + rad1*rad2 + rad2*rad2));
        }

        public override void Initialize()
        {
          
        }

        public override Matrix Basis { get; set; }

        public override void Draw(Matrix globalSystem)
        {
            Block.Draw(Basis*globalSystem);
        }

        public override void Update(GameTime gameTime)
        {
            switch (State)
            {
                case WormSegmentState.Stable:
                    break;
                case WormSegmentState.Compression:
                    // Compression fattens the segment and so shortens it; at 0.01 per update,
                    // going from radius 1 to 2 takes about 100 updates.
                    if (Block.FrontRadius >= maxRadius || Block.BackRadius >= maxRadius) State = WormSegmentState.Stable;
                    else
                    {
                        Block.FrontRadius += CompressionSpeed;
                        Block.BackRadius += CompressionSpeed;
                    }
                    // The length is recomputed on every non-stable update, including the one that
                    // switches to Stable.
                    AdjustLength();
                    break;
                case WormSegmentState.Tension:
                    // Tension thins the segment and so lengthens it, stopping once either radius
                    // reaches minRadius.
                    if (Block.FrontRadius <= minRadius || Block.BackRadius <= minRadius) State = WormSegmentState.Stable;
                    else
                    {
                        Block.FrontRadius -= CompressionSpeed;
                        Block.BackRadius -= CompressionSpeed;
                    }
                    AdjustLength();
                    break;
                default:
                    break;
            }
        }
    }
}
