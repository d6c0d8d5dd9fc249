/*
 * Reads asset package files stored as a sequence of binary-serialized objects: an identifier
 * string, a version number, a dictionary of asset headers keyed by Guid, and then a dictionary of
 * raw asset bytes keyed by Guid. LoadHeaders reads and checks only the first three objects and
 * returns an instance that remembers the file path. Load later reopens that path, skips the same
 * three objects and reads the byte dictionary. GetAssetData answers lookups from that dictionary,
 * so Load must run before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Dratavex.Asset
{
    public class AssetPackageFile
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Set only by LoadHeaders through the private constructor. Load reopens this path, so the
        /// file must still be there with the same layout.
        /// </summary>
        private string loadedFilePath = "";

        [MethodImpl(MethodImplOptions.NoInlining)]
        private AssetPackageFile(string loadedFilePath, Dictionary<Guid, AssetHeader> assetHeaders)
        {
            this.loadedFilePath = loadedFilePath;
            this.assetHeaders = assetHeaders;
        }

        #endregion

        #region "Routines"

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AssetPackageFile LoadHeaders(string filePath)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = null;
            Stream stream = null;
            Dictionary<Guid, AssetHeader> assetHeaders = null;
            AssetPackageFile ret = null;

            try
            {
                formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // Both read methods resolve serialized types through SavedFileBinder.
                formatter.Binder = new Dratavex.Utils.SavedFileBinder();

                stream = File.Open(filePath, FileMode.Open);

                var fileID = (string)formatter.Deserialize(stream);

                if (fileID != FileID)
                {
                    throw new ApplicationException("Invalid FileID, file is not an Asset package");
                }

                var fileVersion = (uint)formatter.Deserialize(stream);

                // Any version other than CurrentVersion is rejected. With CurrentVersion at 1, a
                // file holding 0 or 2 throws.
                if (fileVersion > CurrentVersion || fileVersion < CurrentVersion)
                {
                    throw new ApplicationException("Invalid AssetPackage version number");
                }

                assetHeaders = (Dictionary<Guid, AssetHeader>)formatter.Deserialize(stream);

                ret = new AssetPackageFile(filePath, assetHeaders);
            }
            finally
            {
                // The stream is closed even when a check throws. Exceptions are not caught here
                // and reach the caller, so no instance is returned on failure.
                if (stream != null)
                {
                    stream.Dispose();
                }
            }

            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Load()
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = null;
            Stream stream = null;

            try
            {
                formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Binder = new Dratavex.Utils.SavedFileBinder();

                stream = File.Open(loadedFilePath, FileMode.Open);

                // These three reads discard the identifier, version and headers in the order
                // LoadHeaders reads them, which leaves the stream at the data dictionary. None of
                // them is checked again here.
                formatter.Deserialize(stream);
                formatter.Deserialize(stream);
                formatter.Deserialize(stream);

                assetData = (Dictionary<Guid, byte[]>)formatter.Deserialize(stream);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GetAssetData(Guid assetGuid)
        {
            // If the Guid is not in the loaded data, this new two-byte array of zeros is returned
            // instead of null.
            var ret = new byte[2];

            if (assetData != null)
            {
                if (assetData.ContainsKey(assetGuid))
                {
                    ret = assetData[assetGuid];
                }
            }
            else
            {
                // assetData stays null until Load has read the data dictionary.
                throw new ApplicationException("AssetPackage must be loaded before GetAssetData can be called");
            }

            return ret;
        }

        #endregion

        #region "Properties"

        private Dictionary<Guid, AssetHeader> assetHeaders;
        private Dictionary<Guid, byte[]> assetData;

        public Dictionary<Guid, AssetHeader> AssetHeaders
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return assetHeaders;
            }
        }

        public string LoadedFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return loadedFilePath;
            }
        }

        #endregion

        #region "Members"

        /// <summary>
        /// LoadHeaders compares the first serialized object with FileID and the second with
        /// CurrentVersion.
        /// </summary>
        public static string FileID = "AssetPackage";
        public static uint CurrentVersion = 1;

        #endregion
    }
}
