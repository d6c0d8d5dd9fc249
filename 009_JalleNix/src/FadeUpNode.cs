/*
 * Generates script for a logic node that fades the screen in from a solid overlay colour. The
 * StartFade action writes script that paints the overlay in the chosen colour at full alpha,
 * starts an overlay fade over the Duration value, and sets an int flag to 1. While the flag is
 * set, the per-loop script polls the overlay alpha. Once alpha reaches 0 it clears the flag and
 * fires OnFadeComplete. Both script methods read the flag variable's name, so GetVariableData must
 * run before either of them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TalraTec;
using Dratavex.Error;
using Dratavex.Utils;
using Dratavex.IO;
using System.Windows.Forms;

namespace JalleNix
{
    public class FadeUpNode : LogicNode
    {
        private ColourProperty colourProperty;
        private FloatProperty durationProperty;
        /// <summary>
        /// Only GetVariableData assigns this field, so it stays null until that call, and script
        /// generation before it throws a NullReferenceException.
        /// </summary>
        private Variable isActiveVar;

        /// <summary>
        /// Builds a fresh node with one action and one event. The saved-data constructor looks
        /// these properties up by the names "Colour" and "Duration", so renaming one breaks loading
        /// of saved nodes.
        /// </summary>
        public FadeUpNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("StartFade");
            Events.Add("OnFadeComplete");
            colourProperty = new ColourProperty { Name = "Colour", Colour = Color.Black, CustomDraw = true };
            RegisterProperty(colourProperty);
            durationProperty = new FloatProperty("Duration", 1.0f, 0.0f, 60.0f);
            RegisterProperty(durationProperty);
        }

        public FadeUpNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            // Only re-binds the fields to properties already held by the node; a property stored
            // under one of these names with another type throws InvalidCastException.
            colourProperty = (ColourProperty)GetProperty("Colour");
            durationProperty = (FloatProperty)GetProperty("Duration");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void GetVariableData(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            // Every instance requests the same name, fadeUpActive1. It starts at 0, so the loop
            // script stays idle until StartFade runs.
            isActiveVar = variableCollection.AddIntVariable("fadeUpActive1", 0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetLoopScriptItems(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection sic = new ScriptItemCollection();

            HierarchicalStringBuilder scb = new HierarchicalStringBuilder();

            // The script is emitted in two chunks around the event. This first chunk opens both if
            // blocks and clears the flag, so the OnFadeComplete script that follows sits inside
            // them. That script runs once, on the first loop where alpha has reached 0.
            scb.AddLine("if {0}", isActiveVar.Name);
            scb.AddLine("{");
            scb.IncreaseIndent();
            // if fade up has finished then allow the fade up node to do it's thing
            scb.AddLine("if GetOverlayAlpha() = 0");
            scb.AddLine("{");
            scb.IncreaseIndent();
            scb.AddLine("{0} := 0", isActiveVar.Name);

            sic.Add(new ScriptCommand(scb.String));
            sic.Add(new ScriptEvent(this, "OnFadeComplete"));

            // The builder is reused to close the inner block one level in and then the outer
            // block, matching the two braces opened above.
            scb.Reset();
            scb.IncreaseIndent();
            scb.AddLine("}");
            scb.DecreaseIndent();
            scb.AddLine("}");

            sic.Add(new ScriptCommand(scb.String));

            return sic;	
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection sic = new ScriptItemCollection();

            if (actionName == "StartFade")
            {
                HierarchicalStringBuilder scb = new HierarchicalStringBuilder();

                Color colour = colourProperty.Colour;
                // Channels are scaled from 0–255 to 0–1; for example, R=255 gives 1.0 and R=51
                // gives 0.2, and the default black gives 0, 0, 0.
                float r = ((float)colour.R) / 255.0f;
                float g = ((float)colour.G) / 255.0f;
                float b = ((float)colour.B) / 255.0f;

                scb.AddLine("SetOverlayColour( {0}, {1}, {2} )", r, g, b);
                // Alpha 1.0 covers the screen fully before the fade starts. The flag is set last,
                // so the loop only watches for alpha 0 once the fade has begun.
                scb.AddLine("SetOverlayAlpha( 1.0 )");
                scb.AddLine("SetOverlayFadeUp( {0} )", durationProperty.Value);
                scb.AddLine("{0} := 1", isActiveVar.Name);

                sic.Add(new ScriptCommand(scb.String));
            }
            else
            {
                // StartFade is the only registered action, so any other name throws.
                throw new ApplicationException("Unrecognised action name");
            }

            return sic;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // The saved type name comes from GetNodeTypeName, and the node's centre is stored as
            // its position.
            return new LogicNodeSaveData(
                Name,
                FadeUpNode.GetNodeTypeName(),
                this.GetType(),
                Events,
                Actions,
                this.Properties,
                versionNumber,
                new Point(Centre.X, Centre.Y),
                backBrush.Color,
                BuildIndexedConnections(logicWires)
                );
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report)
        {
            // No checks are made; this reports nothing and always returns true.
            bool result = true;

            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetNodeDescription()
        {
            return "This node is used to fade the screen up from a previous 'fade down'.";
        }

        public ColourProperty ColourProperty
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return colourProperty; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { colourProperty = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Listen;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetNodeTypeName()
        {
            return "Fade up";
        }
    }
}
