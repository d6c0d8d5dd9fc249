using System;
using Dratavex.Utils;

namespace Dratavex.Engine
{
    public class Resource
    {
        /// <summary>
        /// Protected so derived wrappers can read fields at fixed offsets from this base address.
        /// </summary>
        protected unsafe dratavex.Resource* resource_;

        // Constructor
        unsafe public Resource(dratavex.Resource* resource)
        {
            // The field is assigned before the check, but a null argument still ends in an
            // exception, so no wrapper exists around a null pointer.
            resource_ = resource;
            if(resource == null)
            {
                throw new NullReferenceException("Cannot create null resource");
            }
        }

        unsafe public string Name
        {
            // Copies the native characters into a new managed string on every read; edits to the
            // result do not reach the engine.
            get { return new string(Module1.GetResourceName(resource_)); }
        }

        unsafe public string FileName
        {
            get { return new string(Module1.GetResourceFileName(resource_)); }
        }
    }
}
