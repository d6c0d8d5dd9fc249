using static Dratavex.Engine.NativeMethods;

namespace Dratavex.Engine
{
    public partial class CollisionGeometryContainer
    {
        /// <summary>
        /// The collision geometry loaded under this name, taking a reference on it; give it back
        /// with Release.
        /// </summary>
        unsafe public static CollisionGeometry GetCollisionGeometry(string geometryName)
        {
            return new CollisionGeometry(CollisionGeometryContainer_GetCollisionGeometry((dratavex.MemoryOwner *)GetCollisionGeometryContainer(), geometryName));
        }

        /// <summary>
        /// Moves the entity straight down onto the collision geometry of the scene below it; false
        /// (and the entity left where it is) when there is none.
        /// </summary>
        unsafe public static bool SnapDown(RenderableEntity entity, SceneGraph sceneGraph)
        {
            return CollisionManager_SnapDown(GetCollisionManager(), sceneGraph.GetRawSceneGraph(), entity.GetRawEntity());
        }

        unsafe public static void Release(CollisionGeometry geometry)
        {
            CollisionGeometryContainer_Release((dratavex.MemoryOwner *)GetCollisionGeometryContainer(), geometry.GetRawGeometry());
        }

        /// <summary>
        /// Casts a vertical ray from the entity's position, down for a direction of -1 and up for
        /// +1, and tells whether it meets the collision geometry of the scene.
        /// </summary>
        unsafe private static bool IsOverUnderWorld(RenderableEntity entity, SceneGraph sceneGraph, float direction)
        {
            return CollisionManager_TestVerticalRay(GetCollisionManager(), sceneGraph.GetRawSceneGraph(), entity.GetRawEntity(), direction);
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
