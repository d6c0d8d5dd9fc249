/*
 * Defines a cut-scene logic node that points a chosen camera at a chosen entity. When its single
 * "Select" action fires, it emits one script command that makes the camera look at the target,
 * followed by its "OnComplete" event. The two entity properties are created and registered by the
 * editor constructor, or fetched by name from saved data by the loading constructor. They are read
 * again at export and validation time. Save data and the static type metadata complete the node's
 * contract with the logic editor.
 */
using System;
using System.Collections.Generic;
using TalraTec;
using Dratavex.IO;
using Dratavex.Resource;
using Dratavex.Error;
using static JalleNix.JourneyExporter;
using System.Drawing;
using System.Runtime.CompilerServices;
using Dratavex.Utils;

namespace JalleNix
{
    class CameraLookAtNode : LogicNode
    {
        /// <summary>
        /// The camera to turn. At export it is resolved through the camera-override ID variables,
        /// not the ordinary entity ID variables.
        /// </summary>
        private EntityProperty cameraProperty;
        private EntityProperty entityProperty;

        public CameraLookAtNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Select");
            Events.Add("OnComplete");
            // The camera slot accepts only camera entities, while the target slot below accepts
            // several entity kinds, including the player.
            cameraProperty = new EntityProperty("Camera", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Camera });
            RegisterProperty(cameraProperty);
            entityProperty = new EntityProperty("Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter, EntityProperty.AllowedType.Object, EntityProperty.AllowedType.Marker, EntityProperty.AllowedType.PlayerEntity });
            RegisterProperty(entityProperty);
        }

        /// <summary>
        /// Rebuilds from saved data, so the property names "Camera" and "Entity" here must match
        /// those registered in the other constructor, or the casts receive whatever GetProperty
        /// returns for a missing name.
        /// </summary>
        public CameraLookAtNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            cameraProperty = (EntityProperty)GetProperty("Camera");
            entityProperty = (EntityProperty)GetProperty("Entity");
        }


        //--------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection items = new ScriptItemCollection();

            switch (actionName)
            {
                case "Select":
                {
                    string toEntity;
                    string fromEntity;

                    // "Player" is matched by name and mapped to the fixed script identifier
                    // playerEntity instead of a looked-up ID variable. Any other name must have an
                    // entity ID variable in the collection.
                    if( entityProperty.PublishableEntityName == "Player" )
                    {
                        toEntity = "playerEntity";
                    }
                    else
                    {
                        toEntity = variableCollection.GetEntityIDVariable(entityProperty.PublishableEntityName).Name;
                    }

                    // The camera side always goes through the camera-override lookup, whatever
                    // camera is chosen.
                    fromEntity = variableCollection.GetCameraOverrideIDVariable(cameraProperty.PublishableEntityName).Name;

                    // Source comes first and target second, for example SetEntityToLookAt( camVar,
                    // playerEntity ).
                    items.Add(new ScriptCommand(string.Format("SetEntityToLookAt( {0}, {1} )\r\n", fromEntity, toEntity)));
                    // The event item follows the command, so any nodes wired to OnComplete are
                    // emitted after the look-at call.
                    items.Add(new ScriptEvent(this, "OnComplete"));
                }
                    break;

                default:
                    // Only "Select" is handled; any other action name stops export with an
                    // exception.
                    throw new ApplicationException("Unrecognised action name");
            }

            return items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // Persists name, type name, events, actions, properties, version, centre position,
            // background colour and wire connections; the loading constructor relies on the
            // properties stored here.
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), Events, Actions, this.Properties,
                                         versionNumber,
                                         new Point(Centre.X, Centre.Y), backBrush.Color,
                                         BuildIndexedConnections(logicWires));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate(Platform platform, string sceneName, IReport report)
        {
            // Both checks run even if the first fails, so the report can list a bad camera and a
            // bad target in one pass.
            bool validated = true;

            if (NodeValidator.IsEntityNameValid(sceneName, cameraProperty, this, report) == false)
            {
                validated = false;
            }

            if (NodeValidator.IsEntityNameValid(sceneName, entityProperty, this, report) == false)
            {
                validated = false;
            }

            return validated;
        }

        /// <summary>
        /// Exposes only the camera property; the target property has no public accessor here.
        /// </summary>
        public EntityProperty CameraEntity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return cameraProperty; }
        }

        //--------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NodeFamily.Type GetNodeFamilyType()
        {
            // Places the node in the cut-scene family of the editor's node catalogue.
            return NodeFamily.Type.CutScene;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeDescription()
        {
            return "This node is used to pan the specified camera so it is looking at the specified entity.";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNodeTypeName()
        {
            return "Camera look at";
        }
    }
}
