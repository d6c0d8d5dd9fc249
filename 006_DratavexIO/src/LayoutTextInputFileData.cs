namespace Dratavex.IO 
{
    /// <summary>
    ///   Represents a "Text Input" control in a layout.
    /// </summary>
	using System;
    using System.Collections.Generic;
	using System.Runtime.Serialization;
	using System.Drawing;
		
    using Dratavex.Maths;
	
	/// <summary>
	///   LayoutTextInputFileData class
	/// </summary>
    [Serializable]
    public class LayoutTextInputFileData : LayoutControlFileData, ISerializable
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
            // Keys and their order follow the base fields first, then the text-input settings; a
            // reader must use the same key names.
            info.AddValue("uid", this.uid);
            info.AddValue("name", this.name);
            info.AddValue("mandatory", this.mandatory);
            info.AddValue("bounds", this.bounds);
            info.AddValue("variableName", this.variableName);
            info.AddValue("errorFlagName", errorFlagName);
            info.AddValue("shadow", shadow);
            // The cast makes the stored value's declared type DratavexFont, matching the type the
            // font field is read back as.
            info.AddValue("font", (DratavexFont)font);
            info.AddValue("color", color);
            info.AddValue("xAlignment", xAlignment);
            info.AddValue("yAlignment", yAlignment);
            info.AddValue("maxLength", maxLength);
            // PublishedTextInputName is never written here, so it does not survive a save and
            // reload.
            info.AddValue("cursorFlashFrequency", cursorFlashFrequency);
        }

        public LayoutTextInputFileData(Guid uid, string name, bool mandatory, Rectangle bounds, String variableName, String errorFlagName, bool shadow, DratavexFont font, Color color, Alignment.Type xAlignment, Alignment.Type yAlignment, int maxLength, float cursorFlashFrequency)
            : base(uid, name, mandatory, bounds)
        {
            this.variableName = variableName;
            this.errorFlagName = errorFlagName;
            this.shadow = shadow;
            this.font = font;
            this.color = color;
            this.xAlignment = xAlignment;
            this.yAlignment = yAlignment;
            this.maxLength = maxLength;
            this.cursorFlashFrequency = cursorFlashFrequency;
        }

        private LayoutTextInputFileData(SerializationInfo info, StreamingContext context)
        {
            this.uid = (Guid)info.GetValue("uid", typeof(Guid));
            this.name = info.GetString("name");
            this.mandatory = info.GetBoolean("mandatory");
            this.bounds = (Rectangle)info.GetValue("bounds", typeof(Rectangle));
            this.variableName = info.GetString("variableName");
            errorFlagName = info.GetString("errorFlagName");
            shadow = info.GetBoolean("shadow");
            font = (DratavexFont)info.GetValue("font", typeof(DratavexFont));
            color = (Color)info.GetValue("color", typeof(Color));
            xAlignment = (Alignment.Type)info.GetValue("xAlignment", typeof(Alignment.Type));
            yAlignment = (Alignment.Type)info.GetValue("yAlignment", typeof(Alignment.Type));
            maxLength = info.GetInt32("maxLength");
            cursorFlashFrequency = info.GetSingle("cursorFlashFrequency");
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
            // An empty list flags every control; VariableName has no "{None}" escape, so it must
            // always name an existing variable.
            if(!variableNames.Contains(variableName))
            {
                errors.Add(String.Format("Text input control \"{0}\" references invalid variable (\"{1}\")", this.Name, this.variableName));
            }
            // "{None}" is the marker for no error flag and is accepted even though it is not in
            // the variable list.
            if (errorFlagName != "{None}" && !variableNames.Contains(errorFlagName))
            {
                // Both failures use the same message text, told apart only by the variable name
                // shown.
                errors.Add(String.Format("Text input control \"{0}\" references invalid variable (\"{1}\")", this.Name, this.errorFlagName));
            }
        }
        
        /// <summary>
        /// Name of variable that stores the text inputted via this text input control.
        /// </summary>
        public String VariableName
        {
            get
            {
                return variableName;
            }
        }
        /// <summary>
        /// Name of variable that stores whether or not an error occured with this text input control. Can be null,
        /// if blank.
        /// </summary>
        public String ErrorFlagName
        {
            get
            {
                return errorFlagName;
            }
        }
        public bool Shadow 
        { 
            get 
            {
                return shadow;
            } 
        }
        public DratavexFont Font
        { 
            get 
            {
                return font;
            } 
        }
        public Color Color
        {
            get
            {
                return color;
            }
        }
        public String PublishedTextInputName
        {
            get
            {
                return publishedTextInputName;
            }
            set
            {
                publishedTextInputName = value;
            }
        }
        public Alignment.Type XAlignment
        {
            get
            {
                return xAlignment;
            }
            set
            {
                xAlignment = value;
            }
        }
        public Alignment.Type YAlignment
        {
            get
            {
                return yAlignment;
            }
            set
            {
                yAlignment = value;
            }
        }
        public int MaxLength
        {
            get
            {
                return maxLength;
            }
            set
            {
                maxLength = value;
            }
        }
        public float CursorFlashFrequency
        {
            get
            {
                return cursorFlashFrequency;
            }
            set
            {
                cursorFlashFrequency = value;
            }
        }

        /// <summary>
        /// Written as "versionNumber" with every save; raise it when the stored keys change so a
        /// reader can tell old layouts from new.
        /// </summary>
        private static int currentVersionNumber = 1;
        private String variableName;
        private String errorFlagName;
        private bool shadow;
        private DratavexFont font;
        private Color color;
        private Alignment.Type xAlignment;
        private Alignment.Type yAlignment;
        private int maxLength;
        private float cursorFlashFrequency;
        private String publishedTextInputName;
	}
}
