using System;
using System.Runtime.Serialization;
using System.Drawing;

namespace Dratavex.IO
{
    /// <summary>
    /// Responsible for serializing and deserializing LayoutImageFileData.
    /// </summary>
    [Serializable]
    public partial class LayoutImageFileData : LayoutControlFileData, ISerializable
    {
        /// <summary>
        /// The path to the loaded image file.
        /// </summary>
        private string imagePathName;
        /// <summary>
        /// Whether to stretch the image.
        /// </summary>
        private bool stretchImage;

        /// <summary>
        /// The current version of the serialized data.
        /// </summary>
        private static int currentVersionNumber = 2;

        /// <summary>
        /// Constructor for loading an image.
        /// Sets stretchImage to default: false.
        /// </summary>
        /// <param name="uid">The control (group) uid.</param>
        /// <param name="name">The control (group) name.</param>
        /// <param name="mandatory">Whether this control (group) must be [de]serialized.</param>
        /// <param name="bounds">The control (group) bounds.</param>
        /// <param name="imagePathName">The path to the loaded Image.</param>
        public LayoutImageFileData(Guid uid,
            string name,
            bool mandatory,
            Rectangle bounds,
            string imagePathName)
            : this(uid, name, mandatory, bounds, imagePathName, false)
        {
        }// LayoutImageFileData() Constructor.

        /// <summary>
        /// Populates the SerializationInfo object with all of our objects to serialize.
        /// </summary>
        /// <param name="info">The SerializationInfo object.</param>
        /// <param name="context">The StreamingContext object.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The version is written first and with the class's own current number so a reader can
            // tell which set of keys follows; raise it whenever a key is added, removed or renamed
            // here, or older files will be read with the wrong layout.
            info.AddValue("versionNumber", LayoutImageFileData.currentVersionNumber);
            // The five shared keys (versionNumber, uid, name, mandatory, bounds) use the same
            // names in every layout control, so renaming one here alone would break reading this
            // type only.
            info.AddValue("uid", this.uid);
            info.AddValue("name", this.name);
            info.AddValue("mandatory", this.mandatory);
            info.AddValue("bounds", this.bounds);
            // The key names below must match what the deserializing side asks for;
            // SerializationInfo looks values up by name, so order does not matter but spelling
            // does.
            info.AddValue("imagePathName", this.imagePathName);
            // Stretching was written by the two-argument-shorter constructor as false, so files
            // from that path always store false here rather than leaving the key out.
            info.AddValue("stretchImage", this.stretchImage);
        }// GetObjectData().

        public LayoutImageFileData(Guid uid, string name, bool mandatory, Rectangle bounds, string imagePathName, bool stretchImage)
            : base(uid, name, mandatory, bounds)
        {
            this.imagePathName = imagePathName?.Replace(System.Windows.Forms.Application.StartupPath, "");
            this.stretchImage = stretchImage;
        }

        private LayoutImageFileData(SerializationInfo info, StreamingContext context)
        {
            this.uid = (Guid)info.GetValue("uid", typeof(Guid));
            this.name = info.GetString("name");
            this.mandatory = info.GetBoolean("mandatory");
            this.bounds = (Rectangle)info.GetValue("bounds", typeof(Rectangle));
            this.imagePathName = info.GetString("imagePathName");
            this.stretchImage = info.GetBoolean("stretchImage");
        }

        /// <summary>
        /// Accessor for the image path name.
        /// </summary>
        public string ImagePathName
        {
            get
            {
                return this.imagePathName;
            }
        }// ImagePathName.

