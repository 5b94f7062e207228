/*
 * Entry point: creates the Test game, runs its loop, and disposes it when the loop ends.
 */
namespace Skeleton
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (Test game = new Test())
            {
                game.Run();
            }
        }
    }
}
