/*
 * Deletes a billboard node from the scene and can reverse the deletion. The constructor captures
 * the billboard's data, keyed by the node's name. DoImpl saves its three localised strings and
 * then removes the strings, the node and the data entry. UndoImpl adds the node and strings back
 * and stores rebuilt data that holds the new string guids. DoImpl must run before UndoImpl,
 * because it fills the saved string fields.
 */
using System;
using System.Collections.Generic;

using Dratavex.Utils;
using Dratavex.Engine;
using Dratavex.IO;

namespace JalleNix.Commands
{
    /// <summary>
    /// Command to delete selected billboard
    /// </summary>
    class DeleteBillboardCommand : BaseCommand
    {
        private SceneGraph sceneGraph;
        private SceneFile sceneFile;
        private Node deletionEntity;
        private MainForm mainForm;

        // for undo/redo purpose
        BillboardData deletedBillboardData;
        /// <summary>
        /// These are saved by DoImpl so UndoImpl has the text to add back; they stay null until
        /// DoImpl runs.
        /// </summary>
        LocalisedString displayNameString;
        LocalisedString descriptionString;
        LocalisedString inventoryDescriptionString;

        /// <summary>
        /// Creates a delete billboard command.
        /// </summary>
        /// <param name="sceneGraph"></param>
        /// <param name="sceneFile"></param>
        /// <param name="deletionEntity"></param>
        /// <param name="mainForm"></param>
        public DeleteBillboardCommand(SceneGraph sceneGraph, SceneFile sceneFile, Node deletionEntity, MainForm mainForm)
        {
            this.sceneGraph = sceneGraph;
            this.sceneFile = sceneFile;
            this.deletionEntity = deletionEntity;
            
            // The data is read from the static current scene file rather than the sceneFile
            // argument, and at construction time, so the billboard's entry must already exist
            // under the node's name.
            deletedBillboardData = MainForm.CurrentSceneFile.BillboardData[deletionEntity.Name];         
        
            this.mainForm = mainForm;
        }

        /// <summary>
        /// Deletes the billboard.
        /// </summary>
        protected override void DoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);

            // The strings are read before they are removed. On a redo after an undo, they are
            // looked up through the guids that UndoImpl stored.
            displayNameString = sceneFile.LocalisedStringTable.GetLocalisedString(deletedBillboardData.DisplayNameStringGuid);
            descriptionString = sceneFile.LocalisedStringTable.GetLocalisedString(deletedBillboardData.DescriptionStringGuid);
            inventoryDescriptionString = sceneFile.LocalisedStringTable.GetLocalisedString(deletedBillboardData.InventoryDescriptionStringGuid);
            
            // remove from localized string table
            sceneFile.LocalisedStringTable.RemoveLocalisedString(deletedBillboardData.DisplayNameStringGuid);
            sceneFile.LocalisedStringTable.RemoveLocalisedString(deletedBillboardData.DescriptionStringGuid);
            sceneFile.LocalisedStringTable.RemoveLocalisedString(deletedBillboardData.InventoryDescriptionStringGuid);

            // remove from scenegraph
            sceneGraph.RemoveChild(deletionEntity);
            // The octree is rebuilt after the child changes so the spatial structure no longer
            // includes the node.
            sceneGraph.RebuildOctree();

            // remove from billboardlist
            MainForm.CurrentSceneFile.BillboardData.Remove(deletionEntity.Name);
        }

        /// <summary>
        /// Undoes the command.
        /// </summary>
        protected override void UndoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);

            // add to sceneGraph
            sceneGraph.AddChild(deletionEntity);
            // The octree is rebuilt again so the restored node is part of the spatial structure.
            sceneGraph.RebuildOctree();
            
            // add text details back into localised string table
            Guid displayNameGuid = sceneFile.LocalisedStringTable.AddLocalisedString(displayNameString);
            Guid descriptionGuid = sceneFile.LocalisedStringTable.AddLocalisedString(descriptionString);
            Guid inventoryDescriptionGuid = sceneFile.LocalisedStringTable.AddLocalisedString(inventoryDescriptionString);

            // update deletedBillboardData with the new string guids
            deletedBillboardData = new BillboardData(
                deletedBillboardData.BillboardFilePath,
                displayNameGuid,
                descriptionGuid,
                inventoryDescriptionGuid,
                deletedBillboardData.IsCollidable,
                deletedBillboardData.IsVisible,
                deletedBillboardData.RadarDisplay,
                deletedBillboardData.VideoResourceGuid,
                deletedBillboardData.InteractionDistance);

            // add back to billboard list
            MainForm.CurrentSceneFile.BillboardData.Add(deletionEntity.Name, deletedBillboardData);
        }
    }
}
