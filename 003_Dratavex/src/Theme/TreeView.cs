/*
 * A TreeView that paints its own nodes, which takes effect only in an owner-draw DrawMode. A
 * selected node gets a highlight fill, or a caption-coloured fill when the control lacks focus,
 * plus a focus rectangle. Other nodes get the window colour. The text is drawn last, over the
 * fill.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dratavex.Theme
{
    /// <summary>
    /// Represents a themed <see cref="System.Windows.Forms.TreeView"/>.
    /// </summary>
    public class TreeView : System.Windows.Forms.TreeView {
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            // Falls back to the control's font when the node sets none. Likewise, Color.Empty
            // means the node has no colour of its own, so the tree's colour is used.
            Font nodeFont = e.Node.NodeFont ?? e.Node.TreeView.Font;
            Color foreColor = e.Node.ForeColor;
            Brush brush;

            if (foreColor == Color.Empty)
                foreColor = e.Node.TreeView.ForeColor;

            if (e.Node == e.Node.TreeView.SelectedNode)
            {
                // Selected text switches to the highlight text colour so it stays readable on the
                // highlight fill.
                foreColor = SystemColors.HighlightText;
                brush = Focused ? SystemBrushes.Highlight : SystemBrushes.InactiveCaption;
                e.Graphics.FillRectangle(brush, e.Bounds);
                ControlPaint.DrawFocusRectangle(e.Graphics, e.Bounds, foreColor, SystemColors.Highlight);
            }
            else
                e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);

            TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, e.Bounds, foreColor, TextFormatFlags.Default);
        }
    }
}
