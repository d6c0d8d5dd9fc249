/*
 * A Windows Forms control that lays a list of frame items out as a grid of thumbnails, pans the
 * view while a mouse button is dragged, and selects a frame on a click. Dragging accumulates
 * drawTranslation, which DrawControl applies before each item draws itself at the cell from
 * GetFramePosition. Click hit-testing subtracts the same translation and uses the same cell
 * positions, so the two stay in step. Setting SelectedIndex raises FrameChangedEvent, and the
 * reordering methods move the selection along with the frame they move. MaxColumns or MaxRows
 * starts at zero and must be set before any frame is positioned, or the modulo in GetFramePosition
 * divides by zero.
 */
namespace BillboardCreator {

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;

public class FramesViewControl : Control {
	#region fields

	private IContainer components;
	private Pen foreColourPen;
	private Brush backColourBrush;
	/// <summary>
	/// Pixel offset from control coordinates to content coordinates, changed by dragging and by
	/// FocusOnFrame.
	/// </summary>
	private Point drawTranslation;

	private MouseButtons mouseButtonDown;
	private Point mouseDownPosition;
	private Point lastMousePosition;
	private Point mousePositionChange;

	/// <summary>
	/// Holds -1 when no frame is selected.
	/// </summary>
	private int selectedIndex;

	private float drawX;
	private float velocity;

	#endregion

	#region constructors

	public FramesViewControl() {
		this.InitializeComponent();

		this.Items = new List<IFrameItem>();
		this.foreColourPen = new Pen(this.ForeColor);
		this.backColourBrush = new SolidBrush(this.BackColor);
		this.selectedIndex = -1;
	}

	#endregion

	#region destructors

	protected override void Dispose(bool disposing) {
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		
		base.Dispose(disposing);
	}

	#endregion

	#region methods

	private void InitializeComponent() {
		this.components = new Container();
	}

	protected override void OnForeColorChanged(EventArgs e) {
		base.OnForeColorChanged(e);

		this.foreColourPen = new Pen(this.ForeColor);
	}
	protected override void OnBackColorChanged(EventArgs e) {
		base.OnBackColorChanged(e);

		this.backColourBrush = new SolidBrush(this.BackColor);
	}
	protected override void OnMouseDown(MouseEventArgs e) {
		base.OnMouseDown(e);

		this.mouseButtonDown = e.Button;
		this.mouseDownPosition.X = e.X;
		this.mouseDownPosition.Y = e.Y;

		this.lastMousePosition.X = e.X;
		this.lastMousePosition.Y = e.Y;
		this.Refresh();
	}
	protected override void OnMouseMove(MouseEventArgs e) {
		base.OnMouseMove(e);

		// Moves made with no button held do not pan the view.
		if (e.Button == MouseButtons.None) {
			return;
		}

		if (this.AllowHorizontalMovement) {
			// Dragging right from X 100 to 105 gives 100 - 105 = -5, so the translation grows by 5
			// and the content follows the cursor.
			this.drawTranslation.X -= (this.lastMousePosition.X - e.X);
		}
		if (this.AllowVerticalMovement) {
			this.drawTranslation.Y -= (this.lastMousePosition.Y - e.Y);
		}

		this.mouseButtonDown = e.Button;

		this.mousePositionChange.X = (e.X - this.lastMousePosition.X);
		this.mousePositionChange.Y = (e.Y - this.lastMousePosition.Y);
		
		this.lastMousePosition.X = e.X;
		this.lastMousePosition.Y = e.Y;
		this.Refresh();
	}
	protected override void OnMouseUp(MouseEventArgs e) {
		base.OnMouseUp(e);
		this.mouseButtonDown = MouseButtons.None;
	}
	protected override void OnMouseLeave(EventArgs e) {
		base.OnMouseLeave(e);
		this.mouseButtonDown = MouseButtons.None;
	}
	protected override void OnMouseClick(MouseEventArgs e) {
		base.OnMouseClick(e);

		// A click selects only if the pointer has not moved since the button went down, so
		// releasing at the end of a drag keeps the current selection.
		if (e.X != this.mouseDownPosition.X || e.Y != this.mouseDownPosition.Y) {
			return;
		}

		// Converts the click point into content coordinates, the space GetFramePosition works in.
		int fx = e.X - this.drawTranslation.X;
		int fy = e.Y - this.drawTranslation.Y;
		int selection = -1;

		for (int index = 0; index < this.Items.Count; index++) {
			int x, y;
			this.GetFramePosition(index, out x, out y);

			// The bounds are inclusive, and the break gives a shared edge to the lower index; a
			// click in a gap or in empty space leaves selection at -1, which clears it.
			if (fx >= x && fy >= y &&
				fx <= (x + this.BaseFrameWidth) && 
				fy <= (y + this.BaseFrameHeight)) {
				selection = index;
				break;
			}
		}

		this.SelectedIndex = selection;
		this.Refresh();
	}

	protected override void OnPaint(PaintEventArgs pe) {
		base.OnPaint(pe);
		
		Graphics g = pe.Graphics;
		this.DrawControl(g);
	}

	private void DrawControl(Graphics gfx) {
		gfx.FillRectangle(this.backColourBrush, 0, 0, this.Width - 1, this.Height - 1);

		// Only thumbnails are drawn translated; the reset below puts the border back in fixed
		// control coordinates.
		gfx.TranslateTransform(this.drawTranslation.X, this.drawTranslation.Y);

		for (int index = 0; index < this.Items.Count; index++) {
			this.DrawFrameThumbnail(gfx, index);
		}

		gfx.ResetTransform();

		gfx.DrawRectangle(this.foreColourPen, 0, 0, this.Width - 1, this.Height - 1);
	}
	private void DrawFrameThumbnail(Graphics gfx, int index) {
		IFrameItem frame = this.Items[index];

		int x, y;
		this.GetFramePosition(index, out x, out y);

		frame.Draw(gfx, x, y, this.BaseFrameWidth, this.BaseFrameHeight, (index == this.SelectedIndex));
	}

