/*
 * Lays out, hit-tests and paints one message as a single row of boxes (expand gizmo, level badge,
 * heading and an optional zoom box), with a wrapped detail panel below it when expanded. All
 * geometry, fonts and brushes are static and shared by every item, and every rectangle is placed
 * relative to (0,0), so drawing and click points are relative to the item's own top-left corner.
 * Clicked toggles the expand state and raises OnDrawStateChanged. CalculateDimensions must then
 * run before Paint, because it measures the detail text whose height Paint uses to size the panel.
 */
using System;
using System.Drawing;

namespace Dratavex.Error
{
    // Term heading refers to the heading of the message.
    // Term detail refers to the detailed information section of the message.
    // Term compressed form refers to the single row rectangle of the message.

    internal class MessageViewItem
    {
        /// <summary>
        /// A null callback means the item has no zoom box: Paint skips drawing it and Clicked
        /// ignores clicks in its area.
        /// </summary>
        internal MessageViewItem(string heading, string detail, Level errorLevel, IReportItemCallback callback)
        {
            this.heading = heading;
            this.detail = detail;
            this.errorLevel = errorLevel;
            this.callback = callback;
        }

        internal delegate void MessageEvent(MessageViewItem error);
        internal event MessageEvent OnDrawStateChanged;

        /// <summary>
        /// Both tests run on every click; the expand and zoom rectangles do not overlap, so one
        /// click triggers at most one action.
        /// </summary>
        internal void Clicked(PointF point)
        {
            if (expandRect.Contains(point))
                ToggleDrawState();

            if (callback != null)
            {
                if (zoomRect.Contains(point))
                    callback.ReportItemCallback();
            }
        }

        /// <summary>
        /// The event fires after the state has changed, so handlers read the new State; they are
        /// expected to re-run CalculateDimensions, since the height differs between the two states.
        /// </summary>
        void ToggleDrawState()
        {
            switch (drawState)
            {
                case DrawState.Collapsed:
                    drawState = DrawState.Expanded;
                    break;
                case DrawState.Expanded:
                    drawState = DrawState.Collapsed;
                    break;
            }

            if (OnDrawStateChanged != null)
                OnDrawStateChanged(this);
        }

        /// <summary>
        /// Width is always zoomRect.Right (489), even when there is no zoom box. All row boxes are
        /// 19 high, so a collapsed item is 19 high; expanded with detail text 26 high gives 19 + 3
        /// + 3 + 26 + 3 = 54.
        /// </summary>
        internal SizeF CalculateDimensions(Graphics graphics)
        {
            overallHeight = 0;

            overallWidth = zoomRect.Right;

            overallHeight = Math.Max(overallHeight, expandRect.Height);

            overallHeight = Math.Max(overallHeight, errorLevelRect.Height);

            overallHeight = Math.Max(overallHeight, headingRect.Height);

            overallHeight = Math.Max(overallHeight, zoomRect.Height);

            if (drawState == DrawState.Expanded)
            {
                // detailSize is only refreshed here and only while expanded; Paint relies on this
                // cached value, so painting an expanded item before this call uses a stale or zero
                // height.
                detailSize = graphics.MeasureString(detail, detailFont, maxDetailTextWidth, detailFormat);

                overallHeight += headingToDetailPad + detailInsetPad + detailSize.Height + detailInsetPad;
            }

            return new SizeF(overallWidth, overallHeight);
        }

