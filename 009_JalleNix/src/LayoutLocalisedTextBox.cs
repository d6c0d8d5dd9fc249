/*
 * A layout control that shows a localised string, looked up by GUID in the current scene's string
 * table for the journey's current locale. It draws the string inside a black border with a chosen
 * font, colour and justification. The wrapped line layout is cached in stringLines and recomputed
 * only when measureTextRequired is set, which the font and text setters and a change of size do.
 * Deleting the control moves its string out of the table, and undeleting adds it back. The setters
 * for font, colour, alignment and justification raise matching events.
 */
using System;
using System.Drawing;

using Dratavex.Utils;
using Dratavex.IO;

using ICSharpCode.SharpZipLib.Zip;

namespace JalleNix
{
    internal class LayoutLocalisedTextBox : LayoutControl
    {
        //
        // Delegate(s)
        //
        public delegate void FontChanged();
        public delegate void ColorChanged();
        public delegate void AlignmentChanged();
        public delegate void JustificationChanged();

        //
        // Event(s)
        //
        public event FontChanged            OnFontChanged;
        public event ColorChanged           OnColorChanged;
        public event AlignmentChanged       OnAlignmentChanged;
        public event JustificationChanged   OnTextJustificationChanged;

        //
        // Member Variable(s)
        //
        private Guid                textGuid;
        private bool                shadow;
        private DratavexFont         font;
        private Color               color;
        private Brush               textBrush;
        private Alignment.Type      xAlignment;
        private Alignment.Type      yAlignment;
        private Justification.Type justification;

        /// <summary>
        /// Holds the string removed by OnDelete so that OnUndelete can put it back.
        /// </summary>
        private LocalisedString      deletedLocalisedString;
        private LocalisedStringTable localisedStringTable = null;

        /// <summary>
        /// Assigned only in the constructor, so a later change of the journey's locale does not
        /// reach this control.
        /// </summary>
        private Guid                currentLocaleGuid = new Guid();

        /// <summary>
        /// Starts true so the first Draw measures the text. prevSize starts at 0x0, so the first
        /// real size counts as a change.
        /// </summary>
        private bool                measureTextRequired = true;
        private Size                prevSize;
        private GraphicsHelper.StringLines stringLines = new GraphicsHelper.StringLines();

        ///*
        // * LayoutLocalisedTextBox::LayoutLocalisedTextBox()
        // *
        // * The text is read from the open scene's string table in the journey's current locale.
        // */
        public LayoutLocalisedTextBox(Guid uid, string name, Guid textGuid)
            : base(uid, name, false)
        {
            this.textGuid = textGuid;
            // The table and locale are taken from MainForm's current scene and journey at creation
            // time.
            localisedStringTable = MainForm.CurrentSceneFile.LocalisedStringTable;
            currentLocaleGuid = MainForm.CurrentJourneyFile.CurrentLocaleGuid;
            // Font and Color are set through the properties rather than the fields, so that
            // textBrush is created and a measure is flagged; no handlers are attached yet, so no
            // events fire.
            Font = new DratavexFont(DratavexFont.Type.Arial14);
            Color = Color.White;
            // The control listens to its own dimension changes to decide when to re-measure.
            OnDimensionsChanged += SizeChanged;
        }

        //
        // Method(s)
        //

        ///*
        // * LayoutLocalisedTextBox::Dispose()
        // *
        // *
        // */
        public override void Dispose()
        {
        }

        ///*
        // * LayoutLocalisedTextBox::Draw()
        // * 
        // * 
        // */
        public override void Draw(Graphics graphics)
        {
            // Centre is the fallback: any justification other than Right or Left maps to it.
            GraphicsHelper.Justification format = GraphicsHelper.Justification.Centre;

            // Draw a black border
            graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);

            switch (justification)
            {
                case Justification.Type.Right:
                    format = GraphicsHelper.Justification.Right;
                    break;
                case Justification.Type.Left:
                    format = GraphicsHelper.Justification.Left;
                    break;
            }

            // After a change, MeasureDrawString fills stringLines. Later draws replay those lines
            // through DrawStringLines, passing the current brush and format each time.
            if (measureTextRequired == true)
            {
                measureTextRequired = false;
                GraphicsHelper.MeasureDrawString(graphics, this.Text, font.AntiAlias, font.Font, Bounds, textBrush, out stringLines, format);
            }
            else
            {
                GraphicsHelper.DrawStringLines(graphics, font.Font, Bounds, textBrush, ref stringLines, format);
            }
        }

