using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.Win32;
using Dratavex.Maths;
using Dratavex.Resource;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;
namespace Dratavex.IO
{
    #region MCQInteraction Data
    /// <summary>
    /// Stores the data used by the MCQ-based interactions.
    /// </summary>
    [Serializable]
    public class MCQInteractionData : InteractionData, ISerializable
    {
        /// <summary>
        /// Each page owns one question-text GUID and a list of answer-text GUIDs in the localised
        /// string table, which OnRemove and OnShallowClone walk through.
        /// </summary>
        private List<MCQQuestionPageData> questionPages;
        private bool randomiseQuestionOrder;
        private int maxAnswers;
        private int incorrectAllowed;
        private LayoutFileData layoutData;
        private Dictionary<string, Guid> controlIDs;
        /// <summary>
        /// Written as "version" by GetObjectData. Raise it when the set of serialised keys changes,
        /// so that readers can tell older streams apart.
        /// </summary>
        private static int currentVersion = 3;

        #region ISerializable Methods
        /// <summary>
        /// Populates a System.Runtime.Serialization.SerializationInfo with the data
        /// needed to serialize the target object using the Object.GetObjectData 
        /// method from the ISerializable interface; this method is a constructor
        /// can be used during the process of deserialization.
        /// </summary>
        /// <param name="info">A SerializationInfo object to populate with data.</param>
        /// <param name="context">
        /// The destination (see System.Runtime.Serialization.StreamingContext) for 
        /// this serialization.
        /// </param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Add version number for verification
            info.AddValue("version", currentVersion);

            // Add the question pages
            info.AddValue("questionPages", questionPages);

            // Add the remaining data.
            info.AddValue("randomiseQuestionOrder", randomiseQuestionOrder);
            // The keys written below must match the names read back during deserialisation.
            // Renaming one will stop older saved files from loading that value.
            info.AddValue("maxAnswers", maxAnswers);
            info.AddValue("incorrectAllowed", incorrectAllowed);
            info.AddValue("layoutData", layoutData);
            // The dictionary maps control names such as "Button1" or "QuestionText" to the GUIDs
            // of the layout controls created in CreateDefaultLayout. It is saved so the names
            // still resolve to the same controls after loading.
            info.AddValue("controlIDs", controlIDs);
        }

        public MCQInteractionData()
        {
            questionPages = new List<MCQQuestionPageData>();
            controlIDs = new Dictionary<string, Guid>();
        }