        internal void Paint(Graphics graphics)
        {
            if (drawState == DrawState.Expanded)
            {
                // With detailTopLeft at (22,22) and maxDetailTextWidth 461, the panel spans x 22
                // to 489, ending flush with the zoom box; for text 26 high it spans y 22 to 54,
                // matching the height from CalculateDimensions.
                RectangleF detailOuterRect = new RectangleF(detailTopLeft.X, detailTopLeft.Y, maxDetailTextWidth + detailInsetPad * 2, detailSize.Height + detailInsetPad * 2);

                graphics.FillRectangle(detailRectFillBrush, detailOuterRect);

                graphics.DrawRectangle(detailRectOutlinePen, detailOuterRect.X, detailOuterRect.Y, detailOuterRect.Width, detailOuterRect.Height);

                graphics.DrawString(detail, detailFont, detailTextBrush, new RectangleF(detailOuterRect.X + detailInsetPad, detailOuterRect.Y + detailInsetPad, detailOuterRect.Width - detailInsetPad * 2, detailOuterRect.Height - detailInsetPad * 2));
            }

            // A level outside these three cases draws no badge at all.
            switch (errorLevel)
            {
                case Level.Error:
                    graphics.FillRectangle(errorLevelRectFillBrushError, errorLevelRect);
                    graphics.DrawRectangle(errorLevelRectOutlinePen, errorLevelRect.X, errorLevelRect.Y, errorLevelRect.Width, errorLevelRect.Height);
                    DrawCentredText(graphics, "Error", errorLevelFont, errorLevelTextBrush, errorLevelRect);
                    break;
                case Level.Warning:
                    graphics.FillRectangle(errorLevelRectFillBrushWarning, errorLevelRect);
                    graphics.DrawRectangle(errorLevelRectOutlinePen, errorLevelRect.X, errorLevelRect.Y, errorLevelRect.Width, errorLevelRect.Height);
                    DrawCentredText(graphics, "Warning", errorLevelFont, errorLevelTextBrush, errorLevelRect);
                    break;
                case Level.Info:
                    graphics.FillRectangle(errorLevelRectFillBrushInfo, errorLevelRect);
                    graphics.DrawRectangle(errorLevelRectOutlinePen, errorLevelRect.X, errorLevelRect.Y, errorLevelRect.Width, errorLevelRect.Height);
                    DrawCentredText(graphics, "Info", errorLevelFont, errorLevelTextBrush, errorLevelRect);
                    break;
            }

            graphics.FillRectangle(headingRectFillBrush, headingRect);

            graphics.DrawRectangle(headingRectOutlinePen, headingRect.X, headingRect.Y, headingRect.Width, headingRect.Height);

            DrawHeadingText(graphics, heading, headingFont, headingTextBrush, headingRect);

            if (callback != null)
            {
                graphics.FillRectangle(zoomRectFillBrush, zoomRect);

                graphics.DrawRectangle(zoomRectOutlinePen, zoomRect.X, zoomRect.Y, zoomRect.Width, zoomRect.Height);

                // The image is drawn at its natural size, offset 1 pixel inside the box outline.
                graphics.DrawImage(zoomImage, zoomRect.X + 1, zoomRect.Y + 1);
            }

            graphics.FillRectangle(expandRectFillBrush, expandRect);

            graphics.DrawRectangle(expandRectOutlinePen, expandRect.X, expandRect.Y, expandRect.Width, expandRect.Height);

            switch (drawState)
            {
                case DrawState.Collapsed:
                    DrawCentredText(graphics, "+", expandGizmoFont, expandGizmoTextBrush, expandRect);
                    break;
                case DrawState.Expanded:
                    DrawCentredText(graphics, "-", expandGizmoFont, expandGizmoTextBrush, expandRect);
                    break;
            }
        }

        /// <summary>
        /// Pads are clamped at zero so oversized text starts at the rectangle's corner instead of
        /// left of or above it; for example, text 40 wide in the 65-wide badge starts (65 - 40) / 2
        /// = 12.5 pixels in.
        /// </summary>
        static void DrawCentredText(Graphics graphics, string text, Font font, Brush brush, RectangleF outerRect)
        {
            SizeF textSize = graphics.MeasureString(text, font);

            float hRightPad = outerRect.Width - textSize.Width;

            hRightPad = Math.Max(hRightPad, 0);

            float vBottomPad = outerRect.Height - textSize.Height;

            vBottomPad = Math.Max(vBottomPad, 0);

            PointF textPoint = new PointF(outerRect.X + hRightPad / 2, outerRect.Y + vBottomPad / 2);

            graphics.DrawString(text, font, brush, textPoint);
        }

        /// <summary>
        /// Unlike DrawCentredText, the full vertical pad is applied, so the text sits at the bottom
        /// of the box; horizontally it is inset headingInsetPad on each side, giving 377 - 6 = 371
        /// pixels of width.
        /// </summary>
        static void DrawHeadingText(Graphics graphics, string text, Font font, Brush brush, RectangleF outerRect)
        {
            SizeF textSize = graphics.MeasureString(text, font);

            float vBottomPad = outerRect.Height - textSize.Height;

            vBottomPad = Math.Max(vBottomPad, 0);

            // The rectangle is exactly one measured line high; with the LineLimit format, a
            // heading that wraps in the narrower width shows only its first full line rather than
            // a clipped second one.
            RectangleF rect = new RectangleF(outerRect.X + headingInsetPad, outerRect.Y + vBottomPad, outerRect.Width - headingInsetPad * 2, textSize.Height);

            graphics.DrawString(text, font, brush, rect, headingStringFormat);
        }

        string heading;
        string detail;
        Level errorLevel;

        IReportItemCallback callback;

        internal string Heading { get { return heading; } }
        internal string Detail { get { return detail; } }
        internal Level ErrorLevel { get { return errorLevel; } }

