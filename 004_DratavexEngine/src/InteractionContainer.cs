/*
 * Exposes the native interaction container as a list of Interaction wrappers, either flat or
 * grouped by each item's FileName. Both properties rebuild everything from the native side on each
 * read, so a caller that needs a stable view should keep the returned collection.
 */
namespace Dratavex.Engine
{
    using System.Collections.Generic;

    public partial class InteractionContainer
    {
        /// <summary>
        /// Wraps each interaction the native container holds, in the container's order; a new list is
        /// built on every read.
        /// </summary>
        public static List<Interaction> Resources
        {
            get
            {
                unsafe
                {
                    return Resource.GetAll(NativeHelpers.GetInteractionContainer(), raw => new Interaction((dratavex.Interaction*)raw.ToPointer()));
                }
            }
        }

        /// <summary>
        /// Groups in one pass. For example, items whose FileName values are a, b, a give one key
        /// per distinct name, each keeping the original order: {a: [1st, 3rd], b: [2nd]}.
        /// </summary>
        public static Dictionary<string, List<Interaction>> ResourcesPerFile
        {
            get
            {
                List<Interaction> resources = null;
                Dictionary<string, List<Interaction>> sortedResources = null;

                resources = Resources;
                sortedResources = new Dictionary<string, List<Interaction>>();
                foreach (Interaction interact in resources)
                {
                    if (!sortedResources.ContainsKey(interact.FileName))
                    {
                        sortedResources.Add(interact.FileName, new List<Interaction>());
                    }
                    sortedResources[interact.FileName].Add(interact);
                }
                return sortedResources;
            }
        }
    }
}