        private MCQInteractionData(SerializationInfo info, StreamingContext context)
        {
            questionPages = (List<MCQQuestionPageData>)info.GetValue("questionPages", typeof(List<MCQQuestionPageData>));
            randomiseQuestionOrder = info.GetBoolean("randomiseQuestionOrder");
            maxAnswers = info.GetInt32("maxAnswers");
            incorrectAllowed = info.GetInt32("incorrectAllowed");
            layoutData = (LayoutFileData)info.GetValue("layoutData", typeof(LayoutFileData));
            controlIDs = (Dictionary<string, Guid>)info.GetValue("controlIDs", typeof(Dictionary<string, Guid>));
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// Called when this interaction is removed from the collection so that any 
        /// localised strings in use by this interaction can be removed.
        /// </summary>
        /// <param name="localisedStringTable">
        /// The localised string table used by the interaction.
        /// </param>
        public override void OnRemove(LocalisedStringTable localisedStringTable)
        {
            // Cycle through and remove all localised strings from the string table
            // for use by this interaction.
            foreach (MCQQuestionPageData question in questionPages)
            {
                // Remove the question data
                localisedStringTable.RemoveLocalisedString(question.QuestionTextGuid);

                // Each answer has its own string entry, so every answer GUID must be removed along
                // with the question text, or those strings stay in the table.
                foreach (Guid answerTextGuid in question.AnswerTextGuids)
                {
                    // Remove the answer data
                    localisedStringTable.RemoveLocalisedString(answerTextGuid);
                }
            }
        }

        /// <summary>
        /// Called when InteractionData.ShallowClone() is called to facilitate producing 
        /// deep clones of the interaction data.
        /// </summary>
        /// <param name="localisedStringTable">
        /// The localised string table used by the interaction.
        /// </param>
        public override void OnShallowClone(LocalisedStringTable localisedStringTable)
        {
            // This runs after a shallow clone, so the question pages and GUID lists may still be
            // shared with the source. Replacing each GUID with a newly cloned string gives this
            // copy its own text, so edits or removal here do not change the original's strings.
            foreach (MCQQuestionPageData question in questionPages)
            {
                // The returned GUID is stored in place of the old one. Discarding it would leave
                // this interaction pointing at the source's string.
                question.QuestionTextGuid = localisedStringTable.
                    CloneLocalisedString(question.QuestionTextGuid);

                // Indexing is used instead of foreach because each list entry is overwritten, and
                // a List cannot be changed while it is enumerated by foreach.
                for (int x = 0; x < question.AnswerTextGuids.Count; x++)
                    question.AnswerTextGuids[x] =
                    localisedStringTable.CloneLocalisedString(question.AnswerTextGuids[x]);
            }
        }

        /// <summary>
        /// Gets the type of this interaction data.
        /// </summary>
        /// <returns>Interaction.Type.MCQ</returns>
        public override Interaction.Type GetInteractionType()
        {
            // Callers use this value to tell MCQ interaction data apart from other InteractionData
            // types.
            return Interaction.Type.MCQ;
        }

        /// <summary>
        /// Creates a new default MCQ layout which can be modified by the user.
        /// </summary>
        private void CreateDefaultLayout()
        {
            // Create a fixed layout mcq
            Guid layoutCtrlUid;

            // Create the default layout for an MCQ
            DratavexFont selFont = new DratavexFont(DratavexFont.Type.Arial14);
            // Both fonts are shared by several controls below: selFont by the five answer texts
            // and the question text, and disFont only by the display name.
            DratavexFont disFont = new DratavexFont(DratavexFont.Type.Arial12);

            // Create new layout controls
            layoutCtrlUid = Guid.NewGuid();
            // Every control follows the same pattern: a fresh GUID, the control added to
            // LayoutControls, and the same GUID stored in controlIDs under the control's name.
            // controlIDs.Add throws on a duplicate key, so each name may appear only once per
            // layout. Calling this method twice on the same dictionary would throw.
            LayoutImageFileData bgImage = new LayoutImageFileData(layoutCtrlUid, "Background",
                true, new Rectangle(0, 230, 1024, 512), @"\Textures\Common\DefaultMCQ.dds");
            layoutData.LayoutControls.Add(bgImage);
            controlIDs.Add("Background", layoutCtrlUid);

            layoutCtrlUid = Guid.NewGuid();
            // The answer buttons are 45 pixels high and start 47 pixels apart, leaving a 2-pixel
            // gap. For example, 496 + 47 = 543 for Button2, and the last one starts at 684 and
            // ends at 729.
            LayoutButtonFileData button1 = new LayoutButtonFileData(layoutCtrlUid, "Button1",
                true, new Rectangle(30, 496, 960, 45), @"\Textures\Common\MCQButton.dds",
                @"\Textures\Common\MCQButtonHighlight.dds");
            // Each button is added before its text box, so in LayoutControls order the text comes
            // after the button it overlays.
            layoutData.LayoutControls.Add(button1);
            controlIDs.Add("Button1", layoutCtrlUid);

            layoutCtrlUid = Guid.NewGuid();
            LayoutButtonFileData button2 = new LayoutButtonFileData(layoutCtrlUid, "Button2",
                true, new Rectangle(30, 543, 960, 45), @"\Textures\Common\MCQButton.dds",
                @"\Textures\Common\MCQButtonHighlight.dds");
            layoutData.LayoutControls.Add(button2);
            controlIDs.Add("Button2", layoutCtrlUid);

            layoutCtrlUid = Guid.NewGuid();
            LayoutButtonFileData button3 = new LayoutButtonFileData(layoutCtrlUid, "Button3",
                true, new Rectangle(30, 590, 960, 45), @"\Textures\Common\MCQButton.dds",
                @"\Textures\Common\MCQButtonHighlight.dds");
            layoutData.LayoutControls.Add(button3);
            controlIDs.Add("Button3", layoutCtrlUid);

            layoutCtrlUid = Guid.NewGuid();
            LayoutButtonFileData button4 = new LayoutButtonFileData(layoutCtrlUid, "Button4",
                true, new Rectangle(30, 637, 960, 45), @"\Textures\Common\MCQButton.dds",
                @"\Textures\Common\MCQButtonHighlight.dds");
            layoutData.LayoutControls.Add(button4);
            controlIDs.Add("Button4", layoutCtrlUid);

            layoutCtrlUid = Guid.NewGuid();
            LayoutButtonFileData button5 = new LayoutButtonFileData(layoutCtrlUid, "Button5",
                true, new Rectangle(30, 684, 960, 45), @"\Textures\Common\MCQButton.dds",
                @"\Textures\Common\MCQButtonHighlight.dds");
            layoutData.LayoutControls.Add(button5);
            controlIDs.Add("Button5", layoutCtrlUid);


            layoutCtrlUid = Guid.NewGuid();
            // Each answer text uses exactly the same rectangle as the button with the same number.
            // Moving a button without moving its text would misalign the label.
            LayoutTextBoxFileData buttonText1 = new LayoutTextBoxFileData(layoutCtrlUid,
                "ButtonText1", true, new Rectangle(30, 496, 960, 45), 
                "ButtonText1", true, selFont, Color.White, 
                Alignment.Type.Left, Alignment.Type.Top, Justification.Type.Left);
            layoutData.LayoutControls.Add(buttonText1);
            controlIDs.Add("ButtonText1", layoutCtrlUid);

            layoutCtrlUid = Guid.NewGuid();
            LayoutTextBoxFileData buttonText2 = new LayoutTextBoxFileData(layoutCtrlUid, 
                "ButtonText2", true, new Rectangle(30, 543, 960, 45), 
                "ButtonText2", true, selFont, Color.White, 
                Alignment.Type.Left, Alignment.Type.Top, Justification.Type.Left);
            layoutData.LayoutControls.Add(buttonText2);
            controlIDs.Add("ButtonText2", layoutCtrlUid);

            layoutCtrlUid = Guid.NewGuid();
            LayoutTextBoxFileData buttonText3 = new LayoutTextBoxFileData(layoutCtrlUid, 
                "ButtonText3", true, new Rectangle(30, 590, 960, 45), 
                "ButtonText3", true, selFont, Color.White, 
                Alignment.Type.Left, Alignment.Type.Top, Justification.Type.Left);
            layoutData.LayoutControls.Add(buttonText3);
            controlIDs.Add("ButtonText3", layoutCtrlUid);

            layoutCtrlUid = Guid.NewGuid();
            LayoutTextBoxFileData buttonText4 = new LayoutTextBoxFileData(layoutCtrlUid, 
                "ButtonText4", true, new Rectangle(30, 637, 960, 45),
                "ButtonText4", true, selFont, Color.White, 
                Alignment.Type.Left, Alignment.Type.Top, Justification.Type.Left);
            layoutData.LayoutControls.Add(buttonText4);
            controlIDs.Add("ButtonText4", layoutCtrlUid);

            layoutCtrlUid = Guid.NewGuid();
            LayoutTextBoxFileData buttonText5 = new LayoutTextBoxFileData(layoutCtrlUid,
                "ButtonText5", true, new Rectangle(30, 684, 960, 45), 
                "ButtonText5", true, selFont, Color.White, 
                Alignment.Type.Left, Alignment.Type.Top, Justification.Type.Left);
            layoutData.LayoutControls.Add(buttonText5);
            controlIDs.Add("ButtonText5", layoutCtrlUid);

            layoutCtrlUid = Guid.NewGuid();
            // The question text area spans x 318 to 998 and y 254 to 454, to the right of the
            // thumbnail at x 83 to 211.
            LayoutTextBoxFileData questionText = new LayoutTextBoxFileData(layoutCtrlUid, 
                "QuestionText", true, new Rectangle(318, 254, 680, 200), "QuestionText",
                true, selFont, Color.White, Alignment.Type.Left, Alignment.Type.Top, Justification.Type.Left);
            layoutData.LayoutControls.Add(questionText);
            controlIDs.Add("QuestionText", layoutCtrlUid);

            layoutCtrlUid = Guid.NewGuid();
            LayoutThumbnailFileData thumbnail = new LayoutThumbnailFileData(layoutCtrlUid, 
                "Thumbnail", true, new Rectangle(83, 280, 128, 128));
            layoutData.LayoutControls.Add(thumbnail);
            controlIDs.Add("Thumbnail", layoutCtrlUid);

            layoutCtrlUid = Guid.NewGuid();
            // The size is zero by zero, so only the position (138, 430) is given. This sits just
            // under the thumbnail, whose bottom edge is at 280 + 128 = 408.
            LayoutThumbnailNameFileData displayName = new LayoutThumbnailNameFileData(layoutCtrlUid, 
                "DisplayName", true, new Rectangle(138, 430, 0, 0), true, disFont, Color.White, 
                Justification.Type.Left);
            layoutData.LayoutControls.Add(displayName);
            controlIDs.Add("DisplayName", layoutCtrlUid);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Exposes the live list, not a copy. Setting it replaces the pages that OnRemove and
        /// OnShallowClone will walk.
        /// </summary>
        public List<MCQQuestionPageData> Questions
        {
            get { return questionPages; }
            set { questionPages = value; }
        }

        public bool RandomQuestionOrder
        {
            get { return randomiseQuestionOrder; }
            set { randomiseQuestionOrder = value; }
        }

        /// <summary>
        /// Stored and serialised here without any range check.
        /// </summary>
        public int MaxAnswers
        {
            get { return maxAnswers; }
            set { maxAnswers = value; }
        }

        /// <summary>
        /// Stored and serialised here without any range check.
        /// </summary>
        public int IncorrectAllowed
        {
            get { return incorrectAllowed; }
            set { incorrectAllowed = value; }
        }

        public LayoutFileData LayoutData
        {
            get { return layoutData; }
            set { layoutData = value; }
        }

        /// <summary>
        /// The names in this map are the keys used in CreateDefaultLayout, such as "ButtonText3" or
        /// "Thumbnail".
        /// </summary>
        public Dictionary<string, Guid> ControlIDs
        {
            get { return controlIDs; }
            set { controlIDs = value; }
        }
        #endregion
    }
    #endregion

    #region LayoutThumbnailFileData Class
    /// <summary>
    /// Stores thumbnail data for a HUD thumbnail control
    /// </summary>
    [Serializable]
    public class LayoutThumbnailFileData :
        LayoutControlFileData, ISerializable
    {
        // Indicates the current version used for serialising
        private static int currentVersionNumber = 1;

        #region Constructor
        /// <summary>
        /// Creates a new thumbnail control with the specified identity and bounds.
        /// </summary>
        /// <param name="uid">Unique identifier of the control.</param>
        /// <param name="name">Name of the control.</param>
        /// <param name="mandatory">Whether the control is mandatory.</param>
        /// <param name="bounds">Bounds of the control.</param>
        public LayoutThumbnailFileData(Guid uid, string name, bool mandatory, 
            System.Drawing.Rectangle bounds) : base(uid, name, mandatory, bounds) { }
        #endregion

        #region ISerializable Function
        /// <summary>
        /// Populates a System.Runtime.Serialization.SerializationInfo with the data
        /// needed to serialize the target object using the Object.GetObjectData 
        /// method from the ISerializable interface; this method is a constructor
        /// can be used during the process of deserialization.
        /// </summary>
        /// <param name="info">A SerializationInfo object to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) 
        /// for this serialization.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Add all member variables for serialisation
            info.AddValue("uid", uid);
            // The base fields are written here too, under the same key names as in the text box
            // class.
            info.AddValue("name", name);
            info.AddValue("mandatory", mandatory);
            info.AddValue("bounds", bounds);
            // The version is written last. Its position in the stream does not matter because
            // values are read back by key.
            info.AddValue("versionNumber", currentVersionNumber);
        }

        private LayoutThumbnailFileData(SerializationInfo info, StreamingContext context)
        {
            uid = (Guid)info.GetValue("uid", typeof(Guid));
            name = info.GetString("name");
            mandatory = info.GetBoolean("mandatory");
            bounds = (Rectangle)info.GetValue("bounds", typeof(Rectangle));
        }
        #endregion
    }
    #endregion

