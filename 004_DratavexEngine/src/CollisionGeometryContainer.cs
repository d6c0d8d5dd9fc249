using static Dratavex.Engine.NativeMethods;

namespace Dratavex.Engine
{
    public partial class CollisionGeometryContainer
    {
        unsafe public static void Release(CollisionGeometry geometry)
        {
            CollisionGeometryContainer_Release((dratavex.MemoryOwner *)GetCollisionGeometryContainer(), geometry.GetRawGeometry());
        }

        /// <summary>
        /// Calls IsOverUnderWorld with a direction of -1.
        /// </summary>
        public static bool IsOverWorld(RenderableEntity entity, SceneGraph sceneGraph)
        {
            return IsOverUnderWorld(entity, sceneGraph, -1.0f);
        }

        /// <summary>
        /// True when either the under test or the over test holds; the under test runs first and
        /// short-circuits the other.
        /// </summary>
        public static bool IsWithinWorld(RenderableEntity entity, SceneGraph sceneGraph)
        {
            return (IsUnderWorld(entity, sceneGraph) || IsOverWorld(entity, sceneGraph));
        }

        /// <summary>
        /// Calls IsOverUnderWorld with a direction of +1.
        /// </summary>
        public static bool IsUnderWorld(RenderableEntity entity, SceneGraph sceneGraph)
        {
            return IsOverUnderWorld(entity, sceneGraph, 1.0f);
        }

    }
}
