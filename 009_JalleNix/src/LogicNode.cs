/*
 * Provides the abstract base for the editor's logic-graph nodes. Each node holds a name, an Events
 * list (the names its outgoing wires may use), an Actions list (the names its incoming wires may
 * use), and a Properties list kept index-aligned with cached PropertyRenderData. Static helpers
 * use reflection to read per-type metadata from public static methods on each concrete subclass.
 * Layout runs in two passes: CalculateDimensions measures the two header rows, then calls
 * CalculatePropertyDimensions to lay out property rows in node-local coordinates, and finally
 * shifts every rectangle by the node's Bounds. AbstractPaint and OnDoubleClick both read those
 * cached rectangles, so they depend on the last CalculateDimensions call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using static JalleNix.JourneyExporter;
using Dratavex.IO;
using TalraTec;
using Dratavex.Error;

namespace JalleNix
{
	/// <summary>
	/// Implements IReportItemCallback so that a report entry can take the user back to this node
	/// through ReportItemCallback.
	/// </summary>
	public abstract class LogicNode : Node, IReportItemCallback
	{
		/// <summary>
		/// A subclass reports its kind through a static GetNodeActionType;
		/// ConnectsToViaControlNodes only continues a path through Control nodes.
		/// </summary>
		public enum ActionType
		{
			Control,
			Listen,
			Termination
		}
		/// <summary>
		/// A type that declares no static GetAvailability is treated as All.
		/// </summary>
		public enum Availability
		{
			All,
			RootLogicOnly,
			BranchLogicOnly,
			Deprecated
		}
		private string name_;
		/// <summary>
		/// One font is shared by every node and used for both measuring and drawing, so measured
		/// sizes match the painted text.
		/// </summary>
		private static Font nodeTextFont = new Font("Tahoma", 10f, FontStyle.Bold, GraphicsUnit.Pixel);
		/// <summary>
		/// Padding applied on both sides of every property cell, horizontally and vertically.
		/// </summary>
		private static float propertyTextBorderX = 2f, propertyTextBorderY = 2f;
		/// <summary>
		/// Padding applied around the name and type-name header texts.
		/// </summary>
		private static int minNodeTextBorderX = 2, minNodeTextBorderY = 2;
		protected LogicDatabase logicDatabase;
		public virtual string Name { get { return name_; } set { name_ = value; } }
		/// <summary>
		/// Resolved by reflection on every read, so it reflects the runtime subclass.
		/// </summary>
		public string NodeTypeName { get { return GetNodeTypeName(this.GetType()); } }
		/// <summary>
		/// A LogicWire leaving this node stays valid only while its EventName is in this list; see
		/// RemoveInvalidOutgoingWires.
		/// </summary>
		public List<string> Events { get; private set; }
		/// <summary>
		/// A LogicWire entering this node stays valid only while its ActionName is in this list;
		/// see RemoveInvalidIncomingWires.
		/// </summary>
		public List<string> Actions { get; private set; }
		public List<NodeProperty> Properties { get; private set; }

		protected SolidBrush backBrush;

		/// <summary>
		/// Holds one entry per Properties item at the same index; RegisterProperty and
		/// UnregisterProperty keep the two lists aligned, and OnDoubleClick relies on that
		/// alignment.
		/// </summary>
		private List<PropertyRenderData> propertyRenderData;
		protected int versionNumber;

		/// <summary>
		/// The header rectangles are filled in by CalculateDimensions and hold canvas coordinates
		/// once it has finished.
		/// </summary>
		private Rectangle nameTextBounds;
		private Rectangle nameRegionBounds;
		private Rectangle nodeNameTextBounds;
		private Rectangle nodeNameRegionBounds;
		/// <summary>
		/// A value of 0 means no limit; otherwise it caps the data column width and makes
		/// AbstractPaint shorten long values.
		/// </summary>
		private int maxWidth;

		/// <summary>
		/// Builds a fresh node whose colour comes from the database's NodeColourManager, centred at
		/// pos; no properties are registered here.
		/// </summary>
		protected LogicNode(LogicDatabase logicDatabase, Point pos, string name, int versionNumber)
		{
			this.logicDatabase = logicDatabase;
			name_ = name;
			this.versionNumber = versionNumber;
			Events = new List<string>();
			Actions = new List<string>();
			Properties = new List<NodeProperty>();
			propertyRenderData = new List<PropertyRenderData>();
			backBrush = new SolidBrush(logicDatabase.NodeColourManager.GetNodeBackgroundColor(this));
			Centre = new CanvasPoint(pos.X, pos.Y);
		}

		/// <summary>
		/// Restores a node from saved data by copying its event and action lists and registering
		/// each saved property, so that matching render data is created; it uses the saved colour
		/// rather than the colour manager.
		/// </summary>
		protected LogicNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
		{
			this.logicDatabase = logicDatabase;
			name_ = savedData.Name;
			versionNumber = savedData.VersionNumber;
			Events = new List<string>(savedData.Events);
			Actions = new List<string>(savedData.Actions);
			Properties = new List<NodeProperty>();
			propertyRenderData = new List<PropertyRenderData>();
			foreach (NodeProperty property in savedData.Properties)
				RegisterProperty(property);
			backBrush = new SolidBrush(savedData.BackColor);
			Centre = new CanvasPoint(savedData.Pos.X, savedData.Pos.Y);
		}

		public abstract LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires);

		public abstract ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase);
		public abstract bool Validate(Platform platform, string sceneName, IReport report);

		/// <summary>
		/// Looks for a public static parameterless GetAvailability on the given type and falls back
		/// to All when it is absent.
		/// </summary>
		public static Availability GetAvailability(Type type)
		{
			MethodInfo method = type.GetMethod("GetAvailability", BindingFlags.Static | BindingFlags.Public);
			if (method != null)
				return (Availability)method.Invoke(null, null);
			else
				return Availability.All;
		}

		/// <summary>
		/// Unlike GetAvailability, this helper and the three below have no fallback, so every
		/// concrete node type must declare the matching public static method.
		/// </summary>
		public static NodeFamily.Type GetNodeFamilyType(Type type)
		{
			return (NodeFamily.Type)type.GetMethod("GetNodeFamilyType", BindingFlags.Static | BindingFlags.Public).Invoke(null, null);
		}

		public static ActionType GetNodeActionType(Type type)
		{
			return (ActionType)type.GetMethod("GetNodeActionType", BindingFlags.Static | BindingFlags.Public).Invoke(null, null);
		}

		public static string GetNodeDescription(Type type)
		{
			return (string)type.GetMethod("GetNodeDescription", BindingFlags.Static | BindingFlags.Public).Invoke(null, null);
		}

		public static string GetNodeTypeName(Type type)
		{
			return (string)type.GetMethod("GetNodeTypeName", BindingFlags.Static | BindingFlags.Public).Invoke(null, null);
		}

		/// <summary>
		/// The base version does nothing; overrides receive the variable collection to fill.
		/// </summary>
		public virtual void GetVariableData(Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
		}

		public virtual ScriptItemCollection GetLoopScriptItems(Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			// Null means the node contributes no loop script items.
			return null;
		}

		public virtual void PostLoopScriptItemResolved()
		{
		}

		internal virtual void GetUsedStrings(FontHandler fontHandler)
		{
		}

		public override bool CanBeTargetOf(Node node, Wire moving)
		{
			// A wire may end on this node only when the node exposes at least one action.
			return Actions != null && Actions.Count > 0;
		}

		public override bool HasWireCreationMarkers()
		{
			// Wire-creation markers appear only when the node has at least one event to start a
			// wire from.
			return Events != null && Events.Count > 0;
		}

		/// <summary>
		/// The type parameter is named Type, which hides System.Type inside this method; matches
		/// are yielded in list order.
		/// </summary>
		public IEnumerable<Type> GetPropertiesOfType<Type>() where Type : NodeProperty
		{
			foreach (var property in Properties)
			{
				if (property is Type)
					yield return (Type)property;
			}
		}

		public void RemoveInvalidOutgoingWires()
		{
			logicDatabase.RemoveWiresWhere((wire) =>
				{
					// The && short-circuits, so only wires leaving this node are cast to LogicWire
					// and checked against Events.
					return (wire.Source == this) && (!this.Events.Contains(((LogicWire)wire).EventName));
				});
		}

		public void RemoveInvalidIncomingWires()
		{
			logicDatabase.RemoveWiresWhere((wire) =>
				{
					// The && short-circuits, so only wires entering this node are cast to
					// LogicWire and checked against Actions.
					return (wire.Target == this) && (!this.Actions.Contains(((LogicWire)wire).ActionName));
				});
		}

		/// <summary>
		/// Runs a depth-first search along outgoing wires, with nodesParsed as a shared visited set
		/// so that cycles end; callers pass an empty list. For A→B→C, A.ConnectsTo(C, []) marks A,
		/// sees that A→B does not end at C, recurses into B, and B→C returns true.
		/// </summary>
		public bool ConnectsTo(LogicNode outwardNode, List<LogicNode> nodesParsed)
		{
			if (nodesParsed.Contains(this))
				return false;

			nodesParsed.Add(this);
			foreach (LogicWire wire in OutgoingWires)
			{
				if (wire.Target == outwardNode)
					return true;

				if (((LogicNode)wire.Target).ConnectsTo(outwardNode, nodesParsed))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Unlike ConnectsTo, this is true when this node is itself the target, and that check
		/// comes before the visited check. Only Control nodes pass the search onward, so a Listen
		/// or Termination node ends its path unless it is the target.
		/// </summary>
		public bool ConnectsToViaControlNodes(LogicNode outwardNode, List<LogicNode> nodesParsed)
		{
			if (this == outwardNode)
				return true;

			if (nodesParsed.Contains(this))
				return false;

			// The node is marked visited before the action-type test, so a non-control node is
			// also recorded in nodesParsed.
			nodesParsed.Add(this);
			if (GetNodeActionType(GetType()) != ActionType.Control)
				return false;

			// Every outgoing wire is followed until one of them reaches the target.
			foreach (LogicWire wire in OutgoingWires)
				if (((LogicNode)wire.Target).ConnectsToViaControlNodes(outwardNode, nodesParsed))
					return true;
			return false;
		}

		/// <summary>
		/// Compares the name, the type name, and Events and Actions element by element in order;
		/// properties, position and wires are ignored. A count mismatch returns false at once,
		/// while an element mismatch clears equal.
		/// </summary>
		public bool gEquals(object obj)
		{
			if (!(obj is LogicNode))
				return false;
			if (Name != ((LogicNode)obj).Name || NodeTypeName != ((LogicNode)obj).NodeTypeName ||
				Name != ((LogicNode)obj).Name || NodeTypeName != ((LogicNode)obj).NodeTypeName)
				return false;
			if (Events.Count != ((LogicNode)obj).Events.Count)
				return false;
			bool equal = true;
			for (int i = 0; i < Events.Count; i++)
			{
				if (Events[i] != ((LogicNode)obj).Events[i])
				{
					equal = false;
					break;
				}
			}
			if (Actions.Count != ((LogicNode)obj).Actions.Count)
				return false;
			for (int i = 0; i < Actions.Count; i++)
			{
				if (Actions[i] != ((LogicNode)obj).Actions[i])
				{
					equal = false;
					break;
				}
			}
			return equal;
		}

		/// <summary>
		/// Adding a matching render entry keeps both lists the same length.
		/// </summary>
		protected void RegisterProperty(NodeProperty newProperty)
		{
			Properties.Add(newProperty);
			propertyRenderData.Add(new PropertyRenderData());
		}

		/// <summary>
		/// Throws for a property that is not registered. The render entry is removed first because
		/// IndexOf needs the property still in the list.
		/// </summary>
		protected void UnregisterProperty(NodeProperty property)
		{
			if (!Properties.Contains(property))
				throw new ApplicationException("attempt to unregister unrecognised property");
			propertyRenderData.RemoveAt(Properties.IndexOf(property));
			Properties.Remove(property);
		}

		/// <summary>
		/// Strips dead references from every property, but only when the database's
		/// ValidateReferencesOnLoad flag is set.
		/// </summary>
		public void ValidateAllPropertyReferences()
		{
			foreach (NodeProperty property in Properties)
			{
				if (logicDatabase.ValidateReferencesOnLoad)
					property.RemoveDeadReferences();
			}
		}

		/// <summary>
		/// Same as ValidateAllPropertyReferences, limited to CounterProperty instances.
		/// </summary>
		public void ValidateAllCounterPropertyReferences()
		{
			if (logicDatabase.ValidateReferencesOnLoad)
			{
				foreach (NodeProperty property in Properties)
				{
					if (property is CounterProperty)
						property.RemoveDeadReferences();
				}
			}
		}

		/// <summary>
		/// Same as ValidateAllPropertyReferences, limited to VariableProperty instances.
		/// </summary>
		public void ValidateAllVariablePropertyReferences()
		{
			if (logicDatabase.ValidateReferencesOnLoad)
			{
				foreach (NodeProperty property in Properties)
				{
					if (property is VariableProperty)
						property.RemoveDeadReferences();
				}
			}
		}

		/// <summary>
		/// Hit-tests only the Y coordinate against each row's cached NameRegionBounds, so a
		/// double-click anywhere across a row's height edits that property. When no row is hit, a
		/// rename dialog opens instead. The canvas is repainted and the scene marked dirty only
		/// when a dialog returns OK.
		/// </summary>
		public void OnDoubleClick(CanvasPoint mouse, TalraTec.Control canvas)
		{
			for (int i = 0; i < propertyRenderData.Count; i++)
			{
				PropertyRenderData renderData = propertyRenderData[i];
				if (mouse.Y >= renderData.NameRegionBounds.Y && mouse.Y <= propertyRenderData[i].NameRegionBounds.Y + renderData.NameRegionBounds.Height)
				{
					if (Properties[i].Edit() == DialogResult.OK)
					{
						canvas.Invalidate();
						MainForm.TheMainForm.MarkCurrentSceneDirty(true);
					}
					return;
				}
			}

			using (RenameNodeForm form = new RenameNodeForm(Name))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					Name = form.NewNodeName;
					canvas.Invalidate();
					MainForm.TheMainForm.MarkCurrentSceneDirty(true);
				}
			}
		}

		/// <summary>
		/// Matches on Name, not PropertyName, using a linear search.
		/// </summary>
		protected bool PropertyExists(string propertyName)
		{
			foreach (NodeProperty property in Properties)
			{
				if (property.Name == propertyName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Throws ApplicationException when no property has that Name.
		/// </summary>
		protected NodeProperty GetProperty(string propertyName)
		{
			foreach (NodeProperty property in Properties)
			{
				if (property.Name == propertyName)
					return property;
			}
			throw new ApplicationException("Invalid property name");
		}

		/// <summary>
		/// Swaps the property in place, so the render entry at the same index is reused and the
		/// lists stay aligned.
		/// </summary>
		protected void ReplaceProperty(string propertyName, NodeProperty newProperty)
		{
			for (int i = 0; i < Properties.Count; i++)
			{
				if (Properties[i].Name == propertyName)
				{
					Properties[i] = newProperty;
					return;
				}
			}
			throw new ApplicationException("Invalid property name");
		}

		/// <summary>
		/// Uses two passes. The first finds the widest name, PropertyName and value cells and the
		/// tallest cell over all properties; the second stacks equal-height rows down from startPt.
		/// Returns the table width and rowHeight times Properties.Count.
		/// </summary>
		public Size CalculatePropertyDimensions(Graphics graphics, Point startPt)
		{
			int maxNumberWidth = 0;
			int maxNameWidth = 0, maxDataWidth = 0;
			int maxHeight = 0;
			foreach (NodeProperty property in Properties)
			{
				if (property == null)
					continue;
				Size propertyNumberSize = TextRenderer.MeasureText(property.Name, nodeTextFont);
				if (propertyNumberSize.Width > maxNumberWidth)
					maxNumberWidth = propertyNumberSize.Width;
				if (propertyNumberSize.Height > maxHeight)
					maxHeight = propertyNumberSize.Height;
				Size propertyNameSize = TextRenderer.MeasureText(property.PropertyName, nodeTextFont);
				if (propertyNameSize.Width > maxNameWidth)
					maxNameWidth = propertyNameSize.Width;
				if (propertyNameSize.Height > maxHeight)
					maxHeight = propertyNameSize.Height;
				Size propertyDataSize;
				if (property.CustomDraw)
					propertyDataSize = new Size((int)property.MinimumCustomDrawSize().Width, (int)property.MinimumCustomDrawSize().Height);
				else
					propertyDataSize = TextRenderer.MeasureText(property.ToString(), nodeTextFont);
				if (propertyDataSize.Width > maxDataWidth)
				{
					// A data width under maxWidth, or any width when maxWidth is 0, grows by 2.5%:
					// 200 becomes 205. With maxWidth 150, a width of 200 is clamped to 150.
					if (propertyDataSize.Width < maxWidth || maxWidth == 0)
						maxDataWidth = (int)(propertyDataSize.Width * 1.025);
					else
						maxDataWidth = maxWidth;
				}
				if (propertyDataSize.Height > maxHeight)
					maxHeight = propertyDataSize.Height;
				if (property.CustomDraw)
				{
					// Custom-drawn properties receive the running maxima reached at this point in
					// the loop, not the final column size.
					property.SetCustomDrawSize(new SizeF(maxDataWidth, maxHeight));
				}
			}

			// Each of the three columns is padded by 2 on both sides, adding 12 in total: cell
			// widths of 40, 60 and 100 give 212.
			int totalWidth = (int)(propertyTextBorderX + maxNumberWidth + propertyTextBorderX + propertyTextBorderX + maxNameWidth + propertyTextBorderX + propertyTextBorderX + maxDataWidth + propertyTextBorderX);
			int rowHeight = (int)(propertyTextBorderY + maxHeight + propertyTextBorderY);
			// A null property is skipped without advancing Y, so the next row takes its place.
			for (int i = 0; i < Properties.Count; ++i)
			{
				PropertyRenderData renderData = propertyRenderData[i];
				if (Properties[i] == null)
					continue;
				// These rectangles are node-local here; CalculateDimensions shifts them into
				// canvas coordinates afterwards.
				renderData.NameRegionBounds = new Rectangle(startPt.X, startPt.Y,
					(int)(propertyTextBorderX + maxNumberWidth + propertyTextBorderX), rowHeight);
				renderData.NameTextBounds = new Rectangle((int)(renderData.NameRegionBounds.X + propertyTextBorderX),
					(int)(renderData.NameRegionBounds.Y + propertyTextBorderY), maxNumberWidth, rowHeight);
				renderData.NameText = Properties[i].Name;
				renderData.PropertyNameRegionBounds = new Rectangle(renderData.NameRegionBounds.X + renderData.NameRegionBounds.Width,
					renderData.NameRegionBounds.Y, (int)(propertyTextBorderX + maxNameWidth + propertyTextBorderX), rowHeight);
				renderData.PropertyNameTextBounds = new Rectangle((int)(renderData.PropertyNameRegionBounds.X + propertyTextBorderX),
					(int)(renderData.PropertyNameRegionBounds.Y + propertyTextBorderY), maxNumberWidth, rowHeight);
				renderData.PropertyNameText = Properties[i].PropertyName;
				renderData.DataRegionBounds = new Rectangle(renderData.PropertyNameRegionBounds.X + renderData.PropertyNameRegionBounds.Width,
					renderData.PropertyNameRegionBounds.Y, (int)(propertyTextBorderX + maxDataWidth + propertyTextBorderX), rowHeight);
				renderData.DataTextBounds = new Rectangle((int)(renderData.DataRegionBounds.X + propertyTextBorderX),
					(int)(renderData.DataRegionBounds.Y + propertyTextBorderY), maxNumberWidth, rowHeight);
				renderData.DataProperty = Properties[i];
				startPt.Y += rowHeight;
			}

			return new Size(totalWidth, rowHeight * Properties.Count);
		}

		/// <summary>
		/// Stacks a name row over a type-name row, each centred horizontally, with the property
		/// table below. The node width is the widest of the two header texts plus padding and the
		/// table: a 80-wide name and a 100-wide type give 104 unless the table is wider.
		/// </summary>
		public override void CalculateDimensions(Graphics graphics)
		{
			Size nodeNameSize = TextRenderer.MeasureText(Name, nodeTextFont);
			Size nodeTypeNameSize = TextRenderer.MeasureText(NodeTypeName, nodeTextFont);
			int width = nodeNameSize.Width + (minNodeTextBorderX * 2);
			int typeWidth = nodeTypeNameSize.Width + (minNodeTextBorderX * 2);
			int dataWidth = Math.Max(width, typeWidth);
			int totalHeight = nodeNameSize.Height + (minNodeTextBorderY * 2) + nodeTypeNameSize.Height + (minNodeTextBorderY * 2);
			Size dataEntrySize = new Size(nodeNameSize.Width + (minNodeTextBorderX * 2),
				nodeNameSize.Height + (minNodeTextBorderY * 2));

			// The table starts at totalHeight so that its rows sit below both header rows.
			Size propertiesSize = CalculatePropertyDimensions(graphics, new Point(0, totalHeight));

			dataWidth = Math.Max(dataWidth, propertiesSize.Width);

			nameRegionBounds.X = 0;
			nameRegionBounds.Y = 0;
			nameRegionBounds.Width = dataWidth;
			nameRegionBounds.Height = nodeNameSize.Height + (minNodeTextBorderY * 2);
			int nameTextXOffset = ((nameRegionBounds.Width - nodeNameSize.Width) / 2);
			nameTextBounds.X = nameRegionBounds.X + nameTextXOffset;
			nameTextBounds.Y = nameRegionBounds.Y + (minNodeTextBorderY);
			nameTextBounds.Width = nodeNameSize.Width;
			nameTextBounds.Height = nodeNameSize.Height;

			nodeNameRegionBounds.X = 0;
			nodeNameRegionBounds.Y = nameRegionBounds.Y + (nameRegionBounds.Height);
			nodeNameRegionBounds.Width = dataWidth;
			nodeNameRegionBounds.Height = nodeTypeNameSize.Height + (minNodeTextBorderY * 2);
			int nodeNameTextXOffset = ((nodeNameRegionBounds.Width - nodeTypeNameSize.Width) / 2);
			nodeNameTextBounds.X = nodeNameRegionBounds.X + nodeNameTextXOffset;
			nodeNameTextBounds.Y = nodeNameRegionBounds.Y + (minNodeTextBorderY);
			nodeNameTextBounds.Width = nodeTypeNameSize.Width;
			nodeNameTextBounds.Height = nodeTypeNameSize.Height;

			Width = dataWidth;
			// dataEntrySize.Height equals the name row height, so the height is the two header
			// rows plus all property rows.
			Height = dataEntrySize.Height + nodeNameRegionBounds.Height + propertiesSize.Height;
			var nodeProperties = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, Bounds.Height);

			// Moves the header rectangles from node-local positions to the node's Bounds top-left.
			nameTextBounds.Offset(nodeProperties.Location);
			nameRegionBounds.Offset(nodeProperties.Location);
			nodeNameRegionBounds.Offset(nodeProperties.Location);
			nodeNameTextBounds.Offset(nodeProperties.Location);

			foreach (PropertyRenderData renderData in propertyRenderData)
			{
				renderData.NameRegionBounds = new Rectangle(renderData.NameRegionBounds.X + nodeProperties.X,
					renderData.NameRegionBounds.Y + nodeProperties.Y, renderData.NameRegionBounds.Width, renderData.NameRegionBounds.Height);
				renderData.NameTextBounds = new Rectangle(renderData.NameTextBounds.X + nodeProperties.X,
					renderData.NameTextBounds.Y + nodeProperties.Y, renderData.NameTextBounds.Width, renderData.NameTextBounds.Height);
				renderData.PropertyNameRegionBounds = new Rectangle(renderData.PropertyNameRegionBounds.X + nodeProperties.X,
					renderData.PropertyNameRegionBounds.Y + nodeProperties.Y, renderData.PropertyNameRegionBounds.Width, renderData.PropertyNameRegionBounds.Height);
				renderData.PropertyNameTextBounds = new Rectangle(renderData.PropertyNameTextBounds.X + nodeProperties.X,
					renderData.PropertyNameTextBounds.Y + nodeProperties.Y, renderData.PropertyNameTextBounds.Width, renderData.PropertyNameTextBounds.Height);

				// When the header is wider than the table, the data column is stretched to fill
				// the rest of the node width.
				int dataRegionWidth = Math.Max(renderData.DataRegionBounds.Width,
					dataWidth - renderData.PropertyNameRegionBounds.Width - renderData.NameRegionBounds.Width);
				renderData.DataRegionBounds = new Rectangle(renderData.DataRegionBounds.X + nodeProperties.X,
					renderData.DataRegionBounds.Y + nodeProperties.Y,
					dataRegionWidth,
					renderData.DataRegionBounds.Height);

				// The text area is the data region minus the text border on both sides.
				renderData.DataTextBounds = new Rectangle(renderData.DataTextBounds.X + nodeProperties.X,
					renderData.DataTextBounds.Y + nodeProperties.Y,
					dataRegionWidth - (minNodeTextBorderX * 2), renderData.DataTextBounds.Height);
			}
		}

		/// <summary>
		/// Draws the two header rows and then each property row's three cells from the rectangles
		/// cached by CalculateDimensions.
		/// </summary>
		public override void AbstractPaint(Graphics graphics)
		{
			// Draw name border
			graphics.DrawRectangle(Pens.Black, nameRegionBounds);
			graphics.FillRectangle(backBrush, nameRegionBounds);
			graphics.DrawString(Name, nodeTextFont, Brushes.Black, nameTextBounds.X, nameTextBounds.Y);

			// Draw node info border/text
			graphics.DrawRectangle(Pens.Black, nodeNameRegionBounds);
			graphics.FillRectangle(backBrush, nodeNameRegionBounds);
			graphics.DrawString(NodeTypeName, nodeTextFont, Brushes.Black, nodeNameTextBounds.X, nodeNameTextBounds.Y);

			foreach (PropertyRenderData renderData in propertyRenderData)
			{
				graphics.DrawRectangle(Pens.Black, renderData.NameRegionBounds);
				graphics.FillRectangle(backBrush, renderData.NameRegionBounds);
				graphics.DrawString(renderData.NameText, nodeTextFont, Brushes.Black, renderData.NameTextBounds.X, renderData.NameTextBounds.Y);

				graphics.DrawRectangle(Pens.Black, renderData.PropertyNameRegionBounds);
				graphics.FillRectangle(backBrush, renderData.PropertyNameRegionBounds);
				graphics.DrawString(renderData.PropertyNameText, nodeTextFont, Brushes.Black, renderData.PropertyNameTextBounds.X, renderData.PropertyNameTextBounds.Y);

				graphics.DrawRectangle(Pens.Black, renderData.DataRegionBounds);
				graphics.FillRectangle(Brushes.White, renderData.DataRegionBounds);
				{
					var nodeProperty = renderData.DataProperty;

					if (nodeProperty.CustomDraw)
					{
						// The origin is moved to the data text area while the property paints
						// itself and moved back afterwards; continue skips the plain-text path.
						graphics.TranslateTransform(renderData.DataTextBounds.X, renderData.DataTextBounds.Y);
						nodeProperty.Paint(graphics);
						graphics.TranslateTransform(-renderData.DataTextBounds.X, -renderData.DataTextBounds.Y);
						continue;
					}
				}

				var valueString = renderData.DataProperty.ToString();
				bool needsTrim = false;
				// With maxWidth set, characters are dropped from the end until the text fits, then
				// the last two remaining are replaced by "...": if "ABCDEFG" fits once cut to
				// "ABCDE", it is drawn as "ABC...".
				if (maxWidth > 0)
				{
					var size = TextRenderer.MeasureText(valueString, nodeTextFont);
					while (size.Width > maxWidth)
					{
						valueString = valueString.Remove(valueString.Length - 1);
						needsTrim = true;
						size = TextRenderer.MeasureText(valueString, nodeTextFont);
					}
					if (needsTrim)
					{
						valueString = valueString.Remove(valueString.Length - 2);
						valueString = valueString.Insert(valueString.Length, "...");
					}
				}
				graphics.DrawString(valueString, nodeTextFont, Brushes.Black, renderData.DataTextBounds.X, renderData.DataTextBounds.Y);
			}
		}

		/// <summary>
		/// For each border, records the positions of its wires within logicWires, keyed by the
		/// border converted through AuthoringToolLogicControl.ConvertBorder; this produces wire
		/// references by index.
		/// </summary>
		public Dictionary<LogicNodeBorder.Border, List<int>> BuildIndexedConnections(IEnumerable<Wire> logicWires)
		{
			Dictionary<LogicNodeBorder.Border, List<int>> borderLookup = new Dictionary<LogicNodeBorder.Border, List<int>>();

			foreach (var border in EnumHelper.Enumerate<NodeBorder>())
			{
				List<int> borderList = new List<int>();

				borderLookup.Add(AuthoringToolLogicControl.ConvertBorder(border), borderList);
				// Add wire data
				foreach (Wire wire in Wires[border])
				{
					borderList.Add(IEnumerableHelper.IndexOf(logicWires, wire));
				}
			}

			return borderLookup;
		}

		public int MaxWidth { get { return maxWidth; } set { maxWidth = value; } }

		/// <summary>
		/// Movement marks the scene dirty only when the node is on a canvas; the base handling runs
		/// in every case.
		/// </summary>
		public override void OnCentreChanged(Node node)
		{
			if (Canvas != null)
			{
				MainForm.TheMainForm.MarkCurrentSceneDirty(true);
			}
			base.OnCentreChanged(node);
		}

		/// <summary>
		/// Invoked from a report entry; it tells the main form to go to this node.
		/// </summary>
		public virtual void ReportItemCallback()
		{
			MainForm form = (MainForm)MainForm.TheMainForm;
			form.GotoLogicNode(this);
		}
	}
}