    #region LayoutHudTextBoxFileData Class
    /// <summary>
    /// Stores data associated with a simple string and bounding box.
    /// </summary>
    [Serializable]
    public class LayoutHudTextBoxFileData : LayoutControlFileData, ISerializable
    {
        // Indicates the current version used for serialising
        private static int currentVersionNumber = 2;

        /// <summary>
        /// Every field except publishedTextRectName is written by GetObjectData.
        /// </summary>
        private string displayName;
        private bool shadow; // Whether the text should be rendered with a shadow
        private DratavexFont font;
        private Color color;
        private Alignment.Type xAlignment;
        private Alignment.Type yAlignment;
        private Justification.Type justification;
        /// <summary>
        /// This field is not written by GetObjectData, so any value set through
        /// PublishedTextRectName is lost when the object is serialised.
        /// </summary>
        private string publishedTextRectName;
        private bool hideDuringInteraction;

        #region ISerializable Function
        /// <summary>
        /// Populates a System.Runtime.Serialization.SerializationInfo with the data
        /// needed to serialize the target object using the Object.GetObjectData 
        /// method from the ISerializable interface; this method is a constructor
        /// can be used during the process of deserialization.
        /// </summary>
        /// <param name="info">A SerializationInfo object to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) 
        /// for this serialization.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Add all member variables for serialisation
            info.AddValue("uid", uid);
            // The base control fields use the same keys as the other layout control classes.
            info.AddValue("name", name);
            info.AddValue("mandatory", mandatory);
            info.AddValue("bounds", bounds);
            info.AddValue("displayName", displayName);
            info.AddValue("shadow", shadow);
            info.AddValue("font", font);
            info.AddValue("color", color);
            info.AddValue("xAlignment", xAlignment);
            info.AddValue("yAlignment", yAlignment);
            info.AddValue("justification", justification);
            info.AddValue("hideDuringInteraction", hideDuringInteraction);
            // Version 2 of this format writes the keys above. Raise the number whenever a key is
            // added or removed.
            info.AddValue("versionNumber", currentVersionNumber);
        }

