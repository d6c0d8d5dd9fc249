using System;
using System.Collections.Generic;
using System.Drawing;

using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Utils;

using TalraTec;

namespace JalleNix
{
	/// <summary>
	/// Represents a node that allows the player to fade the screen down to
	/// a specified solid color
	/// </summary>
	public class FadeDownNode : LogicNode
	{
		#region Variables

		/// <summary>
		/// The colour that the screen will fade to
		/// </summary>
		private ColourProperty colourProperty;
		
		/// <summary>
		/// How long the fade lasts for
		/// </summary>
		private FloatProperty durationProperty;

		/// <summary>
		/// Assigned only in GetVariableData, so that must run before the loop or action script is
		/// built.
		/// </summary>
		private Variable isActiveVar;

		public FadeDownNode(LogicDatabase logicDatabase, Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			Actions.Add("StartFade");
			Events.Add("OnFadeComplete");
			colourProperty = new ColourProperty { Name = "Colour", Colour = Color.Black, CustomDraw = true };
			RegisterProperty(colourProperty);
			durationProperty = new FloatProperty("Duration", 1.0f, 0.0f, 60.0f);
			RegisterProperty(durationProperty);
		}

		public FadeDownNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			colourProperty = (ColourProperty)GetProperty("Colour");
			durationProperty = (FloatProperty)GetProperty("Duration");
		}

		#endregion
		
		#region Variable and Scripting

		/// <inheritdoc />
		public override void GetVariableData( JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			// Starts at 0 so the loop block stays idle until StartFade sets it to 1.
			isActiveVar = variableCollection.AddIntVariable( "fadeDownActive1", 0 );
		}

		/// <inheritdoc />
		public override ScriptItemCollection GetLoopScriptItems( JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection scriptItems;
			HierarchicalStringBuilder scriptBuilder;

			scriptItems = new ScriptItemCollection();

			//Create event trigger
			scriptBuilder = new HierarchicalStringBuilder();
			// The loop script runs each update and does nothing unless a fade has been started.
			scriptBuilder.AddLine( "if {0}", isActiveVar.Name );
			scriptBuilder.AddLine( "{" );
			scriptBuilder.IncreaseIndent();
			// The fade counts as complete once the overlay is fully opaque.
			scriptBuilder.AddLine( "if GetOverlayAlpha() = 1" );
			scriptBuilder.AddLine( "{" );
			scriptBuilder.IncreaseIndent();
			// The flag is cleared before the event fires, so OnFadeComplete is raised once per
			// fade.
			scriptBuilder.AddLine( "{0} := 0", isActiveVar.Name );
			// The script is split into two commands around the event, so the event's script lands
			// inside the still-open braces.
			scriptItems.Add( new ScriptCommand( scriptBuilder.String ) );
			scriptItems.Add( new ScriptEvent( this, "OnFadeComplete" ) );
			// The builder is reset and the indent rebuilt, so the inner closing brace sits one
			// level in from the outer one.
			scriptBuilder.Reset();
			scriptBuilder.IncreaseIndent();
			scriptBuilder.AddLine( "}" );
			scriptBuilder.DecreaseIndent();
			scriptBuilder.AddLine( "}" );
			scriptItems.Add( new ScriptCommand( scriptBuilder.String ) );

			return scriptItems;
		}

		/// <inheritdoc />
		public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection scriptItems;
			HierarchicalStringBuilder scriptBuilder;

			if( actionName == "StartFade" )
			{
				Color colour;

				scriptItems    = new ScriptItemCollection();
				scriptBuilder  = new HierarchicalStringBuilder();

				colour = colourProperty.Colour;
				// Colour channels 0–255 are scaled to the 0–1 range the overlay calls take; for
				// example, R = 128 gives about 0.502.
				float r = colour.R / 255.0f;
				float g = colour.G / 255.0f;
				float b = colour.B / 255.0f;
				scriptBuilder.AddLine( "SetOverlayColour( {0}, {1}, {2} )", r, g, b );
				// Alpha is reset to 0 so an overlay left opaque by an earlier fade does not meet
				// the completion check at once.
				scriptBuilder.AddLine( "SetOverlayAlpha( 0.0 )" );
				scriptBuilder.AddLine( "SetOverlayFadeDown( {0} )", durationProperty.Value );
				scriptBuilder.AddLine( "{0} := 1", isActiveVar.Name );
				scriptItems.Add( new ScriptCommand( scriptBuilder.String ) );
			}
			else
			{
				// StartFade is the only action this node handles.
				throw new ApplicationException( "Unrecognised action name" );
			}

			return scriptItems;
		}

		#endregion

		#region Save and Load

		/// <inheritdoc />
		public override LogicNodeSaveData BuildSaveData( IEnumerable<Wire> logicWires )
		{
			return new LogicNodeSaveData( Name, GetNodeTypeName(), GetType(), Events, Actions, Properties, versionNumber, new Point( Centre.X, Centre.Y ), backBrush.Color, BuildIndexedConnections( logicWires ) );
		}

		#endregion

		#region Validation

		/// <inheritdoc />
		public override bool Validate( JourneyExporter.Platform platform, string sceneName, IReport report )
		{
			bool valid = true;
			return valid;
		}

		#endregion

		#region Type Specific Methods
		
		/// <summary>
		/// Gets the type of node, used to categorise nodes by their
		/// functionality
		/// </summary>
		/// <returns>type of node</returns>
		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.InputOutput;
		}

		/// <summary>
		/// Gets the description of the node
		/// </summary>
		/// <returns>node description</returns>
		public static string GetNodeDescription()
		{
			return "This node is used to fade the screen to a specified colour.";
		}

		/// <summary>
		/// Gets or sets the property that defines what colour the screen should
		/// be faded to
		/// </summary>
		public ColourProperty ColourProperty
		{
			get { return colourProperty; }
			set { colourProperty = value; }
		}

		/// <summary>
		/// Gets the type of action that the node performs, this is used to
		/// categorize nodes into groups of similar actions
		/// </summary>
		/// <returns></returns>
		public static ActionType GetNodeActionType()
		{
			return ActionType.Listen;
		}

		/// <summary>
		/// Gets the name that describes the action that the node performs.
		/// This string is displayed on the node in the logic tree. This method
		/// is static, and should be overriden by derived classes
		/// </summary>
		/// <returns>node name</returns>
		public static string GetNodeTypeName()
		{
			return "Fade down";
		}

		#endregion
    }
}
