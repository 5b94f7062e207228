/*
 * Groups child skeleton parts and forwards Initialize, Update and Draw to each child in list
 * order. When drawing, each child receives its own translation, then this part's Basis, then the
 * incoming global matrix, so children sit in the parent's frame. This part's own Position is not
 * used in its Draw; a containing composite applies it when drawing this part.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SkeletonLibrary
{
    public class CompositePart : SkeletonPart 
    {
        public CompositePart()
        {
            // Parts starts empty, so the calls below do nothing until children are added; a null
            // list would make them throw.
            Parts = new List<SkeletonPart>();
        }

        Matrix basis;
        public override Matrix Basis
        {
            get
            {
                return basis;
            }
            set
            {
                basis = value;
            }
        }

        Vector3 pos;
        public override Vector3 Position
        {
            get
            {
                return pos;
            }
            set
            {
                pos = value;
            }
        }

        List<SkeletonPart> parts;
        public List<SkeletonPart> Parts
        {
            get
            {
                return parts;
            }
            set
            {
                parts = value;
            }
        }

        public override void Initialize()
        {
            foreach(SkeletonPart part in Parts)
            {
                part.Initialize();
            }
        }

        public override void Draw(Matrix globalSystem)
        {
            foreach (SkeletonPart part in Parts)
            {
                // With XNA's row-vector order the child's translation applies first, then Basis,
                // then globalSystem: a child at (1,0,0) under identity Basis and a global
                // translation of (5,0,0) is drawn at (6,0,0).
                part.Draw(Matrix.CreateTranslation(part.Position)* Basis * globalSystem);
            }
        }

        public override void Update(GameTime gameTime)
        {
            foreach (SkeletonPart part in Parts)
            {
                part.Update(gameTime);
            }
        }
    }
}