        public LayoutHudTextBoxFileData(Guid uid, string name, bool mandatory, Rectangle bounds, string displayName, bool shadow, DratavexFont font, Color color, Alignment.Type xAlignment, Alignment.Type yAlignment, bool hideDuringInteraction, Justification.Type justification)
            : base(uid, name, mandatory, bounds)
        {
            this.displayName = displayName;
            this.shadow = shadow;
            this.font = font;
            this.color = color;
            this.xAlignment = xAlignment;
            this.yAlignment = yAlignment;
            this.hideDuringInteraction = hideDuringInteraction;
            this.justification = justification;
        }

        private LayoutHudTextBoxFileData(SerializationInfo info, StreamingContext context)
        {
            uid = (Guid)info.GetValue("uid", typeof(Guid));
            name = info.GetString("name");
            mandatory = info.GetBoolean("mandatory");
            bounds = (Rectangle)info.GetValue("bounds", typeof(Rectangle));
            displayName = info.GetString("displayName");
            shadow = info.GetBoolean("shadow");
            font = (DratavexFont)info.GetValue("font", typeof(DratavexFont));
            color = (Color)info.GetValue("color", typeof(Color));
            xAlignment = (Alignment.Type)info.GetValue("xAlignment", typeof(Alignment.Type));
            yAlignment = (Alignment.Type)info.GetValue("yAlignment", typeof(Alignment.Type));
            justification = (Justification.Type)info.GetValue("justification", typeof(Justification.Type));
            hideDuringInteraction = info.GetBoolean("hideDuringInteraction");
        }
        #endregion

