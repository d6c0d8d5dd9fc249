namespace Dratavex.Engine
{
    public partial class Sprite2DContainer
    {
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
