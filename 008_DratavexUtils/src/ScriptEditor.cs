/*
 * A script-editing control built on a rich text box. It recolours text by running each regex
 * highlight rule from the attached ScriptManager over the current line or the whole text, and
 * offers completions from the manager's function names for the letter-and-digit word around the
 * caret. The completions appear in a small picture box drawn over the text box. Shared fields
 * carry the state between event handlers: the word under the caret, where it starts, the match
 * list and the selected match. Two flags, allowPaint and updateLineHighlights, hold off repainting
 * and re-entrant updates while the code itself changes the text or the selection.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dratavex.Utils
{
    public class ScriptEditor : UserControl
    {
        private RichTextBox textBoxScript;
        private PictureBox pictureBoxDraw;

        /// <summary>
        /// When false, message 15 is swallowed in WndProc and the completion popup skips its
        /// drawing, so batch selection and colour changes are not drawn step by step.
        /// </summary>
        private bool allowPaint;
        /// <summary>
        /// Guards the TextChanged, MouseDown and scroll handlers, so edits made by this class do
        /// not start another highlight or completion pass inside one already running.
        /// </summary>
        private bool updateLineHighlights;
        private ScriptManager scriptManager;    /* External ScriptManager class for handling highlights and intellisense */
        private System.Drawing.Font tipFont;

        private string currentWord;
        /// <summary>
        /// Absolute character index in the text box, not relative to the line.
        /// </summary>
        private int currentWordStartIndex;
        private int currentWordLength;

        /// <summary>
        /// Position in matchingFunctions of the highlighted completion; it is kept in range by
        /// modulo as the list changes.
        /// </summary>
        private int selectedFunctionMatchIndex;
        private List<string> matchingFunctions;

        /// <summary>
        /// Set during popup painting from the text box location and the measured text height, then
        /// reused when scrolling moves the popup.
        /// </summary>
        private Point intellisensePositionOffset;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// currentWord starts empty so the length and empty-string checks in painting and
        /// UpdateIntellisense hold before the first update.
        /// </summary>
        public ScriptEditor()
        {
            InitializeComponent();
            tipFont = new System.Drawing.Font("Courier New", 8.0f);
            matchingFunctions = new List<string>();
            currentWord = "";
            allowPaint = true;
            updateLineHighlights = true;
        }

        /// <summary>
        /// Base disposal also disposes the child controls added to Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The popup box is added before the text box, which puts it in front in z-order so it
        /// draws over the text. It starts hidden, and all editing events come from the text box,
        /// not from this control.
        /// </summary>
        private void InitializeComponent() {
            textBoxScript = new RichTextBox();
            pictureBoxDraw = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxDraw)).BeginInit();
            this.SuspendLayout();
            textBoxScript.AcceptsTab = true;
            textBoxScript.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBoxScript.BorderStyle = BorderStyle.None;
            textBoxScript.DetectUrls = false;
            textBoxScript.Location = new Point(0, 0);
            textBoxScript.Name = "textBoxScript";
            this.textBoxScript.Size = new Size(150, 150);
            this.textBoxScript.TabIndex = 0;
            this.textBoxScript.Text = "";
            this.textBoxScript.WordWrap = false;
            this.textBoxScript.KeyDown += new KeyEventHandler(this.textBoxScript_KeyDown);
            this.textBoxScript.VScroll += new System.EventHandler(this.textBoxScript_VScroll);
            this.textBoxScript.HScroll += new System.EventHandler(this.textBoxScript_HScroll);
            this.textBoxScript.MouseDown += new MouseEventHandler(this.textBoxScript_MouseDown);
            this.textBoxScript.KeyPress += new KeyPressEventHandler(this.textBoxScript_KeyPress);
            this.textBoxScript.KeyUp += new KeyEventHandler(this.textBoxScript_KeyUp);
            this.textBoxScript.TextChanged += new System.EventHandler(this.textBoxScript_TextChanged);
            this.pictureBoxDraw.Anchor = AnchorStyles.None;
            this.pictureBoxDraw.BackColor = Color.Transparent;
            this.pictureBoxDraw.Location = new Point(124, 127);
            this.pictureBoxDraw.Name = "pictureBoxDraw";
            this.pictureBoxDraw.Size = new Size(23, 20);
            this.pictureBoxDraw.TabIndex = 1;
            this.pictureBoxDraw.TabStop = false;
            this.pictureBoxDraw.Visible = false;
            this.pictureBoxDraw.Paint += new PaintEventHandler(this.pictureBoxDraw_Paint);
            this.Controls.Add(this.pictureBoxDraw);
            this.Controls.Add(textBoxScript);
            this.Name = "ScriptEditor";
            ((System.ComponentModel.ISupportInitialize)(pictureBoxDraw)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Message 15 is not passed to the base handler while allowPaint is false, and a zero
        /// result is returned instead; every other message goes through unchanged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if ((m.Msg != 15))
            {
                base.WndProc(ref m);
                return;
            }

            if (!allowPaint)
            {
                m.Result = IntPtr.Zero;
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Clears a 50-pixel band at the top and writes the current word, the popup location and
        /// the caret's client position into it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, 0, 0, this.Width, 50);

            e.Graphics.DrawString(string.Concat(
                currentWord, " ",
                pictureBoxDraw.Location,
                textBoxScript.GetPositionFromCharIndex(textBoxScript.SelectionStart)), tipFont, Brushes.Black, 0.0f, 0.0f);
        }

        /// <summary>
        /// Left empty so the control's background is never filled.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Draws at most 10 entries, starting at the selected one and wrapping with modulo. For
        /// example, with 12 matches and the selection at 5, it draws indices 5 to 11 and then 0 to
        /// 2, so the selected entry is always the top row. The width is the widest of the word and
        /// those entries. Painting also moves and resizes the popup box itself.
        /// </summary>
        private void CustomPaint(Graphics gfx) {
            SizeF size;
            Point position;
            int maxVisibleFunctions = 10;

            if (currentWord.Length > 0 && matchingFunctions.Count > 0)
            {
                size = gfx.MeasureString(currentWord, tipFont);

                for (int i = selectedFunctionMatchIndex; i < matchingFunctions.Count + selectedFunctionMatchIndex; i++)
                {
                    if (i < selectedFunctionMatchIndex + maxVisibleFunctions)
                    {
                        string func = matchingFunctions[i % matchingFunctions.Count];
                        SizeF s = gfx.MeasureString(func, tipFont);
                        size.Width = Math.Max(s.Width, size.Width);
                    }
                }

                // Refreshes the word start and length fields so the popup is placed at the word as
                // it stands now.
                GetCurrentWord(out currentWordStartIndex, out currentWordLength);

                position = textBoxScript.GetPositionFromCharIndex(currentWordStartIndex);
                intellisensePositionOffset.X = textBoxScript.Location.X;
                intellisensePositionOffset.Y = (int)size.Height;
                // The text box X offset is added twice, once through intellisensePositionOffset.X,
                // and the Y offset drops the popup one text line below the word.
                position.X = position.X + (intellisensePositionOffset.X + textBoxScript.Location.X);
                position.Y = position.Y + (intellisensePositionOffset.Y + textBoxScript.Location.Y);
                pictureBoxDraw.Location = position;

                pictureBoxDraw.Width = (int)size.Width;
                // The cast applies to Height + 1 before multiplying. A 13.6 pixel line gives 14
                // per row, or 140 for ten rows.
                pictureBoxDraw.Height = (int)(size.Height + 1) * Math.Min(matchingFunctions.Count, maxVisibleFunctions);
                position = Point.Empty;
                gfx.FillRectangle(Brushes.Gray, position.X, position.Y, size.Width, size.Height * Math.Min(matchingFunctions.Count, maxVisibleFunctions));

                for (int i = selectedFunctionMatchIndex; i < matchingFunctions.Count + selectedFunctionMatchIndex; i++)
                {
                    if (i < selectedFunctionMatchIndex + maxVisibleFunctions)
                    {
                        var index = i - selectedFunctionMatchIndex;
                        var function = matchingFunctions[i % matchingFunctions.Count];

                        // Only the first iteration can match, so the selected entry is drawn in
                        // white on the top row.
                        if (selectedFunctionMatchIndex == i)
                        {
                            gfx.DrawString(function, tipFont, Brushes.White, position.X, position.Y + size.Height * index);
                        }
                        else
                        {
                            gfx.DrawString(function, tipFont, Brushes.Black, position.X, position.Y + size.Height * index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the match list from scratch each time. A function name matches when it starts
        /// with the word under the caret. Without a ScriptManager, or with an empty word, the list
        /// stays empty and the popup is hidden.
        /// </summary>
        private void UpdateIntellisense()
        {
            currentWord = GetCurrentWord();
            matchingFunctions.Clear();

            if (currentWord != "")
            {
                if (scriptManager != null)
                    foreach (var function in scriptManager.FunctionNames)
                    {
                        if (function.StartsWith(currentWord))
                            matchingFunctions.Add(function);
                    }
            }

            if (matchingFunctions.Count > 0)
            {
                // Wrap the selected index into the range of the current matches
                selectedFunctionMatchIndex %= matchingFunctions.Count;
            }

            if (currentWord.Length > 0 && matchingFunctions.Count > 0)
            {
                UpdateIntellisensePosition();
                pictureBoxDraw.Visible = true;
            }
            else
            {
                pictureBoxDraw.Visible = false;
            }
            pictureBoxDraw.Refresh();
        }

        private void UpdateIntellisensePosition()
        {
            Point position = textBoxScript.GetPositionFromCharIndex(currentWordStartIndex);

            position.X = position.X + (intellisensePositionOffset.X + textBoxScript.Location.X);
            position.Y = position.Y + (intellisensePositionOffset.Y + textBoxScript.Location.Y);
            pictureBoxDraw.Location = position;
        }

        /// <summary>
        /// Text is the span to recolour and index is its absolute start. The span is first reset to
        /// black, then each rule is applied in order, so a later rule wins where matches overlap.
        /// </summary>
        private void FindHighlightMatches(string text, int index)
        {
            bool hadFocus = textBoxScript.Focused;
            allowPaint = false;
            // The text box is hidden while the selection jumps around. Hiding can take focus away,
            // which is why focus is given back only if the box had it before.
            textBoxScript.Visible = allowPaint;
            /* Firstly, we store the selection start and length to finally restore it after painting the richtextbox. 
             * This will be the user's cursor position (hence why we need to restore it after painting. */
            int numSelStart = SelectionStart;
            int numSelLength = SelectionLength;

            SelectionStart = index;
            SelectionLength = text.Length;
            SelectionColor = Color.Black;

            if (scriptManager != null)
            {
                foreach (ScriptManager.ScriptHighlight highlight in scriptManager.ScriptHighlights)
                {
                    HighlightText(text, index, highlight.Regex, highlight.Colour);
                }
            }

            SelectionStart = numSelStart;
            SelectionLength = numSelLength;
            allowPaint = true;
            textBoxScript.Visible = allowPaint;
            if (hadFocus)
                textBoxScript.Focus();
        }

        /// <summary>
        /// Match positions are relative to text, so index turns them into absolute positions in the
        /// box.
        /// </summary>
        internal void HighlightText(string text, int index, Regex regex, Color color)
        {
            foreach (Match m in regex.Matches(text))
            {
                SelectionStart = index + m.Index;
                SelectionLength = m.Length;
                SelectionColor = color;
            }
        }

        private string GetCurrentLine()
        {
            int currentLineIndex = textBoxScript.GetLineFromCharIndex(SelectionStart);
            // When the box is empty, Lines has no entries but the line index is 0, so an empty
            // string is returned.
            if ((currentLineIndex < textBoxScript.Lines.Length))
            {
                return textBoxScript.Lines[currentLineIndex];
            }
            else
            {
                return string.Empty;
            }
        }

        private string GetCurrentWord()
        {
            return GetCurrentWord(out currentWordStartIndex, out currentWordLength);
        }

        /// <summary>
        /// Scans left from the character before the caret, then right from the caret, counting
        /// letters and digits only, so an underscore or dot ends a word. For example, on the line
        /// "foo(barX)" with the caret after "ba", the left scan stops at "(" with start 4 and
        /// length 2. The right scan adds "rX", giving "barX". The start is then made absolute by
        /// adding the line offset.
        /// </summary>
        private string GetCurrentWord(out int wordStartIndex, out int wordLength)
        {
            string sLine = GetCurrentLine();
            int offset = textBoxScript.GetFirstCharIndexOfCurrentLine();
            int index;

            wordStartIndex = 0;
            wordLength = 0;

            index = SelectionStart - offset - 1;
            while (index >= 0)
            {
                char ch = sLine[index];

                if (char.IsLetterOrDigit(ch))
                {
                    wordLength = wordLength + 1;
                }
                else
                {
                    // If the left scan runs to the start of the line, no break happens and the
                    // start stays 0.
                    wordStartIndex = (index + 1);
                    break;
                }

                index--;
            }

            index = SelectionStart - offset;
            while (index < sLine.Length)
            {
                char ch = sLine[index];

                if (!char.IsLetterOrDigit(ch))
                {
                    break;
                }

                wordLength = wordLength + 1;
                index++;
            }

            string word = sLine.Substring(wordStartIndex, wordLength);
            wordStartIndex = wordStartIndex + offset;
            return word;
        }

        /// <summary>
        /// Does nothing when no word is under the caret. Otherwise it selects the whole caret line
        /// and replaces it with a rebuilt copy. For example, "x = pri" with the word at 4, length
        /// 3, and newWord "print" becomes "x = print", and the caret is placed after "print".
        /// </summary>
        private void ReplaceCurrentWord(string newWord)
        {
            if (this.currentWord != "")
            {
                // Set to false so the TextChanged raised by the SelectedText assignment does not
                // re-highlight or rebuild the matches partway through.
                updateLineHighlights = false;
                allowPaint = false;
                textBoxScript.Visible = allowPaint;

                int numSelLength = SelectionLength;
                int line = textBoxScript.GetLineFromCharIndex(currentWordStartIndex);
                string sLine = textBoxScript.Lines[line];
                int firstIndex = textBoxScript.GetFirstCharIndexOfCurrentLine();

                SelectionStart = firstIndex;
                SelectionLength = sLine.Length;

                // Remove the typed word
                sLine = sLine.Remove(currentWordStartIndex - firstIndex, currentWordLength);
                // Insert the selected intellisense function
                sLine = sLine.Insert(currentWordStartIndex - firstIndex, newWord);
                textBoxScript.SelectedText = sLine;

                SelectionStart = (currentWordStartIndex + newWord.Length);
                SelectionLength = numSelLength;
                allowPaint = true;
                textBoxScript.Visible = allowPaint;
                textBoxScript.Focus();
                updateLineHighlights = true;

                // Run explicitly because TextChanged was suppressed during the replace.
                UpdateCurrentLineHighlights();
                UpdateIntellisense();
            }
        }

        /// <summary>
        /// Recolours the entire text from index 0, for example after Text is set from outside. The
        /// per-line pass is suppressed meanwhile.
        /// </summary>
        public void FindAllHighlightMatches()
        {
            updateLineHighlights = false;
            FindHighlightMatches(this.Text, 0);
            updateLineHighlights = true;
        }

        private void UpdateCurrentLineHighlights()
        {
            if (updateLineHighlights)
            {
                int offset = textBoxScript.GetFirstCharIndexOfCurrentLine();
                FindHighlightMatches(GetCurrentLine(), offset);
            }
        }

        private void textBoxScript_TextChanged(object sender, EventArgs e)
        {
            if (updateLineHighlights)
            {
                UpdateCurrentLineHighlights();
                UpdateIntellisense();
            }
        }

        /// <summary>
        /// Letter and digit keys return at once, leaving typing to TextChanged. Up and Down cycle
        /// the selection with wrap-around; with three matches, Up from 0 goes to 2. Return accepts
        /// the selected match while any are shown.
        /// </summary>
        private void textBoxScript_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyValue >= 48) && (e.KeyValue <= 57))
            {
                return;
            }

            if ((e.KeyValue >= 65) && (e.KeyValue <= 90))
            {
                return;
            }

            if (e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                if (matchingFunctions.Count > 0)
                {
                    selectedFunctionMatchIndex = ((selectedFunctionMatchIndex - 1) >= 0 ? (selectedFunctionMatchIndex - 1) : (matchingFunctions.Count - 1));
                    pictureBoxDraw.Refresh();
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                if (matchingFunctions.Count > 0)
                {
                    selectedFunctionMatchIndex = (selectedFunctionMatchIndex + 1) % matchingFunctions.Count;
                    pictureBoxDraw.Refresh();
                    e.Handled = true;
                }
            }
            else if ((e.KeyCode == System.Windows.Forms.Keys.Left) || (e.KeyCode == System.Windows.Forms.Keys.Right))
            {
                // Moving the caret sideways can change the word under it, so the matches are
                // rebuilt once the caret has moved.
                this.BeginInvoke(new MethodInvoker(UpdateIntellisense));
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Return && matchingFunctions.Count > 0)
            {
                ReplaceCurrentWord(matchingFunctions[selectedFunctionMatchIndex]);
                e.Handled = true;
            }
        }

        private void textBoxScript_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void textBoxScript_KeyPress(object sender, KeyPressEventArgs e) 
        {
        }

        private void textBoxScript_MouseDown(object sender, MouseEventArgs e)
        {
            if (updateLineHighlights)
            {
                UpdateIntellisense();
            }
        }

        /// <summary>
        /// Scrolling moves the word on screen, so the popup is moved to follow it without
        /// rebuilding the matches.
        /// </summary>
        private void textBoxScript_VScroll(object sender, EventArgs e)
        {
            if (updateLineHighlights)
            {
                UpdateIntellisensePosition();
            }
        }

        private void textBoxScript_HScroll(object sender, EventArgs e)
        {
            if (updateLineHighlights)
            {
                UpdateIntellisensePosition();
            }
        }

        private void pictureBoxDraw_Paint(object sender, PaintEventArgs e)
        {
            if (allowPaint)
            {
                CustomPaint(e.Graphics);
            }
        }

        /// <summary>
        /// Text, selection and colour all forward to the inner rich text box, so the highlight code
        /// works through these properties.
        /// </summary>
        public override string Text
        {
            get { return textBoxScript.Text; }
            set { textBoxScript.Text = value; }
        }

        public int SelectionStart
        {
            get { return textBoxScript.SelectionStart; }
            set { textBoxScript.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return textBoxScript.SelectionLength; }
            set { textBoxScript.SelectionLength = value; }
        }

        public Color SelectionColor
        {
            get { return textBoxScript.SelectionColor; }
            set { textBoxScript.SelectionColor = value; }
        }

        public bool WordWrap
        {
            get { return textBoxScript.WordWrap; }
            set { textBoxScript.WordWrap = value; }
        }

        /// <summary>
        /// When this is null, no highlighting beyond the reset to black happens and no completions
        /// are offered.
        /// </summary>
        public ScriptManager ScriptManager
        {
            get { return scriptManager; }
            set { scriptManager = value; }
        }
    }
}
