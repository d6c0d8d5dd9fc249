/*
 * Turns model names into path names by cutting a trailing numeric suffix. It also gets models from
 * the native model cache and releases them; each GetModel is meant to be matched by a Release.
 */
namespace Dratavex.Engine
{
    using System;
    using System.Collections.Generic;
    using static Dratavex.Engine.NativeMethods;

    public class ModelContainer
    {
        /// <summary>
        /// Only an underscore followed by digits up to the end of the name is cut, from the
        /// underscore on. "tree_12" gives "tree", while "tree_1a", "tree_" and "tree" come back
        /// unchanged. Only the last underscore counts, so "a_1_2" gives "a_1". char.IsNumber also
        /// accepts non-ASCII numeric characters.
        /// </summary>
        public static string GetModelPathNameFromModelName(string modelName)
        {
            string pathName = null;
            int index = 0;
            int lastUnderscore = 0;
            bool firstNumberFoundAfterUnderscore = false;
            pathName = (string)modelName.Clone();
            lastUnderscore = pathName.LastIndexOf('_');
            firstNumberFoundAfterUnderscore = false;
            if (lastUnderscore != -1)
            {
                for (index = (lastUnderscore + 1); index < pathName.Length; ++index)
                {
                    if (char.IsNumber(pathName[index]))
                    {
                        firstNumberFoundAfterUnderscore = true;
                        continue;
                    } 
                    firstNumberFoundAfterUnderscore = false;
                    break;
                }
            }
            if (firstNumberFoundAfterUnderscore)
            {
                pathName = pathName.Remove(lastUnderscore);
            }
            return pathName;
        }

        /// <summary>
        /// The model loaded under this name, taking a reference on it; it is loaded on first use.
        /// Give it back with Release.
        /// </summary>
        unsafe public static Model GetModel(string modelName)
        {
            return new Model(ModelContainer_GetModel((dratavex.NativeModelCache *)GetModelContainer(), modelName));
        }

        unsafe public static void Release(Model model)
        {
            dratavex.Model *rawModel = model.GetRawModel();
            ModelContainer_Release((dratavex.NativeModelCache *)GetModelContainer(), rawModel);
        }
    }
}