	protected virtual void OnFrameChangedEvent(FrameEventArgs e) {
		if (this.FrameChangedEvent != null) {
			this.FrameChangedEvent(this, e);
		}
	}

	public void Update(float timeStep) {
		this.drawX += this.velocity;

		this.Refresh();
	}

	public void SwapFrames(int frameIndex1, int frameIndex2) {
		if (frameIndex1 < 0 || frameIndex1 >= this.Items.Count) {
			throw new ArgumentException("frameIndex1 must be a valid frame index");
		}
		if (frameIndex2 < 0 || frameIndex2 >= this.Items.Count) {
			throw new ArgumentException("frameIndex2 must be a valid frame index");
		}

		IFrameItem copyFrame = this.Items[frameIndex1];
		this.Items[frameIndex1] = this.Items[frameIndex2];
		this.Items[frameIndex2] = copyFrame;

		if (this.SelectedIndex == frameIndex1) {
			this.SelectedIndex = frameIndex2;
		}
		else if (this.SelectedIndex == frameIndex2) {
			this.SelectedIndex = frameIndex1;
		}
	}
	public void MoveToFront(int index) {
		if (index < 0 || index >= this.Items.Count) {
			throw new ArgumentException("index must be a valid frame index");
		}

		// Inserting at 0 shifts the original one place on, so it is removed at index + 1: with
		// [A,B,C] and index 2, the list goes [C,A,B,C] and then [C,A,B].
		this.Items.Insert(0, this.Items[index]);
		this.Items.RemoveAt(index + 1);
		
		// The moved frame becomes the selection, whatever was selected before.
		this.SelectedIndex = 0;
	}
	public void MoveToBack(int index) {
		if (index < 0 || index >= this.Items.Count) {
			throw new ArgumentException("index must be a valid frame index");
		}

		// Appending leaves the original at index: with [A,B,C] and index 0, the list goes
		// [A,B,C,A] and then [B,C,A].
		this.Items.Add(this.Items[index]);
		this.Items.RemoveAt(index);
		
		this.SelectedIndex = this.Items.Count - 1;
	}
	public void FocusOnFrame(int index) {
		if (index < 0 || index >= this.Items.Count) {
			throw new ArgumentException("index must be a valid frame index");
		}

		int x, y;
		this.GetFramePosition(index, out x, out y);

		// Centres the frame: width 400, frame x 10 and frame width 100 give 200 - 60 = 140. This
		// method does not repaint.
		this.drawTranslation.X = (this.Width / 2) - (x + this.BaseFrameWidth / 2);
		this.drawTranslation.Y = (this.Height / 2) - (y + this.BaseFrameHeight / 2);
	}

	private void GetFramePosition(int index, out int x, out int y) {
		x = 0;
		y = 0;
		
		if (this.FrameFlow == FlowMode.Horizontal) {
			// Horizontal flow fills rows first: with MaxColumns 3, index 4 lands in column 1, row
			// 1. With width 100, height 80 and gap 10, that is x = 120 and y = 100.
			int gridX  = index % this.MaxColumns;
			int gridY = index / this.MaxColumns;

			x = gridX * (this.BaseFrameWidth + this.ItemGap);
			y = gridY * (this.BaseFrameHeight + this.ItemGap);
		}
		else {
			// Vertical flow fills each column top to bottom, up to MaxRows frames.
			int gridX = index / this.MaxRows;
			int gridY = index % this.MaxRows;

			x = gridX * (this.BaseFrameWidth + this.ItemGap);
			y = gridY * (this.BaseFrameHeight + this.ItemGap);
		}

		// Adds a leading gap so the first frame does not touch the control's edge.
		x += this.ItemGap;
		y += this.ItemGap;
	}

	#endregion

	#region properties

	public int SelectedIndex {
		get { return this.selectedIndex; }
		set 
		{ 
			this.selectedIndex = value;
			// An index past the end becomes -1, but a negative value is stored as given. The event
			// fires even when the index does not change.
			if (this.selectedIndex >= this.Items.Count) {
				this.selectedIndex = -1;
			}
			
			this.OnFrameChangedEvent(new FrameEventArgs());
		}
	}
	public IFrameItem SelectedItem {
		get { 
			// Any negative index counts as no selection.
			if (this.selectedIndex < 0) { return null; }
			
			return this.Items[this.selectedIndex]; 
		}
	}
	public List<IFrameItem> Items {
		get;
		private set;
	}
	public int MaxColumns {
		get;
		set;
	}
	public int MaxRows {
		get;
		set;
	}
	public int ItemGap {
		get;
		set;
	}
	public int BaseFrameWidth {
		get;
		set;
	}
	public int BaseFrameHeight {
		get;
		set;
	}
	public FlowMode FrameFlow {
		get;
		set;
	}
	public bool AllowHorizontalMovement {
		get;
		set;
	}
	public bool AllowVerticalMovement {
		get;
		set;
	}

	#endregion

	#region events

	public event FrameChangedHandler FrameChangedEvent;

	#endregion
	
	public enum FlowMode {
		Horizontal, Vertical
	}

	/// <summary>
	/// Each item draws itself inside the cell it is given, and the selected flag lets it mark
	/// itself as selected.
	/// </summary>
	public interface IFrameItem {
		void Draw(Graphics gfx, int x, int y, int width, int height,
			bool selected);
	}
}

} // namespace BillboardCreator
