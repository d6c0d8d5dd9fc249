/*
 * Describes a localised text box in a layout for saving and loading: the text Guid, font, colour,
 * shadow, horizontal and vertical alignment and justification, plus the base identity and bounds.
 * GetObjectData writes each of these with a version number under named keys. The private
 * constructor reads them back by the same names, casting enum and struct values from GetValue.
 * Setters let later code change the Guid, alignments, justification and published rect name after
 * construction. The rect name is not among the saved keys.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;

using Dratavex.Utils;
using Dratavex.Maths;

namespace Dratavex.IO
{
    [Serializable]
    public class LayoutLocalisedTextBoxFileData : LayoutControlFileData, ISerializable
    {
        private static int currentVersionNumber = 2;
        private Guid textGuid;
        private bool shadow;
        private DratavexFont font;
        private Color color;
        private Alignment.Type xAlignment;
        private Alignment.Type yAlignment;
        private Justification.Type justification;
        private string publishedTextRectName;

        #region serialisation functions.

        /// <summary>
        /// Public rather than an explicit interface member, so other code can call it directly.
        /// Each key added here pairs with a read in the load constructor, and lookups are by name,
        /// so the order of the calls is free.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("uid", uid);
            info.AddValue("name", name);
            info.AddValue("mandatory", mandatory);
            info.AddValue("bounds", bounds);
            info.AddValue("textGuid", textGuid);
            info.AddValue("color", color);
            // Enum values are stored typed; the load side gets them back with GetValue and casts
            // them to Alignment.Type and Justification.Type.
            info.AddValue("xAlignment", xAlignment);
            info.AddValue("yAlignment", yAlignment);
            info.AddValue("justification", justification);
            info.AddValue("versionNumber", currentVersionNumber);
            info.AddValue("shadow", shadow);
            // font is written as an object graph, so DratavexFont must itself be serializable or
            // the save throws.
            info.AddValue("font", font); 
        }

        public LayoutLocalisedTextBoxFileData(Guid uid, string name, bool mandatory, Rectangle bounds, Guid textGuid, bool shadow, DratavexFont font, Color color, Alignment.Type xAlignment, Alignment.Type yAlignment, Justification.Type justification)
            : base(uid, name, mandatory, bounds)
        {
            this.textGuid = textGuid;
            this.shadow = shadow;
            this.font = font;
            this.color = color;
            this.xAlignment = xAlignment;
            this.yAlignment = yAlignment;
            this.justification = justification;
        }

        /// <summary>
        /// The formatter calls this when it rebuilds the object. Every key read here must be
        /// present in the stream, or GetValue and GetBoolean throw SerializationException, so
        /// adding a new read needs a matching AddValue in GetObjectData.
        /// </summary>
        private LayoutLocalisedTextBoxFileData(SerializationInfo info, StreamingContext context)
        {
            uid = (Guid)info.GetValue("uid", typeof(Guid));
            name = info.GetString("name");
            mandatory = info.GetBoolean("mandatory");
            bounds = (Rectangle)info.GetValue("bounds", typeof(Rectangle));
            textGuid = (Guid)info.GetValue("textGuid", typeof(Guid));
            color = (Color)info.GetValue("color", typeof(Color));
            xAlignment = (Alignment.Type)info.GetValue("xAlignment", typeof(Alignment.Type));
            yAlignment = (Alignment.Type)info.GetValue("yAlignment", typeof(Alignment.Type));
            justification = (Justification.Type)info.GetValue("justification", typeof(Justification.Type));
            shadow = info.GetBoolean("shadow");
            // The font comes back as the object graph that GetObjectData stored. It is cast to
            // DratavexFont, so the stored type has to match.
            font = (DratavexFont)info.GetValue("font", typeof(DratavexFont));
        }
        
        #endregion

        #region properties

        public Guid TextGuid
        {
            get
            {
                return textGuid;
            }
            set
            {
                textGuid = value;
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
        /// <summary>
        /// Held only in memory: GetObjectData does not write it, so after a save and load it stays
        /// null until set again.
        /// </summary>
        public string PublishedTextRectName
        {
            get
            {
                return publishedTextRectName;
            }
            set
            {
                publishedTextRectName = value;
            }
        }
        /// <summary>
        /// This setter and the other alignment and justification setters change only this instance.
        /// The new value reaches the file the next time GetObjectData runs.
        /// </summary>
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
        public Justification.Type TextJustification
        {
            get
            {
                return justification;
            }
            set
            {
                justification = value;
            }
        }
        
        #endregion

    }
}
