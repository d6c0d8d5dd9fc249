/*
 * Defines a logic node whose Enable action picks one of its outgoing wires at random and fires
 * only that wire's event. GetActionScriptItems emits a random-number declaration and an if/elseif
 * chain with one branch per wire, and renames each wire's event to match its branch.
 * PostLoopScriptItemResolved later sets those names back to a shared one. A static counter gives
 * each generated random variable its own numbered name. BuildSaveData packs the node's state so
 * the loading constructor can restore it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dratavex.Asset;
using Dratavex.Resource;
using Dratavex.Utils;
using Dratavex.IO;

using Dratavex.Engine;
using Dratavex.Error;

using TalraTec;

namespace JalleNix
{
  public class RandomEventNode : LogicNode
  {
    //
    // Internal attributes
    //

    private static int nextID;

    /// <summary>
    /// The counter is shared by every instance, so ids rise across all random-event nodes; the
    /// first call returns 1.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static int GetNextID()
    { nextID++; return nextID; }

    int Id = GetNextID();

    //
    // RandomEventNode Methods
    //

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public RandomEventNode(LogicDatabase logicDatabase, System.Drawing.Point pos, string name)
      : base(logicDatabase, pos, name, 1)
    {
      // Only a freshly placed node registers its action and event here; the loading constructor
      // takes them from the saved data.
      Actions.Add("Enable");
      Events.Add("OnRandomEvent");
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public RandomEventNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
      : base(logicDatabase, savedData)
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
    {
      ScriptItemCollection scriptItems = new ScriptItemCollection();

      if (actionName == "Enable")
      {
        HierarchicalStringBuilder hsb = new HierarchicalStringBuilder();

        // A new id is drawn on every generation, so each call declares a differently numbered
        // variable.
        Id = GetNextID();

        // With no outgoing wires nothing is written, and an empty collection is returned.
        if (OutgoingWireCount > 0)
        {
          //
          // Write out the selection script
          //

          hsb.AddLine("integer g_randomEvent{0} := RandomInteger( 0, {1} )", Id, OutgoingWireCount);

          int n = 0;

          foreach (LogicWire wire in OutgoingWires)
          {
            string line = "";

            if (n == 0)
              line += "if ";
            else
              line += "elseif ";

            line += string.Format("g_randomEvent{0} = {1}", Id, n);

            hsb.AddLine(line);
            hsb.AddLine("{");
            hsb.IncreaseIndent();

            // The builder is not reset before the first branch, so the first command holds the
            // declaration together with the first if line and its opening brace.
            scriptItems.Add(new ScriptCommand(hsb.String));

            string name = "DoRandomEvent" + n;

            // Renaming the wire ties it to this branch's event, so only the wire whose index was
            // drawn is fired.
            wire.EventName = name;

            scriptItems.Add(new ScriptEvent(this, name));

            hsb.Reset();

            hsb.AddLine("}");

            scriptItems.Add(new ScriptCommand(hsb.String));

            hsb.Reset();

            n++;
          }
        }
      }
      else
        throw new ApplicationException("Unrecognised action name");

      return scriptItems;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void PostLoopScriptItemResolved()
    {
      foreach (LogicWire wire in OutgoingWires)
      {
        // Puts every wire back on the shared name once the per-index names have been used.
        wire.EventName = "DoRandomEvent";
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override LogicNodeSaveData BuildSaveData(IEnumerable<TalraTec.Wire> logicWires)
    {
      return new LogicNodeSaveData(
        Name,
        GetNodeTypeName(),
        this.GetType(),
        Events,
        Actions,
        Properties,
        versionNumber,
        new System.Drawing.Point(Centre.X, Centre.Y),
        backBrush.Color,
        BuildIndexedConnections(logicWires));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool Validate(JourneyExporter.Platform platform, string sceneName, IReport report)
    {
      bool isValid = true;
      return isValid;
    }

    //
    // Static Methods
    //

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static NodeFamily.Type GetNodeFamilyType()
    {
      return NodeFamily.Type.PureLogic;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetNodeDescription()
    {
      return "This node is used to fire a random event. Only one event will be fired.";
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static LogicNode.ActionType GetNodeActionType()
    {
      return LogicNode.ActionType.Control;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetNodeTypeName()
    {
      return "Random event";
    }
  }
}
