namespace Dratavex.IO 
{
    /// <summary>
    /// Contains information about a Bitmap Progress Bar.
    /// </summary>
	using System;
	using System.Runtime.Serialization;
	
	/// <summary>
	/// Holds information about a heads up display bitmap progress bar.
	/// </summary>
    [Serializable]
    public class LayoutHudBitmapProgressBarFileData : LayoutControlFileData, ISerializable
    {
        /// <summary>
        /// For Serializable interface.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>. SerializationInfo contains all the information needed 
        ///  to serialize or deserialize an object. Any formatter can use this information as it sees fit. Also, 
        ///  because the information is stored generally, any object can use an instance of this type to exchange information with another instance.</param>
        /// <param name="context">The <see cref="StreamingContext"/>. StreamingContext describes the source and destination of a serialized stream 
        /// and provides an additional caller-defined context information.</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // We need to provide version handling in case e.g. bounds should be changed from Rectangle to RectangleF
            info.AddValue("versionNumber", currentVersionNumber);
            // These keys are the whole saved state; PublishedName is not among them and is lost on
            // save.
            info.AddValue("uid", this.uid);
            info.AddValue("name", this.name);
            info.AddValue("mandatory", this.mandatory);
            info.AddValue("bounds", this.bounds);
            info.AddValue("imagePathName", this.imagePathName);
            info.AddValue("emptyPathName", this.emptyPathName);
            // Added alongside the version number of 2, so readers of version 1 data will not find
            // this key.
            info.AddValue("hideDuringInteraction", this.hideDuringInteraction);
        }

        public LayoutHudBitmapProgressBarFileData(Guid uid, string name, bool mandatory, System.Drawing.Rectangle bounds, string imagePathName, string emptyPathName, bool hideDuringInteraction)
            : base(uid, name, mandatory, bounds)
        {
            this.imagePathName = imagePathName;
            this.emptyPathName = emptyPathName;
            this.hideDuringInteraction = hideDuringInteraction;
        }

        private LayoutHudBitmapProgressBarFileData(SerializationInfo info, StreamingContext context)
        {
            this.uid = (Guid)info.GetValue("uid", typeof(Guid));
            this.name = info.GetString("name");
            this.mandatory = info.GetBoolean("mandatory");
            this.bounds = (System.Drawing.Rectangle)info.GetValue("bounds", typeof(System.Drawing.Rectangle));
            this.imagePathName = info.GetString("imagePathName");
            this.emptyPathName = info.GetString("emptyPathName");
            this.hideDuringInteraction = info.GetBoolean("hideDuringInteraction");
        }
 
        
        /// <summary>
        ///   Indicates whether the control has been set up correctly (e.g. referring to variables and 
        ///   instances that do exist). If it could not be validated, then messages describing
        ///   the problems will be added to the "errors" list, if it is not null.
        /// </summary>
        /// <param name="variableNames">A list of variables that are valid.</param>
        /// <param name="errors">This will be populated with error messages if validation fails.</param>
        public override void Validate(System.Collections.Generic.List<String> variableNames, System.Collections.Generic.List<String> errors)
        {
        }

        public string PublishedName
        {
            get
            {
                return publishedName;
            }
            set
            {
                publishedName = value;
            }
        }

        public string ImagePathName
        {
           get
           {
               return imagePathName;
           }
        }
        public string EmptyPathName
        {
           get
           {
               return emptyPathName;
           }
        }
        public bool HideDuringInteraction
        {
            get
            {
                return hideDuringInteraction;
            }
            set
            {
                hideDuringInteraction = value;
            }
        }

        // Used for handling serialization for object versionings
        static int currentVersionNumber = 2;

        private string publishedName;
        private string imagePathName;
        private string emptyPathName;
        private bool hideDuringInteraction;
    }
}
