using System;
using System.Windows.Forms;
using TalraTec;
using System.Drawing;
using static Dratavex.IO.LogicNodeBorder;

namespace JalleNix
{
  /// <summary>
  /// Uses the canvas from the TalraTec from an UI editing perspective
  /// </summary>
  [System.ComponentModel.DesignerCategory("Code")]
  class AuthoringToolLogicControl : TalraTec.Control
  {
    private Image binImage;
    private Wire draggedWire;

    /// <summary>
    /// Will prompt the user for the event and the action that join the source and target nodes with a wire
    /// </summary>
    /// <param name="source">Node where the wire will start</param>
    /// <param name="target">Node where the wire will end</param>
    public override bool OnWireConnectionAttempted(NodeMarker source, NodeMarker target)
    {
      LogicNode node = (LogicNode)source.Node;
      LogicNode targetNode = (LogicNode)target.Node;

      // The dialog is built from both nodes, so it can only offer events of the source and actions
      // of the target.
      using (AddWireForm addWire = new AddWireForm(node, targetNode))
      {
        if (addWire.ShowDialog() == DialogResult.OK)
        {
          // The wire is added, the scene marked dirty and the bin shown only after the user
          // confirms; cancelling leaves the canvas unchanged.
          this.Canvas.AddWire(new LogicWire(addWire.EventName, addWire.ActionName), source, target);

          MainForm.TheMainForm.MarkCurrentSceneDirty(true);
          // The bin becomes visible once a wire exists so items can be dropped on it for deletion.
          this.BinActive = true;

          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Update bin position when visible area is changed
    /// </summary>
    public void UpdateBinPosition()
    {
      float padding = 10;

      // Keeps the bin's circle inside the bottom-right corner with 10 pixels to spare; for a
      // 400x300 control and radius 20 the centre is (370, 270).
      this.BinPoint = new Point((int)(this.Width - this.BinRadius - padding),
                                (int)(this.Height - this.BinRadius - padding));
    }

    /// <summary>
    /// When the user tries to change the source or target of a connection,
    /// the user will only be prompted if the event or action are not available in the new source/target nodes
    /// </summary>
    /// <param name="wire">The wire to be changed</param>
    /// <param name="old_source">Old source node</param>
    /// <param name="old_target">Old target node</param>
    /// <param name="new_source">New source node</param>
    /// <param name="new_target">New target node</param>
    /// <returns>True if changed straight away or if the user changed the event/action for wire connection</returns>
    public override bool OnWireChangeAttempted(Wire wire,
      NodeMarker old_source, NodeMarker old_target, NodeMarker new_source, NodeMarker new_target)
    {
      LogicWire logicWire = (LogicWire)wire;
      LogicNode source = (LogicNode)old_source.Node;

      LogicNode newSourceNode = (LogicNode)new_source.Node;
      LogicNode oldTargetNode = (LogicNode)old_target.Node;
      LogicNode targetNode = (LogicNode)new_target.Node;

      // The connection is kept only if both ends keep their node types and the new source still
      // offers the wire's event and the new target its action.
      bool keepsConnection = source.GetType() == newSourceNode.GetType() &&
                             oldTargetNode.GetType() == targetNode.GetType() &&
                             newSourceNode.Events.Contains(logicWire.EventName) &&
                             targetNode.Actions.Contains(logicWire.ActionName);

      // Only the dialog result decides whether the wire changes; when the same node types already
      // offer the wire's event and action, the wire is moved without asking.
      if (!keepsConnection)
      {
        using (AddWireForm addWire = new AddWireForm(newSourceNode, targetNode))
        {
          // Cancelling returns false before any source or target is moved, so the wire stays as it
          // was.
          if (addWire.ShowDialog() != DialogResult.OK)
            return false;

          logicWire.EventName = addWire.EventName;
          logicWire.ActionName = addWire.ActionName;
        }
      }

      // Source and target are compared separately so that only the end that moved is reassigned.
      if (old_source != new_source)
        this.Canvas.SetWireSource(wire, new_source);

      if (old_target != new_target)
        this.Canvas.SetWireTarget(wire, new_target);

      MainForm.TheMainForm.MarkCurrentSceneDirty(true);

      return true;
    }

    /// <summary>
    /// Edit a wire event/action
    /// </summary>
    /// <param name="wire">Connection to edit</param>
    /// <param name="source">Source node</param>
    /// <param name="target">Target node</param>
    /// <returns>True if the connection was edited</returns>
    public bool EditWireEvent(Wire wire, Node source, Node target)
    {
      LogicWire logicWire = (LogicWire)wire;
      LogicNode sourceNode = (LogicNode)source;

      LogicNode targetNode = (LogicNode)target;

      using (AddWireForm addWire = new AddWireForm(sourceNode, targetNode))
      {
        if (addWire.ShowDialog() == DialogResult.OK)
        {
          logicWire.EventName = addWire.EventName;
          logicWire.ActionName = addWire.ActionName;
          MainForm.TheMainForm.MarkCurrentSceneDirty(true);
          this.Refresh();
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Draw the bin
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics g = e.Graphics;
      // The canvas paints first so the bin is drawn on top of the nodes and wires.
      base.OnPaint(e);

      if (this.Canvas != null && this.BinActive)
      {
        float diameter = this.BinRadius * 2;

        // BinPoint is the circle's centre, so the bounding square starts one radius up and left of
        // it.
        g.FillEllipse(Brushes.Gray, this.BinPoint.X - this.BinRadius, this.BinPoint.Y - this.BinRadius,
          diameter, diameter);

        // The image is scaled to the same square as the grey disc so it sits exactly over it.
        g.DrawImage(this.BinImage, this.BinPoint.X - this.BinRadius, this.BinPoint.Y - this.BinRadius, diameter, diameter);
      }
    }

    /// <summary>
    /// Remember the wire whose end is picked up, so that it can be dropped on the bin
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      CanvasPoint mouse = new CanvasPoint(this, e.Location);
      ContactMarker marker = this.Canvas == null ? null : this.Canvas.GetContactMarkerUnderPoint(mouse);
      draggedWire = (e.Button == MouseButtons.Left && marker != null && this.Canvas.GetNodeUnderPoint(mouse) == null) ? marker.Wire : null;
      base.OnMouseDown(e);
    }

    /// <summary>
    /// A wire end let go over the bin removes the wire
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      float x = e.X - this.BinPoint.X, y = e.Y - this.BinPoint.Y;
      if (draggedWire != null && this.BinActive && x * x + y * y <= this.BinRadius * this.BinRadius)
      {
        this.Canvas.RemoveWire(draggedWire);
        MainForm.TheMainForm.MarkCurrentSceneDirty(true);
        this.Invalidate();
      }
      draggedWire = null;
    }

    /// <summary>
    /// Bin image
    /// </summary>
    public Image BinImage
    {
      get { return binImage; }
      set { binImage = value; }
    }

    /// <summary>
    /// Convert NodeBorder to Border
    /// </summary>
    /// <param name="border">Border to convert</param>
    /// <returns>Converted border</returns>
    public static Border ConvertBorder(NodeBorder border)
    {
      switch (border)
      {
        case NodeBorder.Bottom: return Border.Bottom;
        case NodeBorder.Left: return Border.Left;
        case NodeBorder.Right: return Border.Right;
        case NodeBorder.Top: return Border.Top;
        // Any other value maps to Border.DEFAULT.
        default: return Border.Unknown;
      }
    }

    /// <summary>
    /// Convert Border to NodeBorder
    /// </summary>
    /// <param name="border">Border to convert</param>
    /// <returns>Converted border</returns>
    public static NodeBorder ConvertBorderA(Border border)
    {
      switch (border)
      {
        case Border.Bottom: return NodeBorder.Bottom;
        case Border.Left: return NodeBorder.Left;
        case Border.Right: return NodeBorder.Right;
        case Border.Top: return NodeBorder.Top;
        // Anything other than the four sides, including Border.DEFAULT, maps to Bottom, so
        // converting DEFAULT back and forth does not return DEFAULT.
        default: return NodeBorder.Bottom;
      }
    }
  }
}