        #region LayoutTextBoxFileData Properties

        /// <summary>
        /// Gets the name of the textbox which is displayed to the user
        /// </summary>
        public string DisplayName
        {
            // Read-only here, so after construction it can only change through the fields
            // directly.
            get { return displayName; }
        }

        /// <summary>
        /// Gets whether to render the text with a drop shadow.
        /// </summary>
        public bool Shadow
        {
            get { return shadow; }
        }

        /// <summary>
        /// Gets the font used by the text displayed within the bounds of this text
        /// control.
        /// </summary>
        public DratavexFont Font
        {
            get { return font; }
        }

        /// <summary>
        /// Gets the color of the text displayed within the bounds of this text control.
        /// </summary>
        public Color Color
        {
            get { return color; }
        }

        /// <summary>
        /// Gets or sets the name of the published text rect
        /// </summary>
        public string PublishedTextRectName
        {
            // The value is kept in memory only.
            get { return publishedTextRectName; }
            set { publishedTextRectName = value; }
        }

        /// <summary>
        /// Gets the X alignment to be used by the text
        /// </summary>
        public Alignment.Type XAlignment
        {
            // Unlike Font and Color, both alignments can be changed after construction.
            get { return xAlignment; }
            set { xAlignment = value; }
        }

        /// <summary>
        /// Gets the Y alignment to be used by the text
        /// </summary>
        public Alignment.Type YAlignment
        {
            get { return yAlignment; }
            set { yAlignment = value; }
        }

