/*
 * Two undoable editor commands delete a character node from the scene, together with its localised
 * display name and its data record keyed by the node's name, and restore all three on undo. The
 * constructor captures the record. DoImpl first saves the display-name string, then removes it
 * from the string table, detaches the node, rebuilds the octree and drops the record. UndoImpl
 * reverses these steps: it re-attaches the node, re-adds the string, and rebuilds the record with
 * the Guid the table returns. Both directions mark the current scene dirty.
 */
using System;
using Dratavex.Engine;

using Dratavex.Utils;
using Dratavex.IO;

namespace JalleNix.Commands
{
    class DeleteNPCCommand : BaseCommand
    {
        SceneFile sceneFile;
        SceneGraph sceneGraph;
        Node deletionEntity;
        MainForm mainForm;

        /// <summary>
        /// Captured at construction, then replaced on each undo by a copy that points at the
        /// re-added string, so a later redo removes the string that is actually in the table.
        /// </summary>
        NPCData deletedNPCData;
        /// <summary>
        /// Set only in DoImpl, so undo depends on DoImpl having run first.
        /// </summary>
        LocalisedString displayNameString;

        public DeleteNPCCommand(SceneGraph sceneGraph, SceneFile sceneFile, Node deletionEntity, MainForm mainForm)
        {
            this.sceneGraph = sceneGraph;
            this.sceneFile = sceneFile;
            this.deletionEntity = deletionEntity;
            this.mainForm = mainForm;

            // The node's Name is the key into the scene's NPC data, so the node must already have
            // an entry there.
            deletedNPCData = MainForm.CurrentSceneFile.NPCData[deletionEntity.Name];
        }

        protected override void DoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);

            // Read before the removal, because afterwards the table no longer holds the text that
            // undo must restore.
            displayNameString = sceneFile.LocalisedStringTable.GetLocalisedString(deletedNPCData.DisplayNameStringGuid);
            
            sceneFile.LocalisedStringTable.RemoveLocalisedString(deletedNPCData.DisplayNameStringGuid);

            sceneGraph.RemoveChild(deletionEntity);

            // Update the octree
            sceneGraph.RebuildOctree();
            // Removed by node name, the same key that undo uses to add the record back.
            MainForm.CurrentSceneFile.NPCData.Remove(deletionEntity.Name);
        }

        protected override void UndoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);

            sceneGraph.AddChild(deletionEntity);
            sceneGraph.RebuildOctree();

            // The table returns a fresh Guid instead of reusing the old one, which is why the
            // record is rebuilt below.
            Guid newDisplayNameStringGuid = this.sceneFile.LocalisedStringTable.AddLocalisedString(displayNameString);

            // Every field except the display-name Guid is copied unchanged from the captured
            // record.
            deletedNPCData = new NPCData(deletedNPCData.CharacterFilePath, newDisplayNameStringGuid,
                deletedNPCData.IsCollidable, deletedNPCData.IsVisible, deletedNPCData.RadarDisplay, deletedNPCData.InteractionDistance);

            // Done after the node is back in the graph, restoring the name-to-record link that the
            // constructor read.
            MainForm.CurrentSceneFile.NPCData.Add(deletionEntity.Name, deletedNPCData);

        }
    }

    /// <summary>
    /// Undoable removal of a Selrovel character node, its display name and its character data.
    /// </summary>
    class DeleteSelrovelCharacterCommand : BaseCommand
    {
        SceneFile sceneFile;
        SceneGraph sceneGraph;
        Node deletionEntity;
        MainForm mainForm;

        SelrovelCharacterData deletedCharacterData;
        LocalisedString displayNameString;

        public DeleteSelrovelCharacterCommand(SceneGraph sceneGraph, SceneFile sceneFile, Node deletionEntity, MainForm mainForm)
        {
            this.sceneGraph = sceneGraph;
            this.sceneFile = sceneFile;
            this.deletionEntity = deletionEntity;
            this.mainForm = mainForm;

            deletedCharacterData = MainForm.CurrentSceneFile.SelrovelCharacterData[deletionEntity.Name];
        }

        protected override void DoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);

            // Same sequence as DeleteNPCCommand, applied to the Selrovel character data table: the
            // text is saved before its Guid is removed.
            displayNameString = sceneFile.LocalisedStringTable.GetLocalisedString(deletedCharacterData.DisplayNameStringGuid);
            sceneFile.LocalisedStringTable.RemoveLocalisedString(deletedCharacterData.DisplayNameStringGuid);

            sceneGraph.RemoveChild(deletionEntity);
            sceneGraph.RebuildOctree();
            MainForm.CurrentSceneFile.SelrovelCharacterData.Remove(deletionEntity.Name);
        }

        protected override void UndoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);

            sceneGraph.AddChild(deletionEntity);
            sceneGraph.RebuildOctree();

            Guid newDisplayNameStringGuid = this.sceneFile.LocalisedStringTable.AddLocalisedString(displayNameString);

            // Rebuilt with the newly issued string Guid so that a redo removes the restored
            // string.
            deletedCharacterData = new SelrovelCharacterData(deletedCharacterData.CharacterFilePath, newDisplayNameStringGuid,
                deletedCharacterData.IsCollidable, deletedCharacterData.IsVisible, deletedCharacterData.RadarDisplay, deletedCharacterData.InteractionDistance);

            MainForm.CurrentSceneFile.SelrovelCharacterData.Add(deletionEntity.Name, deletedCharacterData);
        }
    }
}