        internal enum Level
        {
            Error,
            Warning,
            Info,
        }

        internal enum DrawState
        {
            Collapsed,
            Expanded,
        }

        DrawState drawState = DrawState.Collapsed;
        internal DrawState State { get { return drawState; } }

        float overallHeight;
        float overallWidth;

        /// <summary>
        /// Returns the result of the last CalculateDimensions call, or zero by zero before the
        /// first one.
        /// </summary>
        internal SizeF Size { get { return new SizeF(overallWidth, overallHeight); } }

        SizeF detailSize;

        object tag;

        /// <summary>
        /// Holds caller data; nothing in this class reads or writes it.
        /// </summary>
        internal object Tag { get { return tag; } set { tag = value; } }

        #region Imagery initialization

        /// <summary>
        /// Row layout along x: expand box 0 to 19, level badge 22 to 87, heading 90 to 467, zoom
        /// box 470 to 489, each 19 high with 3-pixel gaps between them.
        /// </summary>
        static RectangleF expandRect = new RectangleF(0, 0, 19, 19);

        // The "+" gizmo box used to expand an item to reveal further information or compress it to a single row
        static Font expandGizmoFont = new Font("Tahoma", 11.0f, FontStyle.Bold, GraphicsUnit.Pixel);
        static Pen expandRectOutlinePen = Pens.Black;
        static Brush expandRectFillBrush = Brushes.Gray;
        static Brush expandGizmoTextBrush = Brushes.Black;

        // The error level indicator and text "Error"/"Warning"/"Info" section
        static RectangleF errorLevelRect = new RectangleF(19 + 3, 0, 65, 19);

        static Font errorLevelFont = new Font("Tahoma", 12.0f, FontStyle.Bold, GraphicsUnit.Pixel);
        static Pen errorLevelRectOutlinePen = Pens.Black;
        static Brush errorLevelRectFillBrushError = Brushes.Red;
        static Brush errorLevelRectFillBrushWarning = Brushes.Yellow;
        static Brush errorLevelRectFillBrushInfo = Brushes.Green;
        static Brush errorLevelTextBrush = Brushes.Black;

        // The heading text section
        static RectangleF headingRect = new RectangleF(19 + 3 + 65 + 3, 0, 377, 19);

        static Font headingFont = new Font("Tahoma", 12.0f, FontStyle.Bold, GraphicsUnit.Pixel);
        /// <summary>
        /// LineLimit lays out only whole lines, so partial lines that would overflow the heading
        /// rectangle are not drawn.
        /// </summary>
        static StringFormat headingStringFormat = new StringFormat(StringFormatFlags.LineLimit);
        static int headingInsetPad = 3;

        static Pen headingRectOutlinePen = Pens.Black;
        static Brush headingRectFillBrush = Brushes.Gray;
        static Brush headingTextBrush = Brushes.Black;

        // The view detailed information zoom box and gizmo
        static RectangleF zoomRect = new RectangleF(470, 0, 19, 19);
        /// <summary>
        /// Loaded once, when the class's static fields initialize, from a resource embedded in the
        /// executing assembly, and shared by all items.
        /// </summary>
        static Image zoomImage = Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Dratavex.Error.Zoom.png"));

        static Pen zoomRectOutlinePen = Pens.Black;
        static Brush zoomRectFillBrush = Brushes.Gray;

        // The detailed information heading detail dividing pad
        static int headingToDetailPad = 3;

        // The detailed information message text
        static Font detailFont = new Font("Tahoma", 11.0f, FontStyle.Regular, GraphicsUnit.Pixel);
        /// <summary>
        /// Works out to (22,22): aligned with the level badge's left edge and one 3-pixel pad below
        /// the row.
        /// </summary>
        static PointF detailTopLeft = new PointF(expandRect.X + expandRect.Width + 3, zoomRect.Y + zoomRect.Height + 3);
        static int detailInsetPad = 3;
        /// <summary>
        /// Evaluates to 461, so text width plus both insets is 467, taking the panel from x 22 to x
        /// 489.
        /// </summary>
        static int maxDetailTextWidth = 470 + 19 - 22 - 3 - 3; // zoom rect right - detail left - inset pad left - inset pad right
        /// <summary>
        /// A default format wraps at maxDetailTextWidth in both MeasureString and DrawString, so
        /// the measured height matches the drawn text.
        /// </summary>
        static StringFormat detailFormat = new StringFormat();

        static Pen detailRectOutlinePen = Pens.Black;
        static Brush detailRectFillBrush = Brushes.LightGray;
        static Brush detailTextBrush = Brushes.Black;

        #endregion
    }
}
