/*
 * Names the worm's phases, which alternate between Stretch and PullUp once started.
 */
namespace Skeleton.SkeletonParts
{
    public enum WormState
    {
        Freeze,
        Stretch,
        PullUp
    }
}
