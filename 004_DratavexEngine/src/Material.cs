namespace Dratavex.Engine
{
    using System;
    using static Dratavex.Engine.NativeMethods;

    /// <summary>
    /// A material resource that releases itself to the native material cache when disposed.
    /// </summary>
    public class Material : Resource, IDisposable
    {
        unsafe public Material(dratavex.Material *rawMaterial) :
            base((dratavex.Resource *)rawMaterial)
        {
        }

        private bool disposed_;

        private void CleanupMaterial()
        {            
            unsafe
            {
                // The base resource pointer is cast back to a material; it was stored from a
                // material pointer in the constructor.
                ResourceManager_ReleaseMaterial((dratavex.NativeMaterialCache *)GetMaterialContainer(), (dratavex.Material *)resource_);
            }
        }

        /// <summary>
        /// The material of this name from the material definition file, loading it on first use
        /// and taking a reference on it.
        /// </summary>
        unsafe public static Material GetOrLoad(string materialDefinitionPath, string materialName)
        {
            return new Material(ResourceManager_GetOrLoadMaterial((dratavex.NativeMaterialCache *)GetMaterialContainer(), materialDefinitionPath, materialName));
        }

        unsafe public dratavex.Material *GetRawMaterial()
        {
            return (dratavex.Material *)resource_;
        }

        /// <summary>Dispose resources</summary>
        protected virtual void Dispose(bool disposing)
        {
            // Release happens only through Dispose(true); a wrapper that is never disposed does
            // not release its material.
            if (disposing && !disposed_)
            {
                disposed_ = true;
                CleanupMaterial();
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
