/*
 * Adds a character entity to a scene as an undoable command. DoImpl marks the scene dirty,
 * attaches the entity to the scene graph when the mode asks for it, and rebuilds the octree. It
 * then stores the display name in the scene file's string table and registers a new
 * SelrovelCharacterData under the entity name. UndoImpl removes each of these and resets the
 * selected node details. The display name is created from the current locale only on the first
 * DoImpl, and the cached string object is re-added on each redo.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;
using Dratavex.Engine;
using Dratavex.IO;

namespace JalleNix.Commands
{
    public class AddSelrovelCharacterCommand : BaseCommand
    {
        private SceneGraph sceneGraph = null;
        private MainForm mainForm = null;
        private LearningJourneyFile journeyFile = null;
        private SceneFile sceneFile = null;
        private EntityConstructionData constructionData = null;
        private CreationMode creationMode = CreationMode.None;
        private SelrovelCharacterData newCharacterData = null;
        /// <summary>
        /// Set by the first DoImpl; it selects re-adding displayNameString over creating a fresh
        /// locale string.
        /// </summary>
        private bool redo = false;
        private LocalisedString displayNameString = null;

        public AddSelrovelCharacterCommand(SceneGraph sceneGraph, MainForm mainForm, LearningJourneyFile journeyFile,
            SceneFile sceneFile, EntityConstructionData constructionData, CreationMode creationMode)
        {
            this.sceneGraph = sceneGraph;
            this.constructionData = (EntityConstructionData)constructionData.Clone();
            this.mainForm = mainForm;
            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;
            this.creationMode = creationMode;
        }

        protected override void DoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);

            // Inform the scene graph about the character addition.
            if(creationMode == CreationMode.AddToSceneGraph)
                sceneGraph.AddChild(constructionData.Entity);

            sceneGraph.RebuildOctree();

            // Add Locale String to String Table, and Create Entity String Table to Store the Guid.
            Guid displayNameGuid;
            if (redo)
                displayNameGuid = sceneFile.LocalisedStringTable.AddLocalisedString(displayNameString);
            else
            {
                displayNameGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, constructionData.EntityDisplayName);
                // Caches the new string object so that a redo after UndoImpl, which removes it by
                // Guid, can add the same object back.
                displayNameString = sceneFile.LocalisedStringTable.GetLocalisedString(displayNameGuid);
            }

            redo = true;

            newCharacterData = new SelrovelCharacterData(constructionData.EntityPathName, displayNameGuid,
                constructionData.EntityIsCollidable, constructionData.EntityIsVisible, constructionData.RadarDisplay,
                constructionData.InteractionDistance);

            MainForm.CurrentSceneFile.SelrovelCharacterData.Add(constructionData.EntityName, newCharacterData);

            // Forces the entity back into the graph on redo, since UndoImpl removes it from the
            // graph whatever the starting mode.
            creationMode = CreationMode.AddToSceneGraph;
        }

        protected override void UndoImpl()
        {
            // Mark the scene as dirty.
            mainForm.MarkCurrentSceneDirty(true);

            // Remove the string data.
            sceneFile.LocalisedStringTable.RemoveLocalisedString(newCharacterData.DisplayNameStringGuid);

            // Remove the Entity from the Scene.
            sceneGraph.RemoveChild(constructionData.Entity);

            // Rebuild the Octree.
            sceneGraph.RebuildOctree();

            // Remove the character data.
            MainForm.CurrentSceneFile.SelrovelCharacterData.Remove(constructionData.EntityName);

            // Reset the Selected Node Details.
            MainForm.TheMainForm.ResetSelectedNodeDetails();
        }

        /// <summary>
        /// Nested here, so it is a separate type from the billboard command's CreationMode enum of
        /// the same name.
        /// </summary>
        public enum CreationMode
        {
            None,
            AddToSceneGraph
        };
    }
}
