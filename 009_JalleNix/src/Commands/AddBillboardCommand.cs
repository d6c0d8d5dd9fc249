/*
 * Adds a billboard entity to a scene as an undoable command. DoImpl marks the scene dirty,
 * attaches the entity to the scene graph when the mode asks for it, and rebuilds the octree. It
 * then puts three localised strings (display name, description, inventory description) into the
 * scene file's string table and registers a new BillboardData under the entity name. UndoImpl
 * reverses each step and resets the selected node details. The first DoImpl creates the strings in
 * the journey's current locale and keeps the resulting objects, so each later DoImpl, run as a
 * redo, re-adds those same objects.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;
using Dratavex.Engine;
using Dratavex.IO;

namespace JalleNix.Commands
{
    class AddBillboardCommand : BaseCommand
    {
        /// <summary>
        /// Enum to determine how this node will be created, or how this node was created.
        /// </summary>
        public enum CreationMode
        {
            /// <summary>
            /// Undefined creation method.
            /// </summary>
            None,

            /// <summary>
            /// Added the Node directly into the current SceneGraph.
            /// </summary>
            AddToSceneGraph,
        };

        private SceneGraph sceneGraph = null;
        private EntityConstructionData constructionData = null;
        private MainForm mainForm = null;
        private LearningJourneyFile journeyFile = null;
        private SceneFile sceneFile = null;
        private CreationMode creationMode = CreationMode.None;
        private BillboardData newBillboardData = null;
        /// <summary>
        /// False until the first DoImpl finishes; afterwards DoImpl re-adds the cached strings
        /// below rather than creating new ones.
        /// </summary>
        private bool redo = false;

        private LocalisedString displayNameString = null;
        private LocalisedString descriptionString = null;
        private LocalisedString inventoryDescriptionString = null;

        public AddBillboardCommand(SceneGraph sceneGraph, MainForm mainForm, LearningJourneyFile journeyFile,
          SceneFile sceneFile, EntityConstructionData constructionData, CreationMode creationMode)
        {
            this.sceneGraph = sceneGraph;
            // Keeps a clone instead of the caller's object, so edits the caller makes afterwards
            // do not change what a redo replays.
            this.constructionData = (EntityConstructionData)constructionData.Clone();
            this.mainForm = mainForm;
            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;
            this.creationMode = creationMode;
        }

        protected override void DoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);

            // Inform the scene graph about the movie billboard addition.
            if (creationMode == CreationMode.AddToSceneGraph)
                sceneGraph.AddChild(constructionData.Entity);

            // Rebuilt whether or not AddChild ran, keeping the octree in step with the graph's
            // current children.
            sceneGraph.RebuildOctree();

            // Add Locale String to String Table, and Create Entity String Table to Store the Guid.
            Guid displayNameGuid;
            Guid descriptionGuid;
            Guid inventoryDescriptionGuid;

            if (redo)
            {
                displayNameGuid = sceneFile.LocalisedStringTable.AddLocalisedString(displayNameString);
                descriptionGuid = sceneFile.LocalisedStringTable.AddLocalisedString(descriptionString);
                inventoryDescriptionGuid = sceneFile.LocalisedStringTable.AddLocalisedString(inventoryDescriptionString);
            }
            else
            {
                displayNameGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, constructionData.EntityDisplayName);
                descriptionGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, constructionData.EntityDescription);
                inventoryDescriptionGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, constructionData.EntityInventoryDescription);

                // Caches the string objects just created; UndoImpl removes them from the table by
                // Guid, and the redo branch above puts these same objects back.
                displayNameString = sceneFile.LocalisedStringTable.GetLocalisedString(displayNameGuid);
                descriptionString = sceneFile.LocalisedStringTable.GetLocalisedString(descriptionGuid);
                inventoryDescriptionString = sceneFile.LocalisedStringTable.GetLocalisedString(inventoryDescriptionGuid);

            }

            redo = true;

            // Rebuilt on each Do with the Guids returned above; UndoImpl reads the string Guids
            // from this object, so UndoImpl needs a prior DoImpl.
            newBillboardData = new BillboardData(constructionData.EntityPathName, displayNameGuid, descriptionGuid, inventoryDescriptionGuid,
                constructionData.EntityIsCollidable, constructionData.EntityIsVisible, constructionData.RadarDisplay, constructionData.VideoResourceGuid,
                constructionData.InteractionDistance);

            MainForm.CurrentSceneFile.BillboardData.Add(constructionData.EntityName, newBillboardData);
            // UndoImpl always removes the entity from the graph, so later redos must add it back.
            // Example: created with None, the first Do skips AddChild, Undo removes the entity,
            // and the next Do adds it again.
            creationMode = CreationMode.AddToSceneGraph;
        }

        protected override void UndoImpl()
        {
            // Mark the scene as dirty.
            mainForm.MarkCurrentSceneDirty(true);

            // Remove the string data.
            sceneFile.LocalisedStringTable.RemoveLocalisedString(newBillboardData.DisplayNameStringGuid);
            sceneFile.LocalisedStringTable.RemoveLocalisedString(newBillboardData.DescriptionStringGuid);
            sceneFile.LocalisedStringTable.RemoveLocalisedString(newBillboardData.InventoryDescriptionStringGuid);

            // Remove the Entity from the Scene.
            sceneGraph.RemoveChild(constructionData.Entity);

            // Rebuild the Octree.
            sceneGraph.RebuildOctree();

            // Remove the billboard data.
            MainForm.CurrentSceneFile.BillboardData.Remove(constructionData.EntityName);

            // Reset the Selected Node Details.
            MainForm.TheMainForm.ResetSelectedNodeDetails();
        }
    }
}
