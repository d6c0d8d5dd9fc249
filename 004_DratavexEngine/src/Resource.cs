/*
 * Base wrapper for native resources. It holds the raw pointer that subclasses offset into and
 * reads the name and file name through NativeHelpers. GetAll turns a native container into a list
 * and leaves the wrapper type to the caller's delegate.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;

namespace Dratavex.Engine
{
    public class Resource
    {
        protected unsafe dratavex.Resource* resource_;

        // Constructor
        unsafe public Resource(dratavex.Resource* resource)
        {
            resource_ = resource;
            // resource_ is assigned before the check, but the throw aborts construction, so no
            // wrapper holding a null pointer leaves the constructor.
            if(resource == null)
            {
                throw new NullReferenceException("Cannot create null resource");
            }
        }

        unsafe public string Name
        {
            get { return new string(NativeHelpers.GetResourceName(resource_)); }
        }

        unsafe public string FileName
        {
            get { return new string(NativeHelpers.GetResourceFileName(resource_)); }
        }

        /// <summary>
        /// Wraps each item the native container holds, in the container's order; a new list is
        /// built on every call.
        /// </summary>
        unsafe internal static List<T> GetAll<T>(void* container, Func<IntPtr, T> wrap)
        {
            List<T> resources = new List<T>();
            int resourceCount = NativeMethods.ResourceContainer_GetCount(container);
            for (int index = 0; index < resourceCount; ++index)
            {
                // Each element is passed to wrap as an IntPtr, so one generic loop serves every
                // resource type.
                resources.Add(wrap((IntPtr)NativeMethods.ResourceContainer_GetAt(container, index)));
            }
            return resources;
        }
    }
}
