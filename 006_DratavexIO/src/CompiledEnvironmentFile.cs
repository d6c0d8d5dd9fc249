using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using Dratavex.Error;

namespace Dratavex.IO
{
	/// <summary>
	/// This class manages the saving and loading compiled environment file.
	/// </summary>
	public partial class CompiledEnvironmentFile
	{
		static UInt32 currentVersion = 1;
		Guid environmentGuid;
		string name;
		string description;
		byte[] thumbnailData;

		List<Guid> modelGuids;
		Guid geometryGuid;
		List<Guid> dependentFileGuids;

		Dictionary<Guid, CompressedFileHeader> compressedFileHeaderMap;
		Dictionary<Guid, CompressedFile> compressedFileDataMap;

		string loadedPathName;

		#region Constructors
		private CompiledEnvironmentFile()
		{
		}

		public CompiledEnvironmentFile( Guid guid, string name, List<string> modelPathNames, List<string> texturePathNames, string geometryPathName, string description, byte[] thumbnailData )
		{
			this.environmentGuid		= Guid.Empty;
			this.name					= "";
			this.description			= "";
			this.modelGuids				= new List<Guid>();
			this.geometryGuid			= Guid.Empty;
			this.dependentFileGuids		= new List<Guid>();
			
			this.compressedFileHeaderMap = new Dictionary<Guid,CompressedFileHeader>();
			this.compressedFileDataMap	= new Dictionary<Guid,CompressedFile>();

			this.loadedPathName			= "";

			//If no guid was provided, assign us a new one.
			if ( guid == Guid.Empty ) {
				this.environmentGuid = Guid.NewGuid();
			}
			else {
				this.environmentGuid = guid;
			}

			this.name							= name;
			this.description					= description;

			foreach ( string modelPathName in modelPathNames ) {
				modelGuids.Add( AddFileHeaderData( modelPathName ) );

				string materialPathName		= System.IO.Path.ChangeExtension( modelPathName, "mtrl" );
				dependentFileGuids.Add( AddFileHeaderData( materialPathName ) );
			}
			
			foreach ( string texturePathName in texturePathNames ) {
				dependentFileGuids.Add( AddFileHeaderData( texturePathName ) );
			}

			geometryGuid					= AddFileHeaderData( geometryPathName );

			this.thumbnailData				= thumbnailData;

			foreach ( KeyValuePair<Guid, CompressedFileHeader> pair in this.compressedFileHeaderMap ) {
				AddFileToCompressedData( pair.Key, pair.Value );
			}
		}

		/// <summary>
		/// Load the header of the compiled environment, and returns the results as a
		/// new CompiledEnvironmentFile object.
		/// </summary>
		/// <param name="pathName">Full pathname to load from</param>
		/// <returns>CompiledEnvironmentFile holding the header information of the file.</returns>
		public static CompiledEnvironmentFile LoadHeader( string pathName )
		{
			CompiledEnvironmentFile retVal = new CompiledEnvironmentFile();

			using ( Stream inFile = File.OpenRead( pathName ) )
			{
				BinaryFormatter formatter	= new BinaryFormatter();
				formatter.Binder			= new Dratavex.Utils.SavedFileBinder();

				UInt32 version				= (UInt32)formatter.Deserialize( inFile );

				if ( version != currentVersion ) {
					throw new ApplicationException( "Invalid CompiledEnvironmentFile version number" );
				}

				retVal.environmentGuid		= (Guid)formatter.Deserialize( inFile );
				retVal.name					= (string)formatter.Deserialize( inFile );

				retVal.description			= (string)formatter.Deserialize( inFile );
				retVal.modelGuids			= (List<Guid>)formatter.Deserialize( inFile );
				retVal.geometryGuid			= (Guid)formatter.Deserialize( inFile );
				retVal.thumbnailData		= (byte[])formatter.Deserialize( inFile );

				retVal.dependentFileGuids	= (List<Guid>)formatter.Deserialize( inFile );
				retVal.compressedFileHeaderMap	= (Dictionary<Guid, CompressedFileHeader>)formatter.Deserialize( inFile );
				retVal.compressedFileDataMap	= null;
				retVal.loadedPathName			= pathName;
			}

			return retVal;
		}

		#endregion

		#region Extraction/Saving

		public void Extract( string pathName )
		{
			//At the very least, we append a slash onto the end for easier
			//path constructions.
			if ( pathName[pathName.Length - 1] != Path.DirectorySeparatorChar ) {
				pathName = pathName + Path.DirectorySeparatorChar;
			}

			//Select items to extract	
			List<Guid> extractIds = new List<Guid>();

			//Skip ones that already exist with the same write time
			foreach ( KeyValuePair<Guid, CompressedFileHeader> pair in this.compressedFileHeaderMap ) {
				bool upToDate = false;

				//If the file exists with the same write time, nothing needs to be done.
				//If it doesn't have the same write time, we make it writable and extract anyway.
				string fullPath		= Path.Combine( Path.Combine( pathName, environmentGuid.ToString() ), pair.Value.FileName );

				if ( System.IO.File.Exists( fullPath ) ) {
					DateTime writeTime	= System.IO.File.GetLastWriteTime( fullPath );
					long fileWriteTime = writeTime.ToFileTime();

					if ( fileWriteTime == pair.Value.LastWriteFileTime ) {
						upToDate = true;
					}
					else {
						Dratavex.Utils.FileName.MakeFileWritable( fullPath );
					}
				}

				if ( upToDate == false ) {
					extractIds.Add( pair.Key );
				}
			}

			if ( extractIds.Count > 0 ) {
				if ( compressedFileDataMap == null )
					LoadCompressedFileDataMap();

				foreach ( Guid extractId in extractIds ) {
					//Files are extracted to: pathname\\(enviro_guid)
					string saveName		= Path.Combine( Path.Combine( pathName, environmentGuid.ToString() ), compressedFileHeaderMap[extractId].FileName );
					
					//We only overwrite it if the filetime is different
					compressedFileDataMap[extractId].Extract( saveName );
					System.IO.File.SetLastWriteTime( saveName, DateTime.FromFileTime( compressedFileHeaderMap[extractId].LastWriteFileTime ) );
				}
			}
		}

