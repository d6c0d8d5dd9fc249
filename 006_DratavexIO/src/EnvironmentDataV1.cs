using System;
using System.Collections.Generic;

namespace Dratavex.IO
{
    /// <summary>
    /// Responsible for storing all the environment information relevant to Logic.
    /// This includes, but is not limited to, which additional objects to add,
    /// which object to download and set as the main environment.
    /// </summary>
    [Serializable]
    internal class EnvironmentDataV1
    {
        /// <summary>
        /// The name of the Environment.
        /// </summary>
        private string name;
        /// <summary>
        /// The fileName of the main 3D model file.
        /// </summary>
        private string mainModelFileName;
        /// <summary>
        /// The name of the file holding the geometry information.
        /// </summary>
        private string geometryFileName;
        /// <summary>
        /// A list of additional file models.
        /// Will be null if no additional items are required.
        /// </summary>
        private List<string> additionalModelFileNames;
        /// <summary>
        /// The data for the users environment description.
        /// </summary>
        private string description;
        /// <summary>
        /// The jpg image data holding a thumbnail to the scene.
        /// </summary>
        private byte[] thumbnailData;

        /// <summary>
        /// Constructor. Sets all the information.
        /// Users must no longer call this constructor. Deserialization only.
        /// </summary>
        /// <param name="name">The name of the Environment.</param>
        /// <param name="mainModelFileName">Name of the main 3D model file.</param>
        /// <param name="geometryFileName">The name of the file holding the geometry information.</param>
        /// <param name="additionalModelFileNames">A list of additional file models.</param>
        /// <param name="description">The data for the users environment description.</param>
        /// <param name="thumbnailData">>The jpg image data holding a thumbnail to the scene.</param>
        public EnvironmentDataV1(string name,
            string mainModelFileName, string geometryFileName, List<string> additionalModelFileNames,
            string description, byte[] thumbnailData)
        {
            // Every field is kept as given with no copy or check, so the caller's list and byte
            // array are shared with this object and null is stored as null.
            this.name = name;
            this.mainModelFileName = mainModelFileName;
            this.geometryFileName = geometryFileName;
            // May be null when no additional models are needed; readers of
            // AdditionalModelFileNames must test for both null and an empty list.
            this.additionalModelFileNames = additionalModelFileNames;
            this.description = description;
            // The array is held by reference, so changes the caller makes to it afterwards also
            // change the stored thumbnail.
            this.thumbnailData = thumbnailData;
        }// Constructor.

        /// <summary>
        /// Accessor to the Environment name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }// Name accessor.

        /// <summary>
        /// Accessor to the 3D model file name.
        /// Note: this will be NULL/EMPTY if we are only loading geometry for viewing by users.
        /// </summary>
        public string MainModelFileName
        {
            get
            {
                // May be null or empty when only geometry is loaded for viewing, so callers must
                // check before opening a model file.
                return this.mainModelFileName;
            }
        }// MainModelFileName accessor.

        /// <summary>
        /// Accessor for the geometry file name.
        /// </summary>
        public string GeometryFileName
        {
            get
            {
                return this.geometryFileName;
            }
        }// GeometryFileName accessor.

        /// <summary>
        /// Accessor for the additional model file names.
        /// Note: will be NULL/EMPTY if there are no additional items to load.
        /// </summary>
        public List<string> AdditionalModelFileNames
        {
            get
            {
                // The same list instance is returned, so callers that add or remove entries alter
                // this object's stored data; it may also be null.
                return this.additionalModelFileNames;
            }
        }// AdditionalModelFileName accessor.

        /// <summary>
        /// Accessor to the user description.
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }
        }// Description accessor.

        /// <summary>
        /// The jpg image data holding a thumbnail to the scene.
        /// </summary>
        public byte[] ThumbnailData
        {
            get
            {
                // The stored array is returned directly, not a copy, and may be null if none was
                // given.
                return this.thumbnailData;
            }
        }// ThumbnailData accessor.
    };// EnvironmentDataV1.
}
