/*
 * Holds a colour for a node, lets the user pick it in the Windows Forms colour dialog, and paints
 * it as a solid rectangle at the last accepted draw size, keeping the dialog's custom palette for
 * the next edit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.IO;

namespace JalleNix
{
    [Serializable]
    public class ColourProperty : NodeProperty
    {
        private SizeF customDrawSize;

        private SizeF minimumCustomDrawSize;

        private Color colour;

        /// <summary>
        /// Null until the first confirmed edit, so the first dialog opens with its default palette.
        /// </summary>
        private int[] customColours;

        #region NodeProperty  implementation

        public override DialogResult Edit()
        {
            DialogResult dialogResult;

            using (ColorDialog dialog = new ColorDialog())
            {
                if (customColours != null)
                {
                    dialog.CustomColors = customColours;
                }

                dialogResult = dialog.ShowDialog();

                // On cancel neither colour nor palette changes; the result is returned so the
                // caller can tell.
                if (dialogResult == DialogResult.OK)
                {
                    colour           = dialog.Color;
                    customColours    = dialog.CustomColors;
                }
            }

            return dialogResult;
        }

        public override void RemoveDeadReferences()
        {
        }

        public override SizeF MinimumCustomDrawSize()
        {
            return minimumCustomDrawSize;
        }

        public override void SetCustomDrawSize(SizeF size)
        {
            // Only the width is checked: a width at or below the minimum is ignored and the
            // previous size stays.
            if (size.Width > this.minimumCustomDrawSize.Width)
            {
                this.customDrawSize = size;                
            }
        }

        public override void Paint(Graphics graphics)
        {
            graphics.FillRectangle(new SolidBrush(colour), 0, 0, customDrawSize.Width, customDrawSize.Height);
        }

        public override string ToString()
        {
            return colour.ToString();
        }

        #endregion

        public Color Colour
        {
            get { return colour; } 
            set { colour = value; }
        }
    }
}
