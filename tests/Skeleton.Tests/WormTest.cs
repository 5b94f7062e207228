/*
 * Steps a three-segment worm with a fixed time step and checks segment states, block shapes and
 * positions as it moves through its phases. NewWorm builds the worm without a graphics device and
 * with an identity basis. UpdateUntil repeats updates until a wanted phase is reached. The tests
 * cover the stretch wave moving from the head, the head holding still during pull-up, Freeze
 * stopping all change, every part being updated, and BlockFace scaling its ring.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Skeleton.Models;
using Skeleton.SkeletonParts;
using Xunit;

namespace Skeleton.Tests
{
    /// <summary>
    /// Worm, WormSegment and Block use their GraphicsDevice only in Draw, so their logic runs
    /// without one.
    /// </summary>
    public class WormTest
    {
        /// <summary>
        /// Every Update in these tests passes this same 401 ms step, so each run repeats exactly.
        /// </summary>
        static readonly GameTime Step = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(401));

        static Worm NewWorm()
        {
            // The tail sits at (2,0,0), and Parts[2] is the head end of the chain.
            return new Worm(null, new Vector3(2, 0, 0), 3) { Basis = Matrix.Identity };
        }

        static WormSegment Segment(Worm worm, int i)
        {
            return (WormSegment)worm.Parts[i];
        }

        /// <summary>
        /// The 1000-step cap turns a phase that is never reached into a failed assertion instead of
        /// an endless loop.
        /// </summary>
        static void UpdateUntil(Worm worm, WormState state)
        {
            for (var i = 0; i < 1000 && worm.State != state; i++)
            {
                worm.Update(Step);
            }
            Assert.Equal(state, worm.State);
        }

        [Fact]
        public void WormStretchesFromTheHeadThenPullsUpAndStretchesAgain()
        {
            var worm = NewWorm();
            worm.Initialize();
            // The head segment's volume and length are read before any update, as baselines for
            // the later checks.
            var volume = Segment(worm, 2).Block.Volume;
            var length = Segment(worm, 2).Block.Length;
            worm.StartToStretch();

            // The first step compresses only the head segment, and the next step passes
            // compression on to segment 1.
            worm.Update(Step);
            Assert.Equal(WormSegmentState.Compression, Segment(worm, 2).State);
            Assert.Equal(WormSegmentState.Stable, Segment(worm, 1).State);

            worm.Update(Step);
            Assert.Equal(WormSegmentState.Compression, Segment(worm, 1).State);
            Assert.Equal(WormSegmentState.Stable, Segment(worm, 0).State);
            // Compression widens the front face past radius 1 and shortens the block, while the
            // volume stays equal to four decimals.
            Assert.True(Segment(worm, 2).Block.FrontRadius > 1);
            Assert.True(Segment(worm, 2).Block.Length < length);
            Assert.Equal(volume, Segment(worm, 2).Block.Volume, 4);
            // While stretching the tail stays and the segments stay chained.
            Assert.Equal(new Vector3(2, 0, 0), worm.Position);
            Assert.Equal(Segment(worm, 1).Block.FrontPosition, worm.Parts[2].Position);

            // By pull-up every segment is Stable again and shorter than half its starting length.
            UpdateUntil(worm, WormState.PullUp);
            Assert.All(worm.Parts, p => Assert.Equal(WormSegmentState.Stable, ((WormSegment)p).State));
            Assert.All(worm.Parts, p => Assert.True(((WormSegment)p).Block.Length < length / 2));

            // While the worm pulls up, the head's X holds to three decimals and the tail moves.
            var head = worm.HeadPosition;
            var tail = worm.Position;
            for (var i = 0; i < 50; i++)
            {
                worm.Update(Step);
                Assert.Equal(head.X, worm.HeadPosition.X, 3);
            }
            Assert.NotEqual(tail, worm.Position);

            // Stretching again restores the tail segment's starting length and volume.
            UpdateUntil(worm, WormState.Stretch);
            Assert.Equal(length, Segment(worm, 0).Block.Length, 1);
            Assert.Equal(volume, Segment(worm, 0).Block.Volume, 4);
        }

        [Fact]
        public void FreezeStopsAllChange()
        {
            var worm = NewWorm();
            // A new worm stands still until it is told to stretch.
            worm.Update(Step);
            Assert.All(worm.Parts, p => Assert.Equal(WormSegmentState.Stable, ((WormSegment)p).State));

            worm.StartToStretch();
            worm.Update(Step);
            worm.Update(Step);
            // Freezing mid-stretch means twenty more updates must leave the lengths, the head and
            // the phase unchanged.
            worm.Freeze();
            var lengths = worm.Parts.Select(p => ((WormSegment)p).Block.Length).ToArray();
            var head = worm.HeadPosition;

            for (var i = 0; i < 20; i++)
            {
                worm.Update(Step);
            }

            Assert.Equal(WormState.Freeze, worm.State);
            Assert.Equal(lengths, worm.Parts.Select(p => ((WormSegment)p).Block.Length).ToArray());
            Assert.Equal(head, worm.HeadPosition);
            Assert.Equal(WormSegmentState.Stable, Segment(worm, 0).State);
        }

        [Fact]
        public void CompositePartUpdatesEveryPart()
        {
            var worm = NewWorm();
            worm.Initialize();
            // Putting every segment into Compression shows that one update reaches all parts: each
            // back radius becomes 1.01.
            foreach (WormSegment segment in worm.Parts)
            {
                segment.State = WormSegmentState.Compression;
            }
            worm.StartToStretch();

            worm.Update(Step);

            Assert.All(worm.Parts, p => Assert.Equal(1.01f, ((WormSegment)p).Block.BackRadius, 4));
        }

        [Fact]
        public void BlockFaceScalesItsRingAndIgnoresTinyRadii()
        {
            // The vertices are copied to an array first, so the later checks compare against the
            // unscaled ring.
            var face = new BlockFace(1);
            var vertices = face.Vertices.ToArray();

            face.ChangeRadius(2);
            Assert.Equal(2, face.Radius);
            Assert.Equal(vertices.Select(v => v * 2), face.Vertices);

            // A radius of 0 and a tiny radius are both ignored, so the face keeps radius 2 and its
            // doubled ring.
            face.ChangeRadius(0);
            face.ChangeRadius(0.00000001f);
            Assert.Equal(2, face.Radius);
            Assert.Equal(vertices.Select(v => v * 2), face.Vertices);
        }
    }
}
