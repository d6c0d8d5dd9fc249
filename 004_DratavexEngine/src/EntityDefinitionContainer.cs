namespace Dratavex.Engine
{
    using System.Collections.Generic;

    public partial class EntityDefinitionContainer
    {
        /// <summary>
        /// Creates an empty definition under the given name in the native container.
        /// </summary>
        public static EntityDefinition CreateEntityDefinition(string name)
        {
            unsafe
            {
                return new EntityDefinition(NativeMethods.EntityDefinitionContainer_Create(NativeHelpers.GetEntityDefinitionContainer(), name));
            }
        }

        /// <summary>
        /// Wraps each definition the native container holds, in the container's order; a new list is
        /// built on every read.
        /// </summary>
        public static List<EntityDefinition> Resources
        {
            get
            {
                unsafe
                {
                    return Resource.GetAll(NativeHelpers.GetEntityDefinitionContainer(), raw => new EntityDefinition((dratavex.EntityDefinition*)raw.ToPointer()));
                }
            }
        }

        /// <summary>
        /// Groups all definitions by FileName; a new dictionary is built on every read, so callers
        /// may change it freely.
        /// </summary>
        public static Dictionary<string,List<EntityDefinition> > ResourcesPerFile
        {
            get
            {
                List<EntityDefinition> resources = null;
                Dictionary<string, List<EntityDefinition>> sortedResources = null;

                resources = Resources;
                sortedResources = new Dictionary<string, List<EntityDefinition>>();
                foreach (EntityDefinition ent in resources)
                {
                    // The first definition seen for a file creates its list; later ones append,
                    // keeping the order of Resources.
                    if (!sortedResources.ContainsKey(ent.FileName))
                    {
                        sortedResources.Add(ent.FileName, new List<EntityDefinition>());
                    }
                    sortedResources[ent.FileName].Add(ent);
                }
                return sortedResources;
            }
        }
    }
}
