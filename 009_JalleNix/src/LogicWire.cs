/*
 * Represents a labelled wire between two nodes, with an event name shown above its midpoint and an
 * action name shown below it. For saving, BuildSaveData records the source and target as their
 * positions in a node sequence, and the loading constructor copies those positions back into
 * startNodeIndex and targetNodeIndex. Paint lets the base wire draw first and then overlays both
 * labels. The labels use a font and padding held in static fields that the static constructor sets
 * once for all wires.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TalraTec;
using Dratavex.IO;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalleNix
{
    [Serializable]
    public class LogicWire : TalraTec.Wire
    {
        /// <summary>
        /// Only the save-data constructor assigns these; a wire built from names alone keeps both
        /// at zero.
        /// </summary>
        public int startNodeIndex;      // Source index
        public int targetNodeIndex;     // Target index

        private static Font wireTextFont;
        private static float wireTextBorderX;
        private static float wireTextBorderY;
        private static Pen wirePen;

        private string eventName;
        private string actionName;

        public enum Contact
        {
            Source,
            Target
        };

        public LogicWire(string eventName, string actionName)
        {
            this.eventName = eventName;
            this.actionName = actionName;
        }

        public LogicWire(LogicDatabase logicDatabase, LogicWireSaveData data)
            : this(data.EventName, data.ActionName)
        {
            startNodeIndex = data.StartNodeIndex;
            targetNodeIndex = data.TargetNodeIndex;
        }

        /// <summary>
        /// The indices come from where Source and Target sit in logicNodes, so a load only
        /// reconnects correctly when the nodes are supplied in that same order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogicWireSaveData BuildSaveData(IEnumerable<Node> logicNodes)
        {
            return new LogicWireSaveData(
                logicNodes.IndexOf(Source),
                logicNodes.IndexOf(Target),
                EventName,
                ActionName);
        }

        public string EventName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return eventName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                eventName = value;
            }
        }

        public string ActionName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return actionName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                actionName = value;
            }
        }

        /// <summary>
        /// The base wire is drawn first so the label boxes are painted on top of it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Paint(Graphics graphics)
        {
            base.Paint(graphics);

            DrawWireLabels(graphics, this.SourceContactMarker.ContactPoint, this.TargetContactMarker.ContactPoint, EventName, ActionName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DrawWireLabels(Graphics graphics, CanvasPoint startPos, CanvasPoint targetPos, string eventName, string actionName)
        {
            PointF start;
            PointF target;
            Size textSize;
            Size textSize2;
            RectangleF eventTextRect = new RectangleF();
            RectangleF actionTextRect = new RectangleF();

            start = new PointF((float)startPos.X, (float)startPos.Y);
            target = new PointF((float)targetPos.X, (float)targetPos.Y);

            // Coincident ends would leave the direction with zero length before it is normalised;
            // moving the target one unit on each axis gives it a length of about 1.41.
            if (start.X == target.X &&
                start.Y == target.Y)
            {
                // Wire is degenerate, so shift the target out to give it a direction
                target = new PointF(start.X + 1f, start.Y + 1f);
            }

            textSize = TextRenderer.MeasureText(eventName, wireTextFont);
            textSize2 = TextRenderer.MeasureText(actionName, wireTextFont);

            // Adding half the length along the unit direction lands on the midpoint: start (0,0)
            // and target (10,20) give (5,10).
            PointF midpointNormal = Vector2.Subtract(target, start);
            float mNLen = Vector2.GetLength(midpointNormal);
            midpointNormal = Vector2.Normalise(midpointNormal);
            PointF midpoint = Vector2.Add(start, Vector2.Scale(midpointNormal, mNLen * 0.5f));

            // The event box sits above the midpoint and the action box below it, each padded by
            // the border on all sides; with text 40x12 and midpoint (100,50) the event box is at
            // (78,36) and sized 44x16, ending at y 52, exactly where the action box begins.
            eventTextRect = new RectangleF(
                midpoint.X - (textSize.Width * 0.5f) - wireTextBorderX, midpoint.Y - textSize.Height - wireTextBorderY,
                textSize.Width + wireTextBorderX * 2f, textSize.Height + wireTextBorderY * 2f);

            actionTextRect = new RectangleF(
                midpoint.X - (textSize2.Width * 0.5f) - wireTextBorderX, midpoint.Y + wireTextBorderY,
                textSize2.Width + wireTextBorderX * 2f, textSize2.Height + wireTextBorderY * 2f);

            // The boxes are filled, then outlined, then given their text, so the text is not
            // covered by the fill.
            graphics.FillRectangle(Brushes.DarkKhaki, eventTextRect);
            graphics.FillRectangle(Brushes.DarkKhaki, actionTextRect);
            graphics.DrawRectangle(Pens.Black, eventTextRect.X, eventTextRect.Y, eventTextRect.Width, eventTextRect.Height);
            graphics.DrawRectangle(Pens.Black, actionTextRect.X, actionTextRect.Y, actionTextRect.Width, actionTextRect.Height);
            graphics.DrawString(eventName, wireTextFont, Brushes.Black, new PointF(eventTextRect.X + wireTextBorderX, eventTextRect.Y + wireTextBorderY));
            graphics.DrawString(actionName, wireTextFont, Brushes.Black, new PointF(actionTextRect.X + wireTextBorderX, actionTextRect.Y + wireTextBorderY));
        }

        /// <summary>
        /// Runs once before the first wire is created, so the label font and borders are set for
        /// every DrawWireLabels call.
        /// </summary>
        static LogicWire()
        {
            wireTextFont = new Font("Tahoma", 10, FontStyle.Regular, GraphicsUnit.Pixel);
            wireTextBorderX = 2f;
            wireTextBorderY = 2f;

            wirePen = new Pen(Color.Black, 1.0f);
        }
    }
}
