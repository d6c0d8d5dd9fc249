/*
 * Wraps a native texture resource, exposing its size and raw pointer, and returns it to the native
 * texture cache when disposed. The disposed_ flag limits the release to the first Dispose call.
 * The class has no finalizer, so a wrapper that is never disposed is never released through this
 * class. Width and Height are read from the native texture on each access.
 */
using System;
using static Dratavex.Engine.NativeMethods;

namespace Dratavex.Engine
{
    public class Texture : Resource, IDisposable
    {
        unsafe public Texture(dratavex.Texture *rawTexture) :
            base((dratavex.Resource *)rawTexture)
        {
        }

        private bool disposed_;

        private void CleanupTexture()
        {            
            unsafe
            {
                ResourceManager_ReleaseTexture((dratavex.NativeTextureCache *)GetTextureContainer(), (dratavex.Texture *)resource_);
            }
        }

        unsafe public UInt32 Width
        {
            get
            {
                return GetTextureWidth((dratavex.Texture *)resource_);
            }
        }
        unsafe public UInt32 Height
        {
            get
            {
                return GetTextureHeight((dratavex.Texture *)resource_);
            }
        }

        unsafe public dratavex.Texture *GetRawTexture()
        {
            return (dratavex.Texture *)resource_;
        }

        /// <summary>Dispose resources</summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !disposed_)
            {
                disposed_ = true;
                CleanupTexture();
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
