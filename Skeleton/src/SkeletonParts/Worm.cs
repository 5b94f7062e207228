/*
 * Drives a chain of WormSegment parts through alternating stretch and pull-up phases. Segments are
 * laid end to end from the worm's origin along the worm's Basis. During a stretch the tail stays
 * fixed; during a pull-up the worm's Position is moved so the head stays where it was. Each phase
 * activates segments one at a time from last to first, more than 400 ms apart, and switches once
 * the first segment has settled back to Stable.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Skeleton.Models;
using SkeletonLibrary;
using System.Linq;

namespace Skeleton.SkeletonParts
{
    public class Worm : CompositePart
    {
        private TimeSpan lastActivationTime;
        /// <summary>
        /// Minimum time between two segment activations.
        /// </summary>
        private readonly TimeSpan MinActivationInterval = new TimeSpan(0, 0, 0, 0, 400);
        /// <summary>
        /// Index of the next segment to activate. It counts down and goes negative once every
        /// segment has been set.
        /// </summary>
        private int nextToAcivate;

        public WormState State { get; private set; }

        public float Length
        {
            get
            {
                return this.Parts.Sum(x =>
                {
                    var segment = x as WormSegment;
                    return  segment != null ? segment.Block.Length : 0;
                });
            }
        }

        public Vector3 HeadPosition
        {
            get
            {
                // Starts from the worm's position and adds each segment's length vector turned by
                // the worm's Basis; parts that are not segments add nothing.
                return Parts.Aggregate(this.Position,
                    (current, t) =>
                    {
                        var segment = t as WormSegment;
                        return segment != null ? current + Vector3.Transform(segment.Block.DirectionWithLength, this.Basis) : current;
                    });
            }
        }

        public Worm(GraphicsDevice graphicsDevice,Vector3 position, int segmentsCount)
        {
            this.Position = position;

            // All segments start at the origin pointing along X; AdjustFromBack then places each
            // one at the front of the segment before it.
            for (var i = 0; i < segmentsCount; i++) 
                Parts.Add(new WormSegment(
                                            graphicsDevice,
                                            Vector3.Zero,
                                            Vector3.UnitX) {Basis = Matrix.Identity}
                                            );

            AdjustFromBack();
        }

        public void AdjustFromBack()
        {
            AdjustSegmentPositions();
        }

        public void AdjustFromForward(Vector3 headPosition)
        {
            AdjustSegmentPositions();
            BindHeadToPoint(headPosition);
        }

        public void AdjustSegmentPositions()
        {
            // Positions are local to the worm: the first segment sits at zero, and each later one
            // sits at the previous segment's front end.
            Parts[0].Position = Vector3.Zero;
            for (var i = 1; i < Parts.Count; ++i)
            {
                var last = (WormSegment)Parts[i - 1];
                Parts[i].Position = last.Block.FrontPosition;
            }
        }

        public void BindHeadToPoint(Vector3 headPosition)
        {
            // Walks back from the head by every segment's vector, so the worm's Position ends up
            // where the chain must start for its tip to land on headPosition.
            Position = Parts.Aggregate(headPosition,
                    (current, t) =>
                    {
                        var segment = t as WormSegment;
                        return segment != null ? current - Vector3.Transform(segment.Block.DirectionWithLength, this.Basis) : current;
                    });

        }

        public void StartToStretch()
        {
            State = WormState.Stretch;
            // Starting the timer at the full interval lets the first activation fire on the first
            // update with a nonzero elapsed time.
            lastActivationTime = MinActivationInterval;
            nextToAcivate = Parts.Count - 1;
        }

        public void StartToPullUp()
        {
            State = WormState.PullUp;
            lastActivationTime = MinActivationInterval;
            nextToAcivate = Parts.Count - 1;
        }

        public void Freeze() { State = WormState.Freeze; }

        public override void Update(GameTime gameTime)
        {
            if (State == WormState.Freeze) return;

            // The head position is captured before the parts update, so a pull-up can hold the
            // head at its pre-update spot while segment lengths change.
            var headposition = HeadPosition;

            base.Update(gameTime);

            if (State == WormState.Stretch) AdjustFromBack();
            if (State == WormState.PullUp) AdjustFromForward(headposition);

            if (nextToAcivate >= 0)
            {
                lastActivationTime += gameTime.ElapsedGameTime;
                // The test is strictly greater, so activations are more than 400 ms apart. A
                // stretch sets segments to Compression, and a pull-up sets them to Tension.
                if (lastActivationTime.Ticks > MinActivationInterval.Ticks)
                {
                    lastActivationTime = TimeSpan.Zero;
                    (Parts[nextToAcivate] as WormSegment).State = State == WormState.Stretch ? WormSegmentState.Compression : WormSegmentState.Tension;
                    --nextToAcivate;
                }
            }
            else
            {
                // Segment 0 is activated last, so once it is Stable again the phase flips to the
                // other one and restarts from the last segment.
                if ((Parts[0] as WormSegment).State != WormSegmentState.Stable) return;
                if(State == WormState.Stretch) StartToPullUp(); else StartToStretch(); 
            }
        }
    }
}
