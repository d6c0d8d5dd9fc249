namespace Dratavex.Resource
{
	using System;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;

	//! Embedded resource record.
	/*!
		\ingroup Resource
		\brief Class for items that are linked to its current data.

		This class provides a mechanism to keep track of an associated 
		data source to maintain the linkage between the two.  The data 
		source is primary data file that is associated with the 
		resource further identified by resource type parameter.
	*/
	[Serializable]
    public class EmbeddedResource : ISerializable
	{
       #region Serialization

        //	Interface ISerializable* members 

        /*
         * 1 : Initial version of the serialization

        */
        public const uint CurrentVersionNumber = 1;

        //! Serialization ctor
        /*!
            \brief This ctor is used at the time of deserialization of
                   this class.
        */
		[MethodImpl(MethodImplOptions.NoInlining)]
		private EmbeddedResource(SerializationInfo info, StreamingContext context)
		{

            {
                {{{{
                        // Every stream written by GetObjectData carries this version, so a stream
                        // without it fails here before any field is read.
                        uint versionNumber = info.GetUInt32("versionNumber");

                        // Accepts only 1 through CurrentVersionNumber: version 0 and streams from
                        // a newer writer are refused rather than read with a layout this code does
                        // not know.
                        if (versionNumber < 1 || versionNumber > CurrentVersionNumber)
                        {
                            throw new ApplicationException(
                                "encountered unsupported version when embedded resource");
                        }

                        {

                            // Guid is a value type, so the boxed object from GetValue must be
                            // unboxed with this cast.
                            resourceGuid_ = (System.Guid)(info.GetValue("resourceGuid_", typeof(System.Guid)));
                        }
                        
        
                        name_ = info.GetString("name_");
                        
        
                        fileTime_ = info.GetInt64("fileTime_");
                        
        
                        fileSize_ = info.GetInt64("fileSize_");
        
        
                        // The byte array is taken as the formatter rebuilt it; a null written out
                        // comes back as null.
                        resourceData_ = (byte[])
                            (info.GetValue("resourceData_", typeof(Byte[])));
                    

                    }
    			}}}
            }





        }


        //! Serialization in response to FormatterServices::GetObjectData.
        /*!
            \param info The SerializationInfo to populate with data.
            \param context The destination (see StreamingContext)
               for this serialization.
        */
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{

	
            {
                {{{{
                        // Written first under the same key the deserialization ctor checks; raise
                        // CurrentVersionNumber whenever a field is added, renamed or retyped
                        // below.
                        info.AddValue("versionNumber", CurrentVersionNumber);

	

                        //	GetObjectData info.AddValue statements 

                        info.AddValue("resourceGuid_", resourceGuid_);

                        // These key names must match the ones read in the deserialization ctor
                        // exactly, or reading throws a SerializationException.
                        info.AddValue("name_", name_);

                        info.AddValue("fileTime_", fileTime_);

                        info.AddValue("fileSize_", fileSize_);

                        info.AddValue("resourceData_", resourceData_);
                        



        

			
                    }
    			}}}
            }



		}


        #endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EmbeddedResource(System.Guid resourceGuid, ResourcePackagePair packagePair)
		{
			ResourcePackageEntry entry = packagePair.GetResourceEntry(resourceGuid);
			string pathName = (packagePair.GetResourceContext(resourceGuid) == ResourcePackagePair.Context.System)
				? packagePair.GetSystemResourcePathName(resourceGuid)
				: packagePair.GetUserResourcePathName(resourceGuid);

			resourceGuid_ = resourceGuid;
			name_ = entry.Name;
			fileTime_ = entry.FileTime;
			fileSize_ = entry.FileSize;
			resourceData_ = File.ReadAllBytes(pathName);
		}


		//! Read only guid identifier of this instance.
		System.Guid resourceGuid_ = new Guid();

		//! Resource name.
		private string name_;

		//! File time.
		private long fileTime_;

		//! File size.
		private long fileSize_;

		//! Resource data.
		private byte[] resourceData_;

		//! Returns the resource name.
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return name_;
			}
		}

        //! Returns file time
        public long FileTime
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fileTime_;
            }
        }

        public long FileSize
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fileSize_;
            }
        }

        /// <summary>
        /// Returns the stored array itself, so changes a caller makes to it are seen by this record
        /// and by later serialization.
        /// </summary>
        public byte[] ResourceData
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.resourceData_;
            }
        }


	}
}
