using System.Collections.Generic;
using System.Drawing;

namespace TalraTec
{
   /// <summary>
   /// A comment is used to attach text notes to a canvas. Comments do not connect to anything in the canvas infrastructure,
   /// but are treated like other elements such as nodes and wires when selecting, copying, resizing and moving
   /// (including 'nudging' using the keyboard shortcut).
   /// </summary>
   public abstract class Comment
   {
      /// <summary>
      /// Occurs when a comment is moved.
      /// </summary>
      public event CentreChangedEventHandler CentreChanged;

      /// <summary>
      /// Occurs when a comment s resized.
      /// </summary>
      public event DimensionsChangedEventHandler DimensionsChanged;

      /// <summary>
      /// Occurs when a comment is selected or unselected.
      /// </summary>
      public event SelectedStatusChangedEventHandler SelectedStatusChanged;

      public delegate void CentreChangedEventHandler(Comment comment);

      public delegate void DimensionsChangedEventHandler(Comment comment);

      public delegate void SelectedStatusChangedEventHandler(Comment comment);

      /// <summary>
      /// A circular grab handle drawn on the comment's outline; PointEdge records which edge or
      /// corner it moves.
      /// </summary>
      public class ResizePoint
      {
         public enum Edge { Left, Right, Top, Bottom, LeftTop, LeftBottom, RightTop, RightBottom };

         public CanvasPoint Position;
         public int Radius;
         public Edge PointEdge;

         public void SetPosition(int x, int y)
         {
            Position = new CanvasPoint(x, y);
         }

         public void Draw(Graphics graphics)
         {
            graphics.FillEllipse(Brushes.Gray,
                                 Position.X - Radius,
                                 Position.Y - Radius,
                                 Radius * 2,
                                 Radius * 2);
            graphics.DrawEllipse(Pens.Black,
                                 Position.X - Radius,
                                 Position.Y - Radius,
                                 Radius * 2,
                                 Radius * 2);
         }

         public bool Contains(CanvasPoint point)
         {
            int dx = System.Math.Abs(point.X - Position.X);
            int dy = System.Math.Abs(point.Y - Position.Y);

            // The strict comparison treats a point exactly Radius away as outside, and a radius of
            // 0 never matches.
            return dx * dx + dy * dy < Radius * Radius;
         }
      }

      protected List<Comment.ResizePoint> resizePoints = new List<Comment.ResizePoint>();

      /// <summary>
      /// Starts as an empty rectangle until a derived class fills it in.
      /// </summary>
      protected CanvasRectangle commentTextBounds = new CanvasRectangle();

      public abstract void CalculateDimensions(Graphics graphics);

      public abstract void AbstractPaint(Graphics graphics);

      /// <summary>
      /// Invokes the CentreChanged event handler.
      /// </summary>
      /// <param name="comment"></param>
      public virtual void OnCentreChanged(Comment comment)
      {
         // The passed comment is ignored; the event always reports this instance as the sender.
         if (CentreChanged != null)
            CentreChanged(this);
      }

      /// <summary>
      /// Invokes the DimensionsChanged event handler.
      /// </summary>
      /// <param name="comment"></param>
      public virtual void OnDimensionsChanged(Comment comment)
      {
         if (DimensionsChanged != null)
            DimensionsChanged(this);
      }

      /// <summary>
      /// Invokes the SelectedStatusChanged event handler.
      /// </summary>
      /// <param name="comment"></param>
      public virtual void OnSelectedStatusChanged(Comment comment)
      {
         if (SelectedStatusChanged != null)
            SelectedStatusChanged(this);
      }

      public void Paint(Graphics graphics)
      { 
         AbstractPaint(graphics);
      }
      
      internal void SetCanvas(Canvas canvas)
      {
         Canvas = canvas;
      }

      public void SetBounds(CanvasPoint centre, int width, int height)
      {
         // Centre and size are compared separately, so a pure move raises only CentreChanged and a
         // pure resize raises only DimensionsChanged.
         if (centre != centre_)
         {
            centre_ = centre;
            OnCentreChanged(this);
         }

         // The comparison uses the requested values, not the clamped ones, so repeating an
         // undersized request raises DimensionsChanged again even though nothing changes.
         if (width != width_ || height != height_)
         {
            // A width or height below its minimum is clamped up to that minimum, so a caller can
            // ask for a negative size and still get a drawable box.
            width_ = width >= minWidth_ ? width : minWidth_;
            height_ = height >= minHeight_ ? height : minHeight_;
            OnDimensionsChanged(this);
         }
      }

