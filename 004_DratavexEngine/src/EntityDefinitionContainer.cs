namespace Dratavex.Engine
{
    using System.Collections.Generic;

    public partial class EntityDefinitionContainer
    {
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
