/*
 * Holds the saved description of a text box in a layout: its display text, shadow flag, font,
 * colour, horizontal and vertical alignment and justification, on top of the uid, name, mandatory
 * flag and bounds kept by LayoutControlFileData. Saving goes through GetObjectData, which writes
 * each value under a named key. Loading goes through the private serialization constructor, which
 * reads the same keys back into the fields. Text, shadow, font and colour are fixed once
 * constructed, while the alignments, justification and published rectangle name can be changed
 * afterwards.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Dratavex.Maths;

namespace Dratavex.IO
{
    [Serializable]
    public class LayoutTextBoxFileData : LayoutControlFileData, ISerializable
    {
        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Keys written here must match the ones read in the private constructor; a key renamed
            // on one side only makes the matching GetString or GetValue call throw
            // SerializationException when loading.
            info.AddValue("versionNumber", currentVersionNumber);

            // Name, uid, mandatory and bounds are not declared in this class, so they are fields
            // inherited from the base class and are saved here alongside this class's own values.
            info.AddValue("name", name);
            info.AddValue("uid", uid);

            info.AddValue("mandatory", mandatory);

            info.AddValue("bounds", bounds);

            // Text properties
            info.AddValue("displayName", displayName);
            info.AddValue("shadow", shadow);
            // Font and Color are stored as whole serialized values, so DratavexFont must itself be
            // serializable for saving to succeed.
            info.AddValue("font", font);
            info.AddValue("color", color);
            info.AddValue("xAlignment", xAlignment);
            info.AddValue("yAlignment", yAlignment);
            info.AddValue("justification", justification);
        }

        public LayoutTextBoxFileData(Guid uid, string name, bool mandatory, Rectangle bounds, string displayName, bool shadow, DratavexFont font, Color color, Alignment.Type xAlignment, Alignment.Type yAlignment, Justification.Type justification)
            : base(uid, name, mandatory, bounds)
        {
            this.displayName = displayName;
            this.shadow = shadow;
            this.font = font;
            this.color = color;
            this.xAlignment = xAlignment;
            this.yAlignment = yAlignment;
            this.justification = justification;
        }

        /// <summary>
        /// The formatter calls this when loading. It does not chain to the base constructor that
        /// takes uid and name; it assigns the inherited fields directly, so the base class's
        /// parameterless constructor runs first.
        /// </summary>
        private LayoutTextBoxFileData(SerializationInfo info, StreamingContext context)
        {
            name = info.GetString("name");
            uid = (Guid)info.GetValue("uid", typeof(Guid));
            mandatory = info.GetBoolean("mandatory");
            bounds = (Rectangle)info.GetValue("bounds", typeof(Rectangle));
            displayName = info.GetString("displayName");
            shadow = info.GetBoolean("shadow");
            font = (DratavexFont)info.GetValue("font", typeof(DratavexFont));
            color = (Color)info.GetValue("color", typeof(Color));
            xAlignment = (Alignment.Type)info.GetValue("xAlignment", typeof(Alignment.Type));
            yAlignment = (Alignment.Type)info.GetValue("yAlignment", typeof(Alignment.Type));
            justification = (Justification.Type)info.GetValue("justification", typeof(Justification.Type));
        }

        #endregion
        
        #region Properties
        public string DisplayName
        {
            get { return displayName; }
        }

        public bool Shadow
        {
            get { return shadow; }
        }

        public DratavexFont Font
        {
            get { return font; }
        }

        public Color Color
        {
            get { return color; }
        }

        /// <summary>
        /// GetObjectData does not write this value, so after loading it is null until it is set
        /// again.
        /// </summary>
        public string PublishedTextRectName
        {
            get { return publishedTextRectName; }
            set { publishedTextRectName = value; }
        }

        public Alignment.Type XAlignment
        {
            get { return xAlignment; }
            set { xAlignment = value; }
        }

        public Alignment.Type YAlignment
        {
            get { return yAlignment; }
            set { yAlignment = value; }
        }

        public Justification.Type TextJustification
        {
            get { return justification; }
            set { justification = value; }
        }
        #endregion
        
        #region Members
        static int currentVersionNumber = 4;
        #endregion
        
        #region Fields
        string displayName;

        bool shadow;
        DratavexFont font;
        Color color;

        Alignment.Type xAlignment;
        Alignment.Type yAlignment;
        Justification.Type justification;

        string publishedTextRectName;

        #endregion
    }
}