      public bool IsResizePointUnderPoint(CanvasPoint point)
      {
         // Handles are tested in list order, so where handles overlap, the one added first wins.
         foreach (ResizePoint p in resizePoints)
         {
            if (p.Contains(point))
            {
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Returns null when no handle is under the point; IsResizePointUnderPoint gives the same
      /// answer as a bool.
      /// </summary>
      public ResizePoint GetResizePointUnderPoint(CanvasPoint point)
      {
         foreach (ResizePoint p in resizePoints)
         {
            if (p.Contains(point))
            {
               return p;
            }
         }
         return null;
      }

      /// <summary>
      /// Gets/sets the centre point of the bounding box (in world coordinates).
      /// </summary>
      public CanvasPoint Centre
      {
         get
         {
            return centre_;
         }

         set
         {
            if (value != centre_)
            {
               centre_ = value;
               OnCentreChanged(this);
            }
         }
      }

      /// <summary>
      /// Gets/sets the width of the comment in world units.
      /// </summary>
      public int Width
      {
         get
         {
            return width_;
         }

         set
         {
            // Unlike SetBounds, this setter applies no minimum, so Width can be set below
            // MinWidth.
            if (value != width_)
            {
               width_ = value;
               OnDimensionsChanged(this);
            }
         }
      }

      /// <summary>
      /// Gets/sets the height of the comment in world units.
      /// </summary>
      public int Height
      {
         get
         {
            return height_;
         }

         set
         {
            // Unlike SetBounds, this setter applies no minimum, so Height can be set below
            // MinHeight.
            if (value != height_)
            {
               height_ = value;
               OnDimensionsChanged(this);
            }
         }
      }

      /// <summary>
      /// Gets/sets the minimum width of the comment
      /// </summary>
      public int MinWidth
      {
         get
         {
            return minWidth_;
         }

         set
         {
            // A new minimum does not adjust the current size; it only takes effect on the next
            // SetBounds call.
            minWidth_ = value;
         }
      }

      /// <summary>
      /// Gets/sets the minimum height of the comment
      /// </summary>
      public int MinHeight
      {
         get
         {
            return minHeight_;
         }

         set
         {
            minHeight_ = value;
         }
      }

      /// <summary>
      /// Gets/sets a value indicating if the element is selected.
      /// </summary>
      public bool Selected
      {
         get
         {
            return selected_;
         }

         set
         {
            // The event is raised even when the value is unchanged, so setting Selected to its
            // current value still notifies handlers.
            selected_ = value;
            OnSelectedStatusChanged(this);
         }
      }

      /// <summary>
      /// Gets the bounding box in world space.
      /// </summary>
      public CanvasRectangle Bounds
      {
         get
         {
            // Integer halving makes odd sizes lean left and up; for a centre of (10,10) and a
            // width of 5, the box starts at x=8 and ends at x=13.
            return new CanvasRectangle(Centre - new CanvasDirection(Width / 2, Height / 2), Width, Height);
         }
      }

      /// <summary>
      /// Gets the part of the <see cref="Comment"/> that has <see cref="Comment.CommentText"/>.
      /// </summary>
      public CanvasRectangle CommentTextBounds
      {
         get
         {
            return commentTextBounds;
         }
      }

      /// <summary>
      /// Gets the <see cref="Canvas"/> this comment resides on
      /// </summary>
      public Canvas Canvas { get; internal set; }

      /// <summary>
      /// Gets/sets the comment text which is displayed inside the comment
      /// </summary>
      public string CommentText
      {
         get
         {
            return commentText_;
         }

         set
         {
            commentText_ = value;
         }
      }

      private CanvasPoint centre_;
      private int width_;
      private int height_;
      private int minWidth_;
      private int minHeight_;
      private string commentText_;
      private bool selected_;

   }
}
