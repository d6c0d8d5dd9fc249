namespace Dratavex.Engine
{
    using System;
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
