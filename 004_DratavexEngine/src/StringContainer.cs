/*
 * Collects the string resources from the native resource manager and offers them as a flat list,
 * grouped by source file, or searched by ID. Every member rebuilds the list by walking the whole
 * resource manager. Each lookup therefore scans all resources, and repeated lookups repeat the
 * scan.
 */
using System.Collections.Generic;

namespace Dratavex.Engine
{
    public partial class StringContainer
    {
        /// <summary>
        /// Wraps each string the native resource manager holds, in the container's order; a new list is
        /// built on every read.
        /// </summary>
        public static List<StringResource> Resources
        {
            get
            {
                unsafe
                {
                    List<StringResource> resources = new List<StringResource>();
                    void* container = NativeHelpers.GetResourceManager();
                    int resourceCount = NativeMethods.ResourceContainer_GetCount(container);
                    // The index covers every resource of any type, from 0 to count minus 1, and
                    // the count is read once before the loop.
                    for (int index = 0; index < resourceCount; ++index)
                    {
                        // The resource manager holds resources of every type; only strings are kept.
                        dratavex.Resource* resource = (dratavex.Resource*)NativeMethods.ResourceContainer_GetAt(container, index);
                        if (NativeHelpers.GetResourceType(resource) == dratavex.ResourceManager.Type.String)
                        {
                            resources.Add(new StringResource((dratavex.StringResource*)resource));
                        }
                    }
                    return resources;
                }
            }
        }

        /// <summary>
        /// There is one key per distinct FileName, and each list keeps resource order; an empty
        /// manager gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, List<StringResource>> ResourcesPerFile
        {
            get
            {
                List<StringResource> resources = null;
                Dictionary<string, List<StringResource>> sortedResources = null;

                resources = Resources;
                sortedResources = new Dictionary<string, List<StringResource>>();
                foreach (StringResource strRes in resources)
                {
                    if (!sortedResources.ContainsKey(strRes.FileName))
                    {
                        sortedResources.Add(strRes.FileName, new List<StringResource>());
                    }
                    sortedResources[strRes.FileName].Add(strRes);
                }
                return sortedResources;
            }
        }


        /// <summary>
        /// A linear search on the exact, case-sensitive ID; the first match ends it.
        /// </summary>
        public static bool DoesStringExist(string id)
        {
            foreach (StringResource strRes in Resources)
            {
                if (strRes.ID == id)
                {
                    return true;
                }
            }
            return false;
        }

        public static string LookupString(string id)
        {
            foreach (StringResource strRes in Resources)
            {
                if (strRes.ID == id)
                {
                    return strRes.Text;
                }
            }
            // A missing ID returns an empty string rather than null, so it looks the same as a
            // string whose text is empty; DoesStringExist tells the two apart.
            return "";
        }
    }
}