        ///*
        // * LayoutLocalisedTextBox::SizeChanged()
        // *
        // *
        // */
        private void SizeChanged()
        {
            // For example, going from 100x40 to 120x40 sets the flag, while an event that leaves
            // the size at 100x40 does not.
            if (this.Size.Width != prevSize.Width || this.Size.Height != prevSize.Height)
            {
                measureTextRequired = true;
                prevSize.Width = this.Size.Width;
                prevSize.Height = this.Size.Height;
            }
        }

        ///*
        // * LayoutLocalisedTextBox::Pick()
        // *
        // *
        // */
        public override bool Pick(Point pos)
        {
            return Bounds.Contains(pos);
        }

        ///*
        // * LayoutLocalisedTextBox::Pick()
        // *
        // *
        // */
        public override bool Pick(Rectangle rect)
        {
            // Any overlap with the rectangle counts; full containment is not needed.
            return Bounds.IntersectsWith(rect);
        }

        ///*
        // * LayoutLocalisedTextBox::GetPropertyData()
        // *
        // *
        // */
        public override BaseControlPropertyData GetPropertyData()
        {
            return new LayoutLocalisedTextBoxPropertyData(this);
        }

        ///*
        // * LayoutLocalisedTextBox::GetFileData()
        // *
        // *
        // */
        public override LayoutControlFileData GetFileData()
        {
            // Only TextGuid is saved here; the string itself stays in the scene's table.
            return new LayoutLocalisedTextBoxFileData(this.UID, this.Name, this.Mandatory, this.Bounds, this.TextGuid, this.Shadow, this.Font, this.Color, this.xAlignment, this.yAlignment, this.justification);
        }

        ///*
        // * LayoutLocalisedTextBox::OnDelete()
        // *
        // *
        // */
        public override void OnDelete()
        {
            // The string is copied before removal so that undelete can restore the same entry.
            deletedLocalisedString = localisedStringTable.GetLocalisedString(textGuid);
            localisedStringTable.RemoveLocalisedString(textGuid);
        }

        ///*
        // * LayoutLocalisedTextBox::OnUndelete()
        // *
        // *
        // */
        public override void OnUndelete()
        {
            // The GUID returned by the table replaces the old one, so it may differ from the one
            // held before deletion; OnDelete must have run first to fill deletedLocalisedString.
            textGuid = localisedStringTable.AddLocalisedString(deletedLocalisedString);
        }

        // Public Property(ies)
        public DratavexFont Font
        {
            get
            {
                return font;
            }

            set
            {
                font = value;
                // A new font changes line widths, so the cached layout must be rebuilt.
                measureTextRequired = true;

                if (OnFontChanged != null)
                {
                    OnFontChanged();
                }
            }
        }

        public Color Color
        {
            get
            {
                return color;
            }

            set
            {
                color = value;
                // A fresh brush is built on each set. A colour change alone needs no re-measure,
                // because Draw passes textBrush on every call.
                textBrush = new SolidBrush(color);

                if (OnColorChanged != null)
                {
                    OnColorChanged();
                }
            }
        }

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

        public string Text
        {
            get
            {
                // Returns the string for this box's GUID in the locale captured at construction.
                return localisedStringTable.GetLocaleString(textGuid, currentLocaleGuid);
            }

            set
            {
                measureTextRequired = true;
                localisedStringTable.SetLocaleString(textGuid, currentLocaleGuid, value);
            }
        }

        public bool Shadow
        {
            get
            {
                return shadow;
            }

            set
            {
                shadow = value;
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

                // Both axes raise the same OnAlignmentChanged event, so a handler cannot tell
                // which one changed.
                if (OnAlignmentChanged != null)
                {
                    OnAlignmentChanged();
                }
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

                if (OnAlignmentChanged != null)
                {
                    OnAlignmentChanged();
                }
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
                // Unlike the font and text setters, this does not flag a re-measure; Draw derives
                // the format from justification on each call.
                justification = value;

                if (OnTextJustificationChanged != null)
                {
                    OnTextJustificationChanged();
                }
            }
        }
    }
}
