/*
 * Names the three states a single worm segment can take.
 */
namespace Skeleton.SkeletonParts
{
    public enum WormSegmentState
    {
        Stable,
        Compression,
        Tension
    }
}
