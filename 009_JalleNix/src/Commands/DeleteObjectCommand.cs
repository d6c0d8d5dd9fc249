/*
 * Deletes a scene object as an undoable command: doing it removes the object's node, its three
 * localised strings and its object data entry, and undoing puts all of them back. The object data
 * is captured when the command is built, and DoImpl keeps the removed strings in fields so
 * UndoImpl can re-add them. Re-adding returns Guids that UndoImpl stores in fresh object data, so
 * a later redo targets the strings now in the table.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;
using Dratavex.Engine;
using Dratavex.IO;

namespace JalleNix.Commands
{
    internal class DeleteObjectCommand : BaseCommand
    {
        private SceneGraph sceneGraph;
        private SceneFile sceneFile;

        private Node deletionEntity;

        private MainForm mainForm;

        private ObjectData deletedObjectData;

        private LocalisedString displayNameString;
        private LocalisedString descriptionString;
        private LocalisedString inventoryDescriptionString;

        public DeleteObjectCommand(SceneGraph sceneGraph, SceneFile sceneFile, Node deletionEntity, MainForm mainForm)
        {
            this.sceneGraph = sceneGraph;
            this.sceneFile = sceneFile;
            this.deletionEntity = deletionEntity;
            this.mainForm = mainForm;

            // Read from MainForm.CurrentSceneFile rather than the sceneFile argument, so the
            // node's name must already have an entry there when the command is built.
            deletedObjectData = MainForm.CurrentSceneFile.ObjectData[deletionEntity.Name];
        }

        protected override void DoImpl()
        {
            // Both directions mark the scene dirty, since each changes it.
            mainForm.MarkCurrentSceneDirty(true);

            // Remove the translation strings stored for this object
            displayNameString = sceneFile.LocalisedStringTable.GetLocalisedString(deletedObjectData.DisplayNameStringGuid);
            descriptionString = sceneFile.LocalisedStringTable.GetLocalisedString(deletedObjectData.DescriptionStringGuid);

            inventoryDescriptionString = (LocalisedString)sceneFile.LocalisedStringTable.GetLocalisedString(deletedObjectData.InventoryDescriptionStringGuid);

            // The strings were fetched into fields just above; removing them first would leave
            // nothing for UndoImpl to re-add.
            sceneFile.LocalisedStringTable.RemoveLocalisedString(deletedObjectData.DisplayNameStringGuid);
            sceneFile.LocalisedStringTable.RemoveLocalisedString(deletedObjectData.DescriptionStringGuid);
            sceneFile.LocalisedStringTable.RemoveLocalisedString(deletedObjectData.InventoryDescriptionStringGuid);

            sceneGraph.RemoveChild(deletionEntity);

            // The octree is rebuilt after every change to the graph's children so it matches the
            // current node set.
            sceneGraph.RebuildOctree();

            // Mark the object as deleted
            MainForm.CurrentSceneFile.ObjectData.Remove(deletionEntity.Name);          
        }

        protected override void UndoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);

            sceneGraph.AddChild(deletionEntity);

            sceneGraph.RebuildOctree();

             // Re-add the translation strings
             Guid displayNameStringGuid = sceneFile.LocalisedStringTable.AddLocalisedString(displayNameString);
             Guid descriptionStringGuid = sceneFile.LocalisedStringTable.AddLocalisedString(descriptionString);
             Guid inventoryDescriptionStringGuid = sceneFile.LocalisedStringTable.AddLocalisedString(inventoryDescriptionString);

            // Unmark the object as deleted
            deletedObjectData = new ObjectData(deletedObjectData.ObjectFilePath,
                                               displayNameStringGuid,
                                               descriptionStringGuid,
                                               inventoryDescriptionStringGuid,
                                               deletedObjectData.IsCollectable,
                                               deletedObjectData.IsCollidable,
                                               deletedObjectData.IsVisible,
                                               deletedObjectData.RadarDisplay,
                                               deletedObjectData.VideoResourceGuid,
                                               deletedObjectData.InteractionDistance);
                                               
            // Stored under the same node name with the newly returned Guids, replacing the
            // captured data for any redo.
            MainForm.CurrentSceneFile.ObjectData.Add(deletionEntity.Name, deletedObjectData);
        }
    }
}
