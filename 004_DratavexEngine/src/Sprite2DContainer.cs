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
                    List<Sprite2D> resources = new List<Sprite2D>();
                    void* container = Module1.GetSprite2DContainer();
                    int resourceCount = NativeMethods.ResourceContainer_GetCount(container);
                    for (int index = 0; index < resourceCount; ++index)
                    {
                        resources.Add(new Sprite2D((dratavex.Sprite2D*)NativeMethods.ResourceContainer_GetAt(container, index)));
                    }
                    return resources;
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