		/// <summary>
		/// Read the compressed file data map from the file the header was loaded from.
		/// </summary>
		private void LoadCompressedFileDataMap()
		{
			using ( Stream inFile = File.OpenRead( this.loadedPathName ) ) {
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Binder = new Dratavex.Utils.SavedFileBinder();

				//DO not forget to skip the version number
				formatter.Deserialize( inFile );

				formatter.Deserialize( inFile );
				formatter.Deserialize( inFile );
				formatter.Deserialize( inFile );
				formatter.Deserialize( inFile );
				formatter.Deserialize( inFile );
				formatter.Deserialize( inFile );
				formatter.Deserialize( inFile );
				formatter.Deserialize( inFile );

				compressedFileDataMap = (Dictionary<Guid, CompressedFile>)formatter.Deserialize( inFile );
				loadedPathName = "";
			}
		}

		/// <summary>
		/// Save out the environment file, use the exact pathname passed in.
		/// </summary>
		/// <param name="errorReport">Report any errors to this error reporter.</param>
		/// <param name="targetPathName">File pathname to save to</param>
		/// <returns>TRUE if the save was successful, or FALSE if not.</returns>
		public bool Save( IReport errorReport, string targetPathName )
		{
			bool success = true;

			try {
				BinaryFormatter formatter	= new BinaryFormatter();

				//A header-only load still has to write the compressed data, so read it in first.
				if ( compressedFileDataMap == null ) {
					LoadCompressedFileDataMap();
				}

				using ( Stream outFile = File.Create( targetPathName ) ) {
					//Save off all the info
					formatter.Serialize( outFile, currentVersion );
					formatter.Serialize( outFile, environmentGuid );
					formatter.Serialize( outFile, name );

					formatter.Serialize( outFile, description );
					formatter.Serialize( outFile, modelGuids );
					formatter.Serialize( outFile, geometryGuid );
					formatter.Serialize( outFile, thumbnailData );

					formatter.Serialize( outFile, dependentFileGuids );
					formatter.Serialize( outFile, compressedFileHeaderMap );
					formatter.Serialize( outFile, compressedFileDataMap );
				}
			}
			catch {
				errorReport.AddError( "Unhandled exception during file save", "An unhandled error occured during the writing of the compiled environment file.  Please contact Example Studios for further assistance." );
				success = false;
			}

			return success;
		}

		#endregion

		#region Accessors

		/// <summary>
		/// Retrieve the GUID of the compiled environment file.
		/// </summary>
		public Guid AssetGuid
		{
			get
			{
				return environmentGuid;
			}
		}

		/// <summary>
		/// Retrieve the asset's name
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// Retrieve the description
		/// </summary>
		public string Description
		{
			get
			{
				return description;
			}
		}

		public byte[] ThumbnailData
		{
			get
			{
				return thumbnailData;
			}
		}

		public System.Drawing.Image ThumbnailImage
		{
			get
			{
				//The stream stays open for the image's lifetime, as Image.FromStream requires.
				return System.Drawing.Image.FromStream( new System.IO.MemoryStream( thumbnailData ) );
			}
		}

		public string MainModelPathName
		{
			get
			{
				CompressedFileHeader mainModelHeader = compressedFileHeaderMap[modelGuids[0]];
				string pathName = Path.Combine( "Environments", environmentGuid.ToString(), mainModelHeader.FileName );
				return pathName;
			}
		}

		public string GeometryPathName
		{
			get
			{
				CompressedFileHeader geometryHeader = compressedFileHeaderMap[geometryGuid];
				string pathName = Path.Combine( "Environments", environmentGuid.ToString(), geometryHeader.FileName );
				return pathName;
			}
		}

		public List<string> AdditionalModelPathNames
		{
			get
			{
				List<string> retVal = new List<string>();

				for ( int i = 1; i < modelGuids.Count; i++ ) {
					CompressedFileHeader modelHeader = compressedFileHeaderMap[modelGuids[i]];
					string pathName = Path.Combine( "Environments", environmentGuid.ToString(), modelHeader.FileName );
					retVal.Add( pathName );
				}

				return retVal;
			}
		}
		#endregion

		/// <summary>
		/// Add in the file header, and save it off in the compressedFileHeaderMap
		/// </summary>
		/// <param name="pathName">Full path of the file to load</param>
		/// <returns>Returns the guid this file is stored under.</returns>
		private Guid AddFileHeaderData( string pathName )
		{
			Guid newGuid						= Guid.NewGuid();
			compressedFileHeaderMap.Add( newGuid, new CompressedFileHeader( pathName ) );
			return newGuid;
		}

        /// <summary>
        /// Add a new file into the compressed data region.  We assume that the file and header
        /// have been constructed.
        /// </summary>
        /// <param name="guid">GUID for the file</param>
        /// <param name="header">CompressedFileHeader that was previously constructed</param>
		private void AddFileToCompressedData( Guid guid, CompressedFileHeader header )
		{
			compressedFileDataMap.Add( guid, CompressedFile.Compress( header.OriginalPathName ) );
		}
	}
}
