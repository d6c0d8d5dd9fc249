/*
 * Defines a logic node that starts a vertex animation on a chosen scene entity. The entity choice
 * drives the animation list: when the entity name changes, OnEntityNameChanged rebuilds the
 * "Animation" choices from that entity's compiled object and keeps the earlier pick if it is still
 * offered. During export, GetVariableData has to run before GetActionScriptItems, because the
 * script text reads the two integer variables it stores in fields. The "Start" action produces one
 * script command holding three statements, followed by the OnStartAnimation event.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;

using Dratavex.Error;
using Dratavex.IO;

using TalraTec;

using static JalleNix.JourneyExporter;

namespace JalleNix
{
    internal class StartVertexAnimationNode : LogicNode
    {
        #region Private data
        private SelectionProperty vertexAnimationProperty;

        private EntityProperty entityProperty;

        /// <summary>
        /// Both are null until GetVariableData assigns them, and each export call replaces them.
        /// </summary>
        private Variable vertexAnimationIDVariable;
        private Variable modelIDVariable;

        /// <summary>
        /// The animation list starts with only "{None}", selected at index 0, until an entity is
        /// chosen and OnEntityNameChanged fills it.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public StartVertexAnimationNode( LogicDatabase logicDatabase, Point pos, string name )
            : base( logicDatabase, pos, name, 1 )
        {
            Actions.Add( "Start" );
            Events.Add( "OnStartAnimation" );
            entityProperty = new EntityProperty( "Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.VertexAnimationObject } );
            entityProperty.OnEntityNameChanged += OnEntityNameChanged;
            RegisterProperty( entityProperty );
            vertexAnimationProperty = new SelectionProperty( "Animation", new string[] { "{None}" }, 0 );
            RegisterProperty( vertexAnimationProperty );
        }

        /// <summary>
        /// Properties are found by the names "Entity" and "Animation", so these strings must match
        /// the ones registered in the other constructor. The change handler is attached per
        /// instance, so it is subscribed again here.
        /// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public StartVertexAnimationNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
            : base( logicDatabase, savedData )
        {
            entityProperty = ( EntityProperty )GetProperty( "Entity" );
            entityProperty.OnEntityNameChanged += OnEntityNameChanged;
            vertexAnimationProperty = ( SelectionProperty )GetProperty( "Animation" );
        }
        #endregion

        [MethodImpl( MethodImplOptions.NoInlining )]
        void OnEntityNameChanged( string newEntityName )
        {
            // The current selection is saved before the list is cleared, so it can be restored if
            // the new entity offers the same file.
            string selectedVertexAnimation = ( string )( vertexAnimationProperty.SelectionName );
            vertexAnimationProperty.Choices.Clear();

            vertexAnimationProperty.Choices.Add( "{None}" );
            // The index is reset to the "{None}" entry so it stays valid after the clear. If the
            // entity is not found, the list keeps only this entry.
            vertexAnimationProperty.SelectionIndex = 0;

            ObjectData selectedObjectData = null;
            if( MainForm.CurrentSceneFile.ObjectData.ContainsKey( newEntityName ) )
                selectedObjectData = MainForm.CurrentSceneFile.ObjectData[ newEntityName ];

            if( selectedObjectData != null )
            {
                CompiledObjectFile compiledObject = AssetManager.Instance.GetCompiledObject( selectedObjectData.ObjectFilePath );
                foreach( string vertexAnimName in compiledObject.VertexAniamtionFiles )
                {
                    vertexAnimationProperty.Choices.Add( vertexAnimName );
                }

                // For example, if "walk" was selected and the new entity's files are "idle" and
                // "walk", the list becomes {None}, idle, walk and the index is restored to 2.
                // Otherwise it stays at 0.
                if( vertexAnimationProperty.Choices.Contains(selectedVertexAnimation) )
                    vertexAnimationProperty.SelectionIndex = vertexAnimationProperty.Choices.IndexOf( selectedVertexAnimation );
            }
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override void GetVariableData( Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
        {
            // Both variables start at 0. They are kept in fields so the "Start" script can name
            // them.
            vertexAnimationIDVariable = variableCollection.AddIntVariable( "vertAnimID1", 0 );
            modelIDVariable = variableCollection.AddIntVariable( "modelID1", 0 );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override ScriptItemCollection GetActionScriptItems( Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
        {
	        ScriptItemCollection scriptItems = new ScriptItemCollection();
	        // The ID variable is looked up by the publishable entity name, while the scene's
	        // object data below is indexed by EntityName.
	        Variable entityIDVariable = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName);

	        string entityIDVar = entityIDVariable.Name;

	        if(actionName == "Start")
	        {
		        StringBuilder sb = new StringBuilder();

		        // Indexing directly assumes the entity exists in the current scene. A missing key
		        // throws here.
		        ObjectData selectedObjectData = MainForm.CurrentSceneFile.ObjectData[entityProperty.EntityName];

		        CompiledObjectFile compiledObject = AssetManager.Instance.GetCompiledObject(selectedObjectData.ObjectFilePath);

		        // For example, object guid G with the selection "Anims/wave.vanim" gives
		        // "Models/Objects/G/wave", because the directory and extension are dropped.
		        string vertexAnimName = string.Format("Models/Objects/{0}/{1}", compiledObject.ObjectGuid, Path.GetFileNameWithoutExtension((string)vertexAnimationProperty.SelectionName));

		        sb.AppendLine(string.Format("{0} := GetVertexAnimation( \"{1}\" )", vertexAnimationIDVariable.Name, vertexAnimName ));

		        sb.AppendLine(string.Format("{0} := GetEntityModel( {1} )", modelIDVariable.Name, entityIDVar));

		        sb.AppendLine(string.Format("SetModelVertexAnimation( {0}, {1} )", modelIDVariable.Name, vertexAnimationIDVariable.Name));

		        // The three statements go into a single command, and the event item follows it, so
		        // the event comes after the animation is set on the model.
		        scriptItems.Add(new ScriptCommand( sb.ToString() ));

		        scriptItems.Add( new ScriptEvent( this, "OnStartAnimation" ) );

		        return scriptItems;
	        }
	        else 
		        throw new ApplicationException( "Unrecognised action name" );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public void EntityChanged()
        {
            // Entities whose file ends in ".object", or compiled objects with no vertex animation
            // files, are reset to "{None}". Any other extension leaves the node unchanged.
            ObjectData selectedObjectData = MainForm.CurrentSceneFile.ObjectData[ entityProperty.EntityName ];
            string extension = Path.GetExtension( selectedObjectData.ObjectFilePath );

            if( extension == ".object" )
            {
                entityProperty.EntityName = "{None}";
            }
            else if( extension == ".compiledobject" )
            {
                CompiledObjectFile compiledObject = AssetManager.Instance.GetCompiledObject( selectedObjectData.ObjectFilePath );
                if( compiledObject.VertexAniamtionFiles.Count > 0 )
                {
                    // When the current selection is not among the object's files, the choice list
                    // is rebuilt. A "{None}" selection is never among them, so it always triggers
                    // a rebuild.
                    if( !compiledObject.VertexAniamtionFiles.Contains( vertexAnimationProperty.SelectionName ) )
                    {
                        OnEntityNameChanged( entityProperty.EntityName );
                    }
                }
                else
                {
                    entityProperty.EntityName = "{None}";
                }
            }
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override LogicNodeSaveData BuildSaveData( IEnumerable<Wire> logicWires )
        {
            return new LogicNodeSaveData( Name, GetNodeTypeName(), GetType(), Events, Actions, Properties, versionNumber, new Point( Centre.X, Centre.Y ), backBrush.Color, BuildIndexedConnections( logicWires ) );

        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override bool Validate( Platform platform, string sceneName, IReport report )
        {
            //validation has passed by default
            bool passed = true;

            // Both checks run even when the first one fails, so the report collects every problem.
            if( !NodeValidator.IsEntityNameValid( sceneName, entityProperty, this, report ) )
            {
                passed = false;
            }

            if( !NodeValidator.IsEntityVertexAnimationRefValid( sceneName, entityProperty, vertexAnimationProperty, this, report ) )
            {
                passed = false;
            }

            //return whether validation process passed or not
            return passed;
        }

        #region Public static events
        [MethodImpl( MethodImplOptions.NoInlining )]
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public static string GetNodeDescription()
        {
            return ( "This node is used to start a vertex animation on the specified object." );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public static string GetNodeTypeName()
        {
            return ( "Start vertex animation" );
        }

        /// <summary>
        /// The setter writes straight through to the entity property.
        /// </summary>
        public string EntityName
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return entityProperty.EntityName;
            }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                entityProperty.EntityName = value;
            }
        }

        public string VertexAnimationFileName
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return vertexAnimationProperty.SelectionName;
            }
        }

        #endregion
    }
}
