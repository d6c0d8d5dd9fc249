/*
 * Undoable editor command that adds a trigger volume. Doing it marks the scene dirty, may attach
 * the node to the scene graph, rebuilds the octree and records the volume's data in the current
 * scene file under its name. Undoing reverses each of these steps and clears the selected-node
 * details.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;
using Dratavex.Engine;
using Dratavex.IO;

namespace JalleNix.Commands
{
    class AddTriggerVolumeCommand : BaseCommand
    {
		public enum CreationMode
		{
			None,
			AddToSceneGraph
		};

        SceneGraph sceneGraph;
        Node newEntity;
        MainForm mainForm;
        TriggerVolumeData triggerVolumeData;
		CreationMode creationMode;

        public AddTriggerVolumeCommand(SceneGraph sceneGraph, Node newEntity, MainForm mainForm, TriggerVolumeData triggerVolumeData, CreationMode creationMode)
        {
            this.sceneGraph = sceneGraph;
            this.newEntity = newEntity;
            this.mainForm = mainForm;
            this.triggerVolumeData = triggerVolumeData;
			this.creationMode = creationMode;
        }

        protected override void DoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);
			if (false == this.creationMode.Equals(CreationMode.None)) {
				this.sceneGraph.AddChild(this.newEntity);
			}
            this.sceneGraph.RebuildOctree();
			MainForm.CurrentSceneFile.TriggerVolumeData.Add(this.triggerVolumeData.Name, this.triggerVolumeData);
			// With None, the first Do leaves the node unattached. Switching the mode here makes a
			// redo after undo re-attach the node that UndoImpl removed.
			this.creationMode = CreationMode.AddToSceneGraph;
        }

        protected override void UndoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);
			this.sceneGraph.RemoveChild(this.newEntity);
            this.sceneGraph.RebuildOctree();

            MainForm.CurrentSceneFile.TriggerVolumeData.Remove(this.triggerVolumeData.Name);
            MainForm.TheMainForm.ResetSelectedNodeDetails();
        }
    }
}
