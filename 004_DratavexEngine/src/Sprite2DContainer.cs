namespace Dratavex.Engine
{
    using System.Collections.Generic;

    public partial class Sprite2DContainer
    {
        /// <summary>
        /// Wraps each sprite the native container holds, in the container's order; a new list is
        /// built on every read.
        /// </summary>
        public static List<Sprite2D> Resources
        {
            get
            {
                unsafe
                {
                    return Resource.GetAll(NativeHelpers.GetSprite2DContainer(), raw => new Sprite2D((dratavex.Sprite2D*)raw.ToPointer()));
                }
            }
        }

        /// <summary>
        /// Linear search by exact name; returns null when no sprite matches.
        /// </summary>
        public static Sprite2D GetSprite(string spriteName)
        {
            foreach (Sprite2D sprite in Resources)
            {
                if (sprite.Name == spriteName)
                {
                    return sprite;
                }
            }
            return null;
        }
    }
}
