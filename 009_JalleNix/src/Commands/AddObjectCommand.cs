/*
 * Implements an undoable editor command that adds an entity to a scene. The entity goes into the
 * scene graph, its three text fields become localised strings in the scene's string table, and an
 * ObjectData entry keyed by the entity name is added to the current scene file. UndoImpl reverses
 * each step, and strings saved on the first DoImpl let later runs restore the same text.
 */
using System;

using Dratavex.IO;
using Dratavex.Engine;
using Dratavex.Utils;

namespace JalleNix.Commands
{
    internal class AddObjectCommand : BaseCommand
    {
        /// <summary>
        /// With None, the first DoImpl leaves the scene graph alone; with AddToSceneGraph, DoImpl
        /// adds the entity itself.
        /// </summary>
        public enum CreationMode
        {
            None,
            AddToSceneGraph,
        }

        public AddObjectCommand(SceneGraph sceneGraph, MainForm mainForm, LearningJourneyFile journeyFile,
            SceneFile sceneFile, EntityConstructionData constructionData, CreationMode creationMode)
        {
            this.sceneGraph = sceneGraph;
            // Keeps the result of Clone() rather than the caller's reference, and every later read
            // of construction data goes through it.
            this.constructionData = (EntityConstructionData)constructionData.Clone();
            this.mainForm = mainForm;
            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;
            this.creationMode = creationMode;
        }

        protected override void DoImpl()
        {
            Guid displayNameGuid;
            Guid descriptionGuid;
            Guid inventoryGuid;

            mainForm.MarkCurrentSceneDirty(true);

            if (creationMode == CreationMode.AddToSceneGraph)
            {
                sceneGraph.AddChild(constructionData.Entity);
            }

            // Runs even when the mode is None and nothing was added.
            sceneGraph.RebuildOctree();

            // On a redo, the LocalisedString objects saved by the first run are added back, so the
            // text matches the first time even if the journey's current locale has changed since.
            if (redo)
            {
                displayNameGuid = sceneFile.LocalisedStringTable.AddLocalisedString(displayNameString);
                descriptionGuid = sceneFile.LocalisedStringTable.AddLocalisedString(descriptionString);
                inventoryGuid = sceneFile.LocalisedStringTable.AddLocalisedString(inventoryDescriptionString);
            }
            else
            {
                // First run: each text field is registered under the current locale, then the full
                // LocalisedString for each returned guid is kept for redos.
                displayNameGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid,
                    constructionData.EntityDisplayName);
                descriptionGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, 
                    constructionData.EntityDescription);
                inventoryGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, 
                    constructionData.EntityInventoryDescription);

                displayNameString = sceneFile.LocalisedStringTable.GetLocalisedString(displayNameGuid);
                descriptionString = sceneFile.LocalisedStringTable.GetLocalisedString(descriptionGuid);
                inventoryDescriptionString = sceneFile.LocalisedStringTable.GetLocalisedString(inventoryGuid);
                redo = true;
            }

            // UndoImpl later reads these guids back from newObjectData to remove the same strings.
            newObjectData = new ObjectData(constructionData.EntityPathName,
                displayNameGuid,
                descriptionGuid,
                inventoryGuid,
                constructionData.EntityIsCollectable,
                constructionData.EntityIsCollidable,
                constructionData.EntityIsVisible,
                constructionData.RadarDisplay,
                constructionData.VideoResourceGuid,
                constructionData.InteractionDistance);

            MainForm.CurrentSceneFile.ObjectData.Add(constructionData.EntityName, newObjectData);

            // Any later DoImpl adds the entity to the graph, because UndoImpl removes it whatever
            // the original mode was.
            creationMode = CreationMode.AddToSceneGraph;
        }

        protected override void UndoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);

            // UndoImpl depends on an earlier DoImpl having set newObjectData.
            sceneFile.LocalisedStringTable.RemoveLocalisedString(newObjectData.DisplayNameStringGuid);
            sceneFile.LocalisedStringTable.RemoveLocalisedString(newObjectData.DescriptionStringGuid);
            sceneFile.LocalisedStringTable.RemoveLocalisedString(newObjectData.InventoryDescriptionStringGuid);

            sceneGraph.RemoveChild(constructionData.Entity);
            sceneGraph.RebuildOctree();

            MainForm.CurrentSceneFile.ObjectData.Remove(constructionData.EntityName);

            MainForm.TheMainForm.ResetSelectedNodeDetails();
        }
        
        SceneGraph sceneGraph;
        EntityConstructionData constructionData;
        MainForm mainForm;
        LearningJourneyFile journeyFile;
        SceneFile sceneFile;
        CreationMode creationMode;
        ObjectData newObjectData;
        /// <summary>
        /// False until the first DoImpl ends; it picks which string branch DoImpl takes.
        /// </summary>
        bool redo;
        LocalisedString displayNameString;
        LocalisedString descriptionString;
        LocalisedString inventoryDescriptionString;
    }
}
