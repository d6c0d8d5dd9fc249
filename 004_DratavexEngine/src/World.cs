namespace Dratavex.Engine
{
    using System;
    using System.Collections.Generic;
    using static Dratavex.Engine.NativeMethods;

    /// <summary>Provides dratavex runtime methods</summary>
    public partial class World : IDisposable
    {
        /// <summary>
        /// The same wrapper instance is returned on every read.
        /// </summary>
        public SceneGraph SceneGraph
        {
            get
            {
                return sceneGraph_;
            }
        }

        public ParticleSystem ParticleSystem
        {
            get
            {
                return particleSystem_;
            }
        }

        public World(string world_name)
        {
            CommonInit(world_name);
        }

        /// <summary>
        /// Creates the native world with its scene graph and particle system.
        /// </summary>
        unsafe private void CommonInit(string world_name)
        {
            rawWorld_ = World_Create(world_name);
            if (rawWorld_ == null)
            {
                throw new WorldException("Unable to create world \"" + world_name + "\".  The game engine is not running.");
            }
            sceneGraph_ = new SceneGraph(World_GetSceneGraph(rawWorld_));
            particleSystem_ = new ParticleSystem(World_GetParticleSystem(rawWorld_));
        }

        unsafe private void CleanupWorld()
        {
            World_Destroy(rawWorld_);
            rawWorld_ = null;
        }

        unsafe public void Render()
        {
            World_Render(rawWorld_);
        }

        /// <summary>
        /// Entities hit by the ray through the viewport point (x, y), nearest first.
        /// </summary>
        unsafe public List<IntersectionResult> IntersectionTest(int x, int y, int flags)
        {
            return GetIntersectionResults(World_IntersectionTest(rawWorld_, x, y, flags));
        }

        /// <summary>
        /// Entities hit by a ray cast straight down onto the XZ plane from the given height above
        /// the origin, nearest first.
        /// </summary>
        unsafe public List<IntersectionResult> XZPlaneIntersectionTest(float height)
        {
            return GetIntersectionResults(World_XZPlaneIntersectionTest(rawWorld_, height));
        }

        unsafe private List<IntersectionResult> GetIntersectionResults(int resultCount)
        {
            List<IntersectionResult> results = new List<IntersectionResult>();
            for (int index = 0; index < resultCount; ++index)
            {
                float squaredDistance;
                dratavex.Entity *rawEntity = World_GetIntersection(rawWorld_, index, &squaredDistance);
                results.Add(new IntersectionResult(EntityContainer.GetManagedReferenceFromRawEntity(rawEntity), squaredDistance));
            }
            return results;
        }

        unsafe public void IncrementUpdateCount()
        {
            World_IncrementUpdateCount(rawWorld_);
        }

        /// <summary>
        /// Returns the native result of a single iteration.
        /// </summary>
        unsafe public bool RunIteration()
        {
            return World_RunIteration(rawWorld_);
        }

        unsafe public dratavex.World *GetRawWorld()
        {
            return rawWorld_;
        }
                
        ParticleSystem particleSystem_;
        SceneGraph sceneGraph_;

        unsafe private dratavex.World *rawWorld_;

        /// <summary>Dispose resources</summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CleanupWorld();
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            // do not add code here. Use the Dispose(bool disposing) overload
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
