/*
 * Abstract contract for skeleton parts, each with a position and basis, to be initialized, updated
 * and drawn under a global matrix.
 */
using Microsoft.Xna.Framework;

namespace SkeletonLibrary
{
    public abstract class SkeletonPart
    {
        public abstract void Initialize();
        public abstract Vector3 Position {get; set;}
        public abstract Matrix Basis { get; set; }
        public abstract void Draw(Matrix globalSystem);
        public abstract void Update(GameTime gameTime);
    }
}
