/*
 * Read-only holder for an object's name, file names, description and thumbnail bytes. With no
 * constructor or setters here, its values come from default field-based deserialization, which
 * matches by field name, so renaming a private field stops it being read from existing data.
 */
using System;
using Dratavex.Maths;

namespace Dratavex.IO
{
	[Serializable]
	class ObjectDataV1
	{
		public string Name
		{
			get { return name; }
		}
		public string MainModelFileName
		{
			get { return mainModelFileName; }
		}
		public string GeometryFileName
		{
			get { return geometryFileName; }
		}

		public string Description
		{
			get { return description; }
		}
		public byte[] ThumbnailData
		{ 
			get { return thumbnailData; }
		}
		public string InteractionThumbnailFilename
		{
			get { return interactionThumbnailFilename; }
		}

		private string name;
		private string mainModelFileName;
		private string geometryFileName;
		private string description;
		private byte[] thumbnailData;
		private string interactionThumbnailFilename;
	}
}
