/*
 * Pairs a file path with an arbitrary data object. The path can only be set through the
 * constructor, while any caller can replace the data. The text form of an instance is just its
 * path.
 */
#region Using Directives

using System.Runtime.Serialization.Formatters.Binary;

using Dratavex.Maths;
using Dratavex.Utils;
using Dratavex.IO;

using Dratavex.Asset;
using Dratavex.Engine;
using Dratavex.Resource;

#endregion

namespace JalleNix
{
	public class BrokenSceneDependency
	{
		#region Accessors

        string filePath;
        public string FilePath
        {
            get
            {
                return filePath;
            }
            private set
            {
                filePath = value;
            }
        }

        object data;
        public object Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }

		#endregion

        #region Constructor

        public BrokenSceneDependency(string filePath)
        {
            FilePath = filePath;
        }

        #endregion

        /// <summary>
        /// Returns the stored path unchanged, so a null path given to the constructor gives null
        /// here.
        /// </summary>
        public override string ToString()
        {
            return FilePath;
        }
	}
}
