using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Utils;
using TalraTec;

namespace JalleNix
{
    /// <summary>
	/// A node that makes an entity follow a spline.
    /// Implementation notes:
    /// NPCs can wander along a spline. They can be in two states: enabled or disabled. 
    /// The node subscribes to the "Spline follow end:" events and returns those as its own events.
    ///		Enable script actions:
    ///			Set the static flag
    ///			Hook up the callback (using null as a caller) - this is the event
    ///			Set NPCWalkAlongSpline
    /// </summary>
    /// <remarks>
    /// If this node needs to trigger out when the NPC is at the end, then it needs to
    /// hook up the local callback that is created (using null) (see part 2 of the node)
    /// and perform a spline follow in that callback if the appropriate bool variable
    /// is true (this is so that it can easily re-trigger to give the effect of a ping
    /// pong spline follow.)
    /// </remarks>
    public class SplineNode : LogicNode
    {
        /// <summary>
        /// Property to specify one of the entities that this node applies to.
        /// </summary>
        private EntityProperty entityProperty;

        /// <summary>
        /// Property to specify the spline to demon.
        /// </summary>
        private EntityProperty splineProperty;

        /// <summary>
        /// Variable that tells whether the spline follow is enabled.
        /// </summary>
        private Variable isEnabledVar;

        private Variable isAtEndVar;

        public SplineNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Enable");
            Events.Add("OnEndReached");
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter, EntityProperty.AllowedType.Object, EntityProperty.AllowedType.PlayerCamera, EntityProperty.AllowedType.Camera });
            RegisterProperty(entityProperty);
            splineProperty = new EntityProperty("Spline", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Spline });
            RegisterProperty(splineProperty);
        }

        public SplineNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            entityProperty = (EntityProperty)GetProperty("Entity");
            splineProperty = (EntityProperty)GetProperty("Spline");
        }

        /// <summary>
        /// Create late internal variable bindings.
        /// </summary>
        public override void GetVariableData(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            // Add construction variable.
            isEnabledVar = (Variable) variableCollection.AddIntVariable("splineFollowEnabled1", 0);
            // Created alongside isEnabledVar in the same pass; both must exist before loop or
            // action script is built.
            isAtEndVar = variableCollection.AddSplineEndVariable("splineEnd1");
        }

        /// <summary>
        /// Creates a script item that hooks up the event handling of "Does spline end" to "OnEndReached".
        /// </summary>		
		public override ScriptItemCollection GetLoopScriptItems(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			ScriptItemCollection scriptItems;
			string entityVarName;
            List<string> hookedUpEvents;

        	scriptItems = new ScriptItemCollection();
            // Resolving the entity can fail before any script is built if the entity name is not
            // published.
            entityVarName = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;
            hookedUpEvents = new List<string>();

			//detect the Events that are hooked up
			foreach (LogicWire outgoingWire in this.OutgoingWires)
			{
				// Each event name is kept once, however many wires leave by it; the list is not
				// used further here.
				if (hookedUpEvents.Contains(outgoingWire.EventName) == false)
				{
					hookedUpEvents.Add(outgoingWire.EventName);
				}
			}

			string codeOnEndReached;
			
			codeOnEndReached = "";
            // The end handler acts only while following is enabled, so an end reached after
            // disabling is ignored.
            codeOnEndReached += String.Format("\t\tif( {0} = 1 )\r\n", isEnabledVar.Name);
			codeOnEndReached += "\t\t{\r\n";
            codeOnEndReached += String.Format("\t\t\tif( {0} = 1 )\r\n", isAtEndVar.Name);
			codeOnEndReached += "\t\t\t{\r\n";
			// Clearing the flag first stops a repeated end callback from firing OnEndReached
			// twice.
			codeOnEndReached += String.Format("\t\t\t\t{0} := 0\r\n", isEnabledVar.Name);
            // This line has no line break of its own; the next line supplies it.
            codeOnEndReached += String.Format("\t\t\t\tSetEntityStatic( {0}, 1 )", entityVarName);
			codeOnEndReached += "\t\t\t\t\r\n";

			scriptItems.Add(new ScriptCommand(codeOnEndReached));
            // The event is placed inside the open braces, so wired logic runs only when both
            // checks hold; codeClosing must follow to balance them.
            scriptItems.Add(new ScriptEvent(this, "OnEndReached"));

			string codeClosing;
			codeClosing = "";
			codeClosing += "\t\t\t}\r\n";
			codeClosing += "\t\t}\r\n";
			scriptItems.Add(new ScriptCommand(codeClosing));

            return scriptItems;
        }

        /// <summary>
        /// Generates the action script items for a node.
        /// </summary>
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItems;
			HierarchicalStringBuilder code;
			string entityVar;
			string splineVarName;

            // Create new list of items.
			scriptItems = new ScriptItemCollection();
			code = new HierarchicalStringBuilder();

            // Obtain variables.
			entityVar = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;
			splineVarName = variableCollection.GetEntityIDVariable(splineProperty.PublishableEntityName).Name;

			if (actionName == "Enable")
			{
				// Resets the at-end flag so an earlier end does not trigger the handler straight
				// away on re-enable.
				code.AddLine("{0} := 1", isEnabledVar.Name);
				code.AddLine("{0} := 0", isAtEndVar.Name);
				code.AddLine("SetEntityStatic( {0}, 0 )", entityVar);
				// The callback name is built from the variable name. For example, "splineEnd1"
				// gives "OnsplineEnd1Callback".
				code.AddLine("SetNPCSplineEndFunction({0}, \"On{1}Callback\" )", entityVar, isAtEndVar.Name);
				// The end function is registered before the walk begins, so an immediate end is
				// not missed.
				code.AddLine("SetNPCWalkAlongSpline( {0},  {1} )", entityVar, splineVarName);
				// No completion event is raised here; OnEndReached comes from the loop script.
				code.AddLine("SetEntityFSMState( {0}, \"WalkTo\" )", entityVar);
				
				scriptItems.Add(new ScriptCommand(code.String));
				
                return scriptItems;
			}
			else
			{
				// Only Enable is supported; there is no disable action.
				throw new ApplicationException("Unrecognised action name");
			}
        }

        /// <summary>
        /// Perform logic link.
        /// </summary>
        /// <size>
        /// TSize(logicWires) == TSize(IndexedConnection)
        /// </size>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
			return new LogicNodeSaveData
				(
					Name,
					GetNodeTypeName(),
					this.GetType(),
					Events,
					Actions,
					Properties,
					versionNumber,
					new Point(this.Centre.X, this.Centre.Y),
					backBrush.Color,
					this.BuildIndexedConnections(logicWires)
				);
		}

        /// <summary>
        /// Use to validate data.
        /// </summary>
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
        {
            bool valid;

            valid = true;
            // Both validators always run, so every problem is reported in a single pass.
            valid = NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report) && valid;

            //You should also validate other data in the node, such as 'variables' file references in addition to this
            valid = NodeValidator.IsSplineNameValid(sceneName, splineProperty, this, report) && valid;

            return valid;
        }

        /// <summary>
        /// See LogicNode.GetNodeFamilyType.
        /// </summary>
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.EntityControl;
        }

        public static string GetNodeDescription()
        {
            return "This node is used make a specified entity follow a spline";
        }

        /// <summary>
        /// in this case, i didnt feel that action, or 'listen' was entirely correct
        /// </summary>
        /// <returns>
        /// </returns>
        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Listen;
        }

        /// <summary>
        /// See LogicNode.GetNodeTypeName.
        /// </summary>
        public static string GetNodeTypeName()
        {
            return "Follow spline";
        }
    }
}
