/*
 * A layout-editor control that shows a localised string inside its bounds, looking the text up by
 * its text GUID and the locale captured at construction. Drawing caches the measured lines in
 * stringLines. Setting the font or text, or a dimensions change, sets measureTextRequired so that
 * the next Draw measures again. Appearance setters store the value and then raise their own change
 * event. Deleting the control moves its string out of the shared string table, and undeleting puts
 * it back.
 */
using System;
using System.Drawing;
using Dratavex.Utils;
using Dratavex.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace JalleNix
{
    class LayoutHudLocalisedTextBox : LayoutControl
    {
        public delegate void FontChanged();
        public delegate void ColorChanged();
        public delegate void AlignmentChanged();
        public delegate void JustificationChanged();

        FontChanged fontChangedEvent;
        ColorChanged colorChangedEvent;
        AlignmentChanged alignmentChangedEvent;
        JustificationChanged justificationChangedEvent;

        Guid textGuid;
        bool shadow;
        DratavexFont font;
        Color color;
        Brush textBrush;

        Alignment.Type xAlignment;
        Alignment.Type yAlignment;

        Justification.Type justification;

        LocalisedString deletedLocalisedString;
        LocalisedStringTable localisedStringTable;
        Guid currentLocaleGuid;

        bool hideDuringInteraction;

        /// <summary>
        /// Set by font, text and size changes; while it is true, the next Draw rebuilds stringLines
        /// instead of reusing them.
        /// </summary>
        bool measureTextRequired;
        GraphicsHelper.StringLines stringLines;

        public LayoutHudLocalisedTextBox(Guid uid, string name, Guid textGuid)
            : base(uid, name, false)
        {
            this.textGuid = textGuid;
            localisedStringTable = MainForm.CurrentSceneFile.LocalisedStringTable;
            // The locale GUID is copied once here, so Text keeps reading and writing the locale
            // that was current at construction.
            currentLocaleGuid = MainForm.CurrentJourneyFile.CurrentLocaleGuid;
            // Going through the properties rather than the fields creates textBrush and sets the
            // measure flag; no handlers are attached yet, so no event reaches anyone.
            Font = new DratavexFont(DratavexFont.Type.Arial14);
            Color = Color.White;
            measureTextRequired = true;
            // Any dimensions change invalidates the cached line layout, which was measured against
            // the previous Bounds.
            OnDimensionsChanged += SizeChanged;
        }

        public override void Dispose()
        {
        }

        public override void Draw(Graphics graphics)
        {
            //Draw border
            graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);

            // Left is used for Justification.Type.Left and for any value the switch does not list.
            GraphicsHelper.Justification graphicsJustification = GraphicsHelper.Justification.Left;

            switch (justification)
            {
                case Justification.Type.Centre:
                    graphicsJustification = GraphicsHelper.Justification.Centre;
                    break;
                case Justification.Type.Right:
                    graphicsJustification = GraphicsHelper.Justification.Right;
                    break;
                default:
                    break;
            }

            //Draw text
            if (measureTextRequired)
            {
                // Measurement pass: the flag is cleared first, stringLines is filled from the
                // current Text, font and Bounds, and the method returns without reaching
                // DrawStringLines. Later calls reuse the cached lines until the flag is set again.
                measureTextRequired = false;
                GraphicsHelper.MeasureDrawString(graphics, Text, font.AntiAlias, font.Font, Bounds, textBrush, out stringLines, graphicsJustification);
                return;
            }
            else
            {
                // A colour change needs no new measurement because textBrush is passed in on every
                // call.
                GraphicsHelper.DrawStringLines(graphics, font.Font, Bounds, textBrush, ref stringLines, graphicsJustification);
            }
        }

        private void SizeChanged()
        {
            measureTextRequired = true;
        }

        public override bool Pick(Point pos)
        {
            return Bounds.Contains(pos);
        }

        public override bool Pick(Rectangle rect)
        {
            return Bounds.IntersectsWith(rect);
        }

        public override BaseControlPropertyData GetPropertyData()
        {
            return new LayoutHudLocalisedTextBoxPropertyData(this);
        }

        public override LayoutControlFileData GetFileData()
        {
            return new LayoutHudLocalisedTextBoxFileData(UID, Name, Mandatory, Bounds, textGuid, Shadow, font, color, xAlignment, yAlignment, hideDuringInteraction, TextJustification);
        }

        public override void OnDelete()
        {
            // The string is kept so that OnUndelete can restore it. OnUndelete relies on this
            // having run first, since deletedLocalisedString is otherwise unset.
            deletedLocalisedString = localisedStringTable.GetLocalisedString(textGuid);
            localisedStringTable.RemoveLocalisedString(textGuid);
        }

        public override void OnUndelete()
        {
            // textGuid takes whatever GUID the table returns for the re-added string, so Text and
            // the saved file data follow that value.
            textGuid = localisedStringTable.AddLocalisedString(deletedLocalisedString);
        }

        #region Properties

        public event FontChanged OnFontChanged
        {
            add { fontChangedEvent += value; }
            remove { fontChangedEvent -= value; }
        }
        public DratavexFont Font
        {
            get { return font; }
            set
            {
                font = value;
                measureTextRequired = true;
                // Handlers run after the new font is stored, so they read the updated value.
                if (fontChangedEvent != null)
                    fontChangedEvent();
            }
        }

        public event ColorChanged OnColorChanged
        {
            add { colorChangedEvent += value; }
            remove { colorChangedEvent -= value; }
        }
        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                // The brush is rebuilt on each colour change so that Draw uses the new colour.
                textBrush = new SolidBrush(color);

                if (colorChangedEvent != null)
                    colorChangedEvent();
            }
        }

        public Guid TextGuid
        {
            get { return textGuid; }
            set { textGuid = value; }
        }

        public string Text
        {
            get
            {
                return localisedStringTable.GetLocaleString(textGuid, currentLocaleGuid);
            }
            set
            {
                // Writes into the shared table for the captured locale only, and invalidates the
                // cached lines so the new text is measured on the next Draw.
                localisedStringTable.SetLocaleString(textGuid, currentLocaleGuid, value);
                measureTextRequired = true;
            }
        }

        public bool Shadow
        {
            get { return shadow; }
            set { shadow = value; }
        }

        public event AlignmentChanged OnAlignmentChanged
        {
            add { alignmentChangedEvent += value; }
            remove { alignmentChangedEvent -= value; }
        }
        public Alignment.Type XAlignment
        {
            get { return xAlignment; }
            set
            {
                xAlignment = value;
                if (alignmentChangedEvent != null)
                    alignmentChangedEvent();
            }
        }
        public Alignment.Type YAlignment
        {
            get { return yAlignment; }
            set
            {
                yAlignment = value;
                if (alignmentChangedEvent != null)
                    alignmentChangedEvent();
            }
        }

        public bool HideDuringInteraction
        {
            get { return hideDuringInteraction; }
            set { hideDuringInteraction = value; }
        }

        public event JustificationChanged OnTextJustificationChanged
        {
            add { justificationChangedEvent += value; }
            remove { justificationChangedEvent -= value; ; }
        }
        public Justification.Type TextJustification
        {
            get { return justification; }
            set
            {
                justification = value;
                if (justificationChangedEvent != null)
                    justificationChangedEvent();
            }
        }

        #endregion
    }
}