        /// <summary>
        /// Whether to stretch the image.
        /// </summary>
        public bool StretchImage
        {
            get
            {
                return this.stretchImage;
            }
        }// StretchImage.
    };// LayoutImageFileData Class.

    /// <summary>
    /// Responsible for serializing and deserializing LayoutControlHudLocalisedTextBoxFileData.
    /// </summary>
    [Serializable]
    public class LayoutHudLocalisedTextBoxFileData : LayoutControlFileData, ISerializable
    {
        /// <summary>
        /// The Guid of the text element we are linked with.
        /// </summary>
        private Guid textGuid;
        /// <summary>
        /// Whether to have a shadow behind text.
        /// </summary>
        private bool shadow;
        /// <summary>
        /// The select font to draw text with.
        /// </summary>
        private DratavexFont font;
        /// <summary>
        /// The color to draw the text with.
        /// </summary>
        private Color color;
        /// <summary>
        /// The text horizontal alignment.
        /// </summary>
        private Alignment.Type xAlignment;
        /// <summary>
        /// The text vertical alignment.
        /// </summary>
        private Alignment.Type yAlignment;
        /// <summary>
        /// The text justification.
        /// </summary>
        private Justification.Type justification;
        /// <summary>
        /// The published string rect name. Published by this class,
        /// but the actually textRect that is published is done by the current
        /// resource that is being provided with the name of the string.
        /// </summary>
        private string publishedTextRectName;
        /// <summary>
        /// Whether to hide the accompanying hud text element
        /// during all interaction.
        /// </summary>
        private bool hideDuringInteraction;

        /// <summary>
        /// The current version of the serialized data.
        /// </summary>
        private static int currentVersionNumber = 2;

        /// <summary>
        /// Populates the SerializationInfo object with all of our objects to serialize.
        /// </summary>
        /// <param name="info">The SerializationInfo object.</param>
        /// <param name="context">The StreamingContext object.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This type starts at version 2 like the image data but keeps its own counter; the two
            // numbers are unrelated and must be raised separately.
            info.AddValue("versionNumber", LayoutHudLocalisedTextBoxFileData.currentVersionNumber);
            info.AddValue("uid", this.uid);
            info.AddValue("name", this.name);
            info.AddValue("mandatory", this.mandatory);
            info.AddValue("bounds", this.bounds);
            info.AddValue("textGuid", this.textGuid);
            info.AddValue("shadow", this.shadow);
            // The font object is stored whole, so DratavexFont must itself be serializable or this
            // call fails when the formatter writes the graph.
            info.AddValue("font", this.font);
            info.AddValue("color", this.color);
            info.AddValue("xAlignment", this.xAlignment);
            info.AddValue("yAlignment", this.yAlignment);
            // hideDuringInteraction is written before justification; key order has no effect on
            // reading, only the names do.
            info.AddValue("hideDuringInteraction", this.hideDuringInteraction);
            // publishedTextRectName is never added, so after loading it holds null until something
            // sets it through PublishedTextRectName.
            info.AddValue("justification", this.justification);
        }// GetObjectData().

        public LayoutHudLocalisedTextBoxFileData(Guid uid, string name, bool mandatory, Rectangle bounds, Guid textGuid, bool shadow, DratavexFont font, Color color, Alignment.Type xAlignment, Alignment.Type yAlignment, bool hideDuringInteraction, Justification.Type justification)
            : base(uid, name, mandatory, bounds)
        {
            this.textGuid = textGuid;
            this.shadow = shadow;
            this.font = font;
            this.color = color;
            this.xAlignment = xAlignment;
            this.yAlignment = yAlignment;
            this.hideDuringInteraction = hideDuringInteraction;
            this.justification = justification;
        }

        private LayoutHudLocalisedTextBoxFileData(SerializationInfo info, StreamingContext context)
        {
            this.uid = (Guid)info.GetValue("uid", typeof(Guid));
            this.name = info.GetString("name");
            this.mandatory = info.GetBoolean("mandatory");
            this.bounds = (Rectangle)info.GetValue("bounds", typeof(Rectangle));
            this.textGuid = (Guid)info.GetValue("textGuid", typeof(Guid));
            this.shadow = info.GetBoolean("shadow");
            this.font = (DratavexFont)info.GetValue("font", typeof(DratavexFont));
            this.color = (Color)info.GetValue("color", typeof(Color));
            this.xAlignment = (Alignment.Type)info.GetValue("xAlignment", typeof(Alignment.Type));
            this.yAlignment = (Alignment.Type)info.GetValue("yAlignment", typeof(Alignment.Type));
            this.hideDuringInteraction = info.GetBoolean("hideDuringInteraction");
            this.justification = (Justification.Type)info.GetValue("justification", typeof(Justification.Type));
        }

        /// <summary>
        /// The Guid of the HudLocalisedText element that this control points to.
        /// </summary>
        public Guid TextGuid
        {
            get
            {
                return this.textGuid;
            }
            set
            {
                // The linked text element is matched by this Guid, so changing it after load
                // points the box at a different text entry without any other check.
                this.textGuid = value;
            }
        }// TextGuid.

        /// <summary>
        /// Whether a shadow will be drawn behind the text.
        /// </summary>
        public bool Shadow
        {
            get
            {
                return this.shadow;
            }
        }// Shadow.

        /// <summary>
        /// The font to use to draw the text.
        /// </summary>
        public DratavexFont Font
        {
            get
            {
                return this.font;
            }
        }// Font.

        /// <summary>
        /// The color of the text.
        /// </summary>
        public Color Color
        {
            get
            {
                return this.color;
            }
        }// Color.

        /// <summary>
        /// The name of the published textRect to publish later when requested by the LayoutMaker.Resource object.
        /// This will NOT be serialized.
        /// </summary>
        public string PublishedTextRectName
        {
            get
            {
                return this.publishedTextRectName;
            }
            set
            {
                // Runtime-only name; it is not part of the saved file, so any value set here is
                // lost on the next save and load.
                this.publishedTextRectName = value;
            }
        }// PublishedTextRectName.

        /// <summary>
        /// The horizontal alignment for this text box.
        /// </summary>
        public Alignment.Type XAlignment
        {
            get
            {
                return this.xAlignment;
            }
            set
            {
                this.xAlignment = value;
            }
        }// XAlignment.

        /// <summary>
        /// The vertical alignment for this text box.
        /// </summary>
        public Alignment.Type YAlignment
        {
            get
            {
                return this.yAlignment;
            }
            set
            {
                this.yAlignment = value;
            }
        }// YAlignment.

        /// <summary>
        /// Whether to hide the accompanying hud text element
        /// during all interaction.
        /// </summary>
        public bool HideDuringInteraction
        {
            get
            {
                return this.hideDuringInteraction;
            }
            set
            {
                this.hideDuringInteraction = value;
            }
        }// HideDuringInteraction.

        /// <summary>
        /// The text justification.
        /// </summary>
        public Justification.Type TextJustification
        {
            get
            {
                return this.justification;
            }
            set
            {
                this.justification = value;
            }
        }// TextJustification.
    };// LayoutHudLocalisedTextBoxFileData Class.

    /// <summary>
    /// Responsible for serializing and deserializing LayoutCheckBoxFileData.
    /// </summary>
    [Serializable]
    public class LayoutCheckBoxFileData : LayoutControlFileData, ISerializable
    {
        /// <summary>
        /// The path of the loaded image.
        /// </summary>
        private string imagePathName;
        /// <summary>
        /// The path of the loaded check image.
        /// </summary>
        private string checkedImagePathName;
        /// <summary>
        /// The published textRectName.
        /// This is not serialized.
        /// </summary>
        private string publishedCheckBoxName;
        /// <summary>
        /// The published DratavexTextRect Name for the select image.
        /// This is not serialized.
        /// </summary>
        private string publishedCheckBoxSelectName;
        /// <summary>
        /// The published sprite name.
        /// This is not serialized.
        /// </summary>
        private string publishedSpriteName;

        /// <summary>
        /// The current version of the serialized data.
        /// </summary>
        private static int currentVersionNumber = 1;

        /// <summary>
        /// Populates the SerializationInfo object with all of our objects to serialize.
        /// </summary>
        /// <param name="info">The SerializationInfo object.</param>
        /// <param name="context">The StreamingContext object.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Check box data is still at version 1; raise this when the key set below changes.
            info.AddValue("versionNumber", LayoutCheckBoxFileData.currentVersionNumber);
            info.AddValue("uid", this.uid);
            info.AddValue("name", this.name);
            info.AddValue("mandatory", this.mandatory);
            info.AddValue("bounds", this.bounds);
            info.AddValue("imagePathName", this.imagePathName);
            // Only the two image paths are saved; the three published names are never written and
            // come back null after loading.
            info.AddValue("checkedImagePathName", this.checkedImagePathName);
        }// GetObjectData.

        public LayoutCheckBoxFileData(Guid uid, string name, bool mandatory, Rectangle bounds, string imagePathName, string checkedImagePathName)
            : base(uid, name, mandatory, bounds)
        {
            this.imagePathName = imagePathName?.Replace(System.Windows.Forms.Application.StartupPath, "");
            this.checkedImagePathName = checkedImagePathName?.Replace(System.Windows.Forms.Application.StartupPath, "");
        }

        private LayoutCheckBoxFileData(SerializationInfo info, StreamingContext context)
        {
            this.uid = (Guid)info.GetValue("uid", typeof(Guid));
            this.name = info.GetString("name");
            this.mandatory = info.GetBoolean("mandatory");
            this.bounds = (Rectangle)info.GetValue("bounds", typeof(Rectangle));
            this.imagePathName = info.GetString("imagePathName");
            this.checkedImagePathName = info.GetString("checkedImagePathName");
        }

        /// <summary>
        /// The image path name accessor.
        /// Note this is not published.
        /// </summary>
        public string ImagePathName
        {
            get
            {
                return this.imagePathName;
            }
        }// ImagePathName.

        /// <summary>
        /// The checked image path name accessor.
        /// Note this is not published.
        /// </summary>
        public string CheckedImagePathName
        {
            get
            {
                return this.checkedImagePathName;
            }
        }// CheckedImagePathName.

        /// <summary>
        /// The published name for the DratavexTextRect.
        /// </summary>
        public string PublishedCheckBoxName
        {
            get
            {
                return this.publishedCheckBoxName;
            }
            set
            {
                // Runtime-only like the other published names; not kept across a save and load.
                this.publishedCheckBoxName = value;
            }
        }// PublishedCheckBoxName.

        /// <summary>
        /// The published name for the Checked DratavexTextRect.
        /// </summary>
        public string PublishedCheckBoxSelectName
        {
            get
            {
                return this.publishedCheckBoxSelectName;
            }
            set
            {
                this.publishedCheckBoxSelectName = value;
            }
        }// PublishedCheckBoxSelectName.

        /// <summary>
        /// The name to give the sprite for this check box.
        /// This will be linkiedTo - publishedCheckBoxName.
        /// </summary>
        public string PublishedSpriteName
        {
            get
            {
                return this.publishedSpriteName;
            }
            set
            {
                // Runtime-only and never serialized, so callers must assign it again after every
                // load before use.
                this.publishedSpriteName = value;
            }
        }// PublishedSpriteName.
    };// LayoutCheckBoxFileData Class.
}