        /// <summary>
        /// Gets or sets whether the text is hidden during an interaction.
        /// </summary>
        public bool HideDuringInteraction
        {
            get { return hideDuringInteraction; }
            set { hideDuringInteraction = value; }
        }

        /// <summary>
        /// Gets or sets the how the text is justifed (aligned left, right or centre).
        /// </summary>
        public Justification.Type TextJustification
        {
            // The stored enum value is saved under the key "justification".
            get { return justification; }
            set { justification = value; }
        }
        #endregion
    }
    #endregion

    #region Justification Class
    /// <summary>
    /// Defines how a text message is justified (horizontally left, right or centre).
    /// </summary>
    public static class Justification
    {
        // Types of justification that can be used
        public enum Type { Centre, Left, Right };

        #region Static Methods
        /// <summary>
        /// Gets the text label for a specified justification type.
        /// </summary>
        /// <param name="justification">Justification of text valididty.</param>
        /// <returns>Label/description for specified justification type.</returns>
        /// <remarks>
        /// This method is necessary so that changing the labels shown on the GUI does not 
        /// require recompilation and changing the Type enum.
        /// </remarks>
        public static string GetJustificationText(Type justification)
        {
            // Labels are mapped explicitly instead of using ToString, so the text shown can differ
            // from the enum member names.
            switch (justification)
            {
                case Type.Centre:
                    return "Centre";

                case Type.Left:
                    return "Left";

                case Type.Right:
                    return "Right";

                // Any value outside the three defined members, for example one cast from an
                // integer, is shown as "Centre", the same as Type.Centre.
                default:
                    return "Centre";
            }
        }
        #endregion
    }
    #endregion
}
