/*
 * A resizable comment box drawn on a logic canvas. The constructor adds four resize handles and
 * places a 150 by 60 box at the given point. CalculateDimensions has to run before AbstractPaint,
 * because it fills borderBounds, the word-wrapped textToDraw, commentTextBounds and the handle
 * positions, and painting reads all of them. Double-clicking inside the text area opens an editor;
 * accepting it changes CommentText and calls OnDimensionsChanged so the layout is recalculated.
 * BuildSaveData packs the text, centre and size for output.
 */
namespace JalleNix
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using TalraTec;
    using Dratavex.IO;
    public class LogicComment : Comment
    {
        #region Private Members

        /// <summary>
        /// Lower bound in pixels applied to Width and Height; borderBounds itself is not clamped.
        /// </summary>
        private const int MIN_SIZE = 10;
        
        /// <summary>
        /// Shared by every instance and used both to measure text and to draw it, so the wrapping
        /// matches what is painted.
        /// </summary>
        private static Font commentTextFont = new Font("Tahoma", 10.0f, FontStyle.Bold, 
                                                       GraphicsUnit.Pixel);

        string textToDraw;
        LogicDatabase logicDatabase;

        //Rectangle to paint as the border
        Rectangle borderBounds;

        #endregion

        public LogicComment(LogicDatabase logicDatabase, Point position)
        {
            this.logicDatabase = logicDatabase;
            // Four handles, reached in CalculateDimensions by casting PointType values to list
            // indices, so the list must hold an entry for each of those indices.
            for (int i = 0; i < 4; ++i)
                resizePoints.Add(new ResizePoint { Radius = 4 });
            SetBounds(new CanvasPoint(position.X, position.Y), 150, 60);
            CommentText = "Comment";
        }

        #region Overriden Methods

        /// <summary>
        /// On double click the item show the rename dialog
        /// </summary>
        /// <param name="mouse">Mouse point</param>
        public void OnDoubleClick(CanvasPoint mouse, TalraTec.Control canvas)
        {
            // The outer loop always breaks on its first pass, so the body runs exactly once.
            while(true)
            {
                // Only a click inside the measured text area opens the editor, not a click
                // anywhere in the box.
                if(commentTextBounds.Contains(mouse.X,mouse.Y))
                {
                    UpdateStringForm form = null;

                    try
                    {
                        form = new UpdateStringForm(
                                "Edit Comment",
                                "Comment:",
                                this.CommentText,
                                true,   // true if multiline
                                true,   // true if wrap lines
                                true);  // true if vertical scroll bar

                        // Caps the edited comment at 1000 characters.
                        form.MaxLength = 1000;

                        while(true)
                        {
                            // OK replaces the text and triggers a re-layout, and any other result
                            // leaves the text unchanged; either way the inner loop ends after one
                            // dialog.
                            if(form.ShowDialog() == DialogResult.OK)
                            {
                                this.CommentText = form.NewText;
                                base.OnDimensionsChanged(this);

                                // End loop.
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    finally
                    {
                        // The finally block disposes the form even if construction or ShowDialog
                        // throws.
                        if(form != null)
                        {
                            form.Dispose();
                        }
                    }
                }

                // Exit loop.
                break;
            }
        }

        /// <summary>
        /// Insert new lines in comment text block while trying to keep
        /// the string in the least number of lines possible.
        /// </summary>
        /// <param name="originalString">string to format</param>
        /// <param name="maxWidth">max number of pixels wide to wrap text</param>
        /// <returns>String with new lines inserted</returns>
        private string InsertNewLinesAtWidth(Graphics graphics, Font font,
                                            string originalString, 
                                            int maxWidth)
        {
            // Greedy word wrap on single spaces: each line grows from intLastFirstWord one word at
            // a time, is measured, and stops at the first word that overflows. Example with room
            // for two words in "a b c": " a b c" overflows at index 2, so the first line is "a b"
            // and the next starts at "c"; " c" fits and reaches the end, giving "a b\r\nc".
            string retVal = originalString;

            char [] charSeps = new char [1];
            charSeps[0] = ' ';

            string[] singleWords = originalString.Split(charSeps);

            if(singleWords.Length <= 0)
            {
                return retVal;
            }

            List<string> splitLines = new List<string>();

            int intLastFirstWord = 0;

            for(int line = 0; line < singleWords.Length; line++)
            {
                // Format adds a leading space even to the first word, and that space is measured;
                // the Trim below removes it from the stored line.
                string stringToCheck = "";
                string stringPrevious = "";

                int intCurrentWord = intLastFirstWord;

                while(intCurrentWord < singleWords.Length)
                {
                    stringPrevious = stringToCheck;

                    // Create the string to check.
                    stringToCheck = String.Format("{0} {1}",
                                                  stringToCheck,
                                                  singleWords[intCurrentWord]);

                    SizeF retSize = graphics.MeasureString(stringToCheck, font);

                    if(retSize.Width > maxWidth)
                    {
                        // If we are at the first word.
                        if(intCurrentWord == intLastFirstWord)
                        {
                            // The word gets a line of its own.
                            intLastFirstWord = intCurrentWord + 1;
                        }
                        else
                        {
                            intLastFirstWord = intCurrentWord;

                            // Drops the word that overflowed; that word becomes the first word of
                            // the next line.
                            stringToCheck = stringPrevious;
                        }

                        break;
                    }

                    intCurrentWord++;
                }

                // Last trim.
                stringToCheck = stringToCheck.Trim();

                // Add the split string.
                splitLines.Add(stringToCheck);

                // Stops once the whole string fit on one line or the inner loop has used every
                // word; each pass moves intLastFirstWord forward by at least one word, so the
                // outer bound of one line per word is never exceeded.
                if(stringToCheck == originalString || intCurrentWord == singleWords.Length)
                {
                    break;
                }
            }

            // Lines are joined with CRLF, which DrawString and MeasureString treat as line breaks.
            retVal = splitLines[0];

            for(int i=1; i<splitLines.Count; i++)
            {
                retVal = String.Format("{0}\r\n{1}",
                    retVal, splitLines[i]);
            }

            return retVal;
        }

        public override void CalculateDimensions(Graphics graphics)
        {
            // The loop breaks after one pass and serves only as a block.
            while(true)
            {
                borderBounds.X = Bounds.Left;
                borderBounds.Y = Bounds.Top;
                borderBounds.Width = Bounds.Width;
                borderBounds.Height = Bounds.Height;

                // The text is wrapped to the current box width, so resizing the box rewraps the
                // comment.
                textToDraw = InsertNewLinesAtWidth(graphics, commentTextFont, this.CommentText, 
                                borderBounds.Width);

                SizeF textBounds = graphics.MeasureString(textToDraw, 
                    commentTextFont);

                Size textSize = textBounds.ToSize();

                // Anchored at the box's top-left and sized to the measured text, so its height
                // follows the text and not the box.
                commentTextBounds = new CanvasRectangle(borderBounds.X, 
                                            borderBounds.Y, 
                                            textSize.Width, textSize.Height);

                // For example, a box width of 6 gives Width 10, while the border and the handles
                // still use 6.
                this.Width = (borderBounds.Width >= MIN_SIZE) ? borderBounds.Width : MIN_SIZE;
                this.Height = (borderBounds.Height >= MIN_SIZE) ? borderBounds.Height : MIN_SIZE;

                // Handles sit on the four corners of the unclamped border rectangle.
                resizePoints[(int)PointType.TopLeft].SetPosition(
                    borderBounds.X, 
                    borderBounds.Y);

                resizePoints[(int)PointType.TopRight].SetPosition(
                    borderBounds.X + borderBounds.Width, 
                    borderBounds.Y);

                resizePoints[(int)PointType.BottomRight].SetPosition(
                    borderBounds.X + borderBounds.Width, 
                    borderBounds.Y + borderBounds.Height);

                resizePoints[(int)PointType.BottomLeft].SetPosition(
                    borderBounds.X, 
                    borderBounds.Y + borderBounds.Height);

                break;
            }
        }

        public override void AbstractPaint(Graphics graphics)
        {
            graphics.DrawRectangle(Pens.Black, borderBounds);

            if (this.Selected)
            {
                foreach (ResizePoint point in this.resizePoints)
                {
                    point.Draw(graphics);
                }
            }

            // Drawn after the border and handles, so the white fill covers whatever lies under the
            // text area.
            commentTextBounds.FillRectangle(graphics, Brushes.White);
            
            graphics.DrawString(textToDraw, commentTextFont, Brushes.Black,
                commentTextBounds.Left, commentTextBounds.Top);

            commentTextBounds.DrawRectangle(graphics, Pens.Black);
        }

        /// <summary>
        /// Build data for output
        /// </summary>
        public LogicCommentSaveData BuildSaveData()
        {
            // Saves the centre point rather than the top-left corner, together with the clamped
            // Width and Height.
            return new LogicCommentSaveData(
                this.CommentText, 
                new Point(this.Centre.X, this.Centre.Y),
                new Size(this.Width, this.Height)
                );
        }

        #endregion
    }
}
