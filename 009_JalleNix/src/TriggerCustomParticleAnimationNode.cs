/*
 * Describes a logic-graph node that, at export time, writes script text to emit particles at an
 * entity's or marker's position. One constructor registers the "Start" action, the "OnComplete"
 * event and five properties. The other constructor finds those same properties again by name in
 * saved data. GetVariableData must run before GetLoopScriptItems or GetActionScriptItems, because
 * both use the names of the three variables it creates. "Start" emits one burst, arms the emitter
 * and fires OnComplete straight away. While the emitter is armed, the loop script emits further
 * bursts at the chosen frequency until the duration runs out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TalraTec;
using Dratavex.IO;
using Dratavex.Utils;
using Dratavex.Error;

namespace JalleNix
{
    #region Logic Node
    public class TriggerCustomParticleAnimationNode : LogicNode
    {
        private EntityProperty entityProperty;
        private ParticleAnimationProperty particleProperty;
        private FloatOrVariableProperty frequencyProperty;
        private IntOrVariableProperty particlesNumberProperty;
        private FloatOrVariableProperty durationProperty;

        /// <summary>
        /// Null until GetVariableData assigns them. emitVar acts as the on/off flag, lifeVar counts
        /// the seconds since Start, and timeSinceEmitVar counts the seconds since the last burst.
        /// </summary>
        private Variable emitVar = null;
        private Variable timeSinceEmitVar = null;
        private Variable lifeVar = null;

        public TriggerCustomParticleAnimationNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Start");
            Events.Add("OnComplete");
            // The property names given here are the keys the loading constructor passes to
            // GetProperty, so the two constructors must use the same strings.
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Marker, EntityProperty.AllowedType.Object, EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter });
            RegisterProperty(entityProperty);
            particleProperty = new ParticleAnimationProperty("Particle Animation", "{None}");
            RegisterProperty(particleProperty);
            frequencyProperty = new FloatOrVariableProperty("Frequency");
            RegisterProperty(frequencyProperty);
            particlesNumberProperty = new IntOrVariableProperty("Number of Particles");
            RegisterProperty(particlesNumberProperty);
            durationProperty = new FloatOrVariableProperty("Duration");
            RegisterProperty(durationProperty);
        }

        /// <summary>
        /// Each cast throws if the saved property with that name has a different type.
        /// </summary>
        public TriggerCustomParticleAnimationNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            entityProperty = (EntityProperty)GetProperty("Entity");
            particleProperty = (ParticleAnimationProperty)GetProperty("Particle Animation");
            frequencyProperty = (FloatOrVariableProperty)GetProperty("Frequency");
            particlesNumberProperty = (IntOrVariableProperty)GetProperty("Number of Particles");
            durationProperty = (FloatOrVariableProperty)GetProperty("Duration");
        }

        public override void GetVariableData( JourneyExporter.Platform platform,
                                              VariableCollection variableCollection,
                                              LogicDatabase flattenedDatabase )
        {
            // Adds the node's three runtime variables, each starting at 0. The script builders
            // later use the Name each returned variable reports.
            timeSinceEmitVar = variableCollection.AddFloatVariable( "timeSinceEmit", 0 );
            emitVar = (Variable)variableCollection.AddIntVariable( "emitParticles", 0 );
            lifeVar = (Variable)variableCollection.AddFloatVariable( "particleLife", 0 );
        }

        public override ScriptItemCollection GetLoopScriptItems( JourneyExporter.Platform platform, 
                                                                 VariableCollection variableCollection,
                                                                 LogicDatabase flattenedDatabase )
        {           
            ScriptItemCollection scriptItems = new ScriptItemCollection();

            // Looks up the script variable that holds the ID of the chosen particle animation.
            string particleAnimationName = variableCollection.GetParticleAnimationIDVariable( particleProperty.PublishName ).Name;

            HierarchicalStringBuilder builder = new HierarchicalStringBuilder();
            // Everything below runs only while the emit flag is non-zero, which "Start" sets to 1.
            builder.AddLine( "if {0}", emitVar.Name );
            builder.AddLine( "{" );
            builder.IncreaseIndent();

            builder.AddLine( "{0} := {0} + timeStep", lifeVar.Name );
            string time = variableCollection.GetFloatOrVariableValue( durationProperty );
            // Reading Duration as 0 means never stop. For example, with Duration 2.5 the flag is
            // cleared on the first step where the accumulated life goes above 2.5.
            builder.AddLine( "if {0} > {1} and {1} != 0", lifeVar.Name, time );
            builder.AddLine( "{" );
            builder.IncreaseIndent();
            builder.AddLine( "{0} := 0", emitVar.Name );
            builder.DecreaseIndent();
            builder.AddLine( "}" );

            time = variableCollection.GetFloatOrVariableValue( frequencyProperty );
            // A frequency of 0 or less skips repeated bursts, leaving only the single burst that
            // Start emits.
            builder.AddLine( "if {0} > 0.0", time );
            builder.AddLine( "{" );
            builder.IncreaseIndent();
            // The interval between bursts is 1/Frequency seconds. For example, with Frequency 4 a
            // burst fires once timeSinceEmit goes above 0.25.
            builder.AddLine( "if {0} > 1.0 / {1:F2}", timeSinceEmitVar.Name, time );
            builder.AddLine( "{" );
            builder.IncreaseIndent();
            builder.AddLine( "{0} := 0", timeSinceEmitVar.Name );
            // These globals, together with the translation copied into g_particleTranslation, set
            // up the EmitParticles call that follows.
            builder.AddLine( "g_particleAnimation := {0}", particleAnimationName );
            builder.AddLine( "g_particleBillboard := g_glow1Billboard" );
            builder.AddLine( "g_particleDamping := 1" );
            // Writes the source position into g_authoringTempVector, which the next line copies
            // into g_particleTranslation.
            builder.AddLine( GetTranslationString( variableCollection ) );
            builder.AddLine( "CopyVector3( g_particleTranslation, g_authoringTempVector )" );
            string particleCount = variableCollection.GetIntOrVariableValue( particlesNumberProperty );
            builder.AddLine( "EmitParticles( {0}, 0 )", particleCount );
            builder.DecreaseIndent();
            builder.AddLine( "}" );
            builder.DecreaseIndent();
            builder.AddLine( "}" );

            // The counter is advanced after the check, so the first interval is counted from the 0
            // that Start writes.
            builder.AddLine( "{0} := {0} + timeStep", timeSinceEmitVar.Name );
            builder.DecreaseIndent();            
            builder.AddLine( "}" );            
            scriptItems.Add( new ScriptCommand( builder.String ) );
            
            return scriptItems;
        }


        public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, 
                                                                   string actionName, 
                                                                   VariableCollection variableCollection,
                                                                   LogicDatabase flattenedDatabase )
        {
            ScriptItemCollection scriptItems = new ScriptItemCollection();

            string particleAnimationName = variableCollection.GetParticleAnimationIDVariable( particleProperty.PublishName ).Name;
            
            // "Start" is the only action this node registers; any other name throws.
            if ( actionName == "Start" )
            {
                HierarchicalStringBuilder builder = new HierarchicalStringBuilder();
                // Arms the loop script and resets both timers before emitting the first burst
                // straight away.
                builder.AddLine( "{0} := 1", emitVar.Name );
                builder.AddLine( "{0} := 0", lifeVar.Name );
                builder.AddLine( "{0} := 0", timeSinceEmitVar.Name, 1.0f / frequencyProperty.Value + 1.0f );
                builder.AddLine( "g_particleAnimation := {0}", particleAnimationName );
                builder.AddLine( "g_particleBillboard := g_glow1Billboard" );
                builder.AddLine( GetTranslationString( variableCollection ) );
                builder.AddLine( "CopyVector3( g_particleTranslation, g_authoringTempVector )" );
                string particleCount = variableCollection.GetIntOrVariableValue( particlesNumberProperty );
                builder.AddLine( "EmitParticles( {0}, 0 )", particleCount );

                scriptItems.Add( new ScriptCommand( builder.String ) );
                // OnComplete is queued right after the start-up burst. It does not wait for the
                // duration to end.
                scriptItems.Add( new ScriptEvent( this, "OnComplete" ) );
            }
            else
            {
                throw new System.ApplicationException( "Unrecognised action name" );
            }

            return scriptItems;
        }

        /// <summary>
        /// If the entity name is a marker in the current scene file, the script copies that
        /// marker's stored position. Otherwise it asks for the entity's translation at runtime
        /// using its ID variable. Both forms write into g_authoringTempVector and end with CRLF.
        /// </summary>
        private string GetTranslationString( VariableCollection variableCollection )
        {
            string translationString = "";

            if ( MainForm.CurrentSceneFile.MarkerData.ContainsKey( entityProperty.EntityName ) )
            {
                translationString = string.Format( "CopyVector3( g_authoringTempVector, {0} )\r\n", variableCollection.GetMarkerPositionVariable( entityProperty.EntityName ).Name );
            }
            else
            {
                string entityIDString = variableCollection.GetEntityIDVariable( entityProperty.PublishableEntityName ).Name;
                translationString = string.Format( "GetEntityTranslation( {0}, g_authoringTempVector )\r\n", entityIDString );
            }

            return translationString;
        }

        /// <summary>
        /// Saves the node's name, type, events, actions, properties, centre, colour and wire
        /// connections. The loading constructor reads these saved properties back by name.
        /// </summary>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            return new LogicNodeSaveData(this.Name, GetNodeTypeName(), this.GetType(),
                Events, Actions, Properties, versionNumber,
                new Point(this.Centre.X, this.Centre.Y), this.backBrush.Color, this.BuildIndexedConnections(logicWires));
        }

        /// <summary>
        /// Both checks run even if the first one fails, so each problem is reported. Frequency,
        /// particle count and duration are not checked here.
        /// </summary>
        public override bool Validate( JourneyExporter.Platform platform, string sceneName, IReport report )
        {
            bool result = true;

            if ( !NodeValidator.IsEntityNameValid( sceneName, entityProperty, this, report ) )
            {
                result = false;
            }

            if ( !NodeValidator.IsParticleAnimationValid( sceneName, particleProperty, this, report ) )
            {
                result = false;
            }

            return result;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        public static string GetNodeDescription()
        {
            // Shown to the user as the node's description; it records the rule that a duration of
            // 0 runs forever.
            return "Triggers a particle animation. A duration value of 0 represents an infinite duration.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Trigger particle animation";
        }
    }
    #endregion
}
