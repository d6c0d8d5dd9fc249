/*
 * Undoable deletion of a trigger-volume node and of a spline node, each paired with its entry in
 * the current scene file. DoImpl marks the scene dirty, detaches the node, rebuilds the octree,
 * then saves and removes the entry keyed by the node's Name. UndoImpl reverses those steps. The
 * saved entry lives only in the command instance, so UndoImpl relies on DoImpl having run first on
 * the same object.
 */
using System.Collections.Generic;
using Dratavex.Utils;
using Dratavex.Engine;
using Dratavex.IO;

namespace JalleNix
{
    namespace Commands
    {
        /// <summary>
        /// Undoable removal of a trigger-volume node and its trigger-volume data.
        /// </summary>
        class DeleteTriggerVolumeCommand : BaseCommand
        {
            SceneGraph sceneGraph;
            Node deletionEntity;
            MainForm mainForm;

            /// <summary>
            /// Entry taken out in DoImpl and put back in UndoImpl; it stays unset until DoImpl has
            /// run.
            /// </summary>
            TriggerVolumeData triggerVolumeData;

            public DeleteTriggerVolumeCommand(SceneGraph sceneGraph, Node deletionEntity, MainForm mainForm)
            {
                this.sceneGraph = sceneGraph;
                this.deletionEntity = deletionEntity;
                this.mainForm = mainForm;
            }

            protected override void DoImpl()
            {
                // Do and Undo both change scene content, so both mark the scene dirty.
                mainForm.MarkCurrentSceneDirty(true);

                sceneGraph.RemoveChild(deletionEntity);
                // Rebuilt after the removal so the octree no longer holds the deleted node.
                sceneGraph.RebuildOctree();

                // The entry is read before it is removed so Undo can restore it. The key is the
                // node's Name, so renaming the node in between would restore it under the new
                // name.
                triggerVolumeData = MainForm.CurrentSceneFile.TriggerVolumeData[deletionEntity.Name];
                MainForm.CurrentSceneFile.TriggerVolumeData.Remove(deletionEntity.Name);
            }

            protected override void UndoImpl()
            {
                mainForm.MarkCurrentSceneDirty(true);

                sceneGraph.AddChild(deletionEntity);
                sceneGraph.RebuildOctree();

                MainForm.CurrentSceneFile.TriggerVolumeData.Add(deletionEntity.Name, triggerVolumeData);
            }
        }

        /// <summary>
        /// Undoable removal of a spline node and its spline data.
        /// </summary>
        class DeleteSplineCommand : BaseCommand
        {
            SceneGraph sceneGraph;
            Node deletionEntity;
            MainForm mainForm;

            /// <summary>
            /// Spline entry saved by DoImpl for UndoImpl to re-add under the node's Name.
            /// </summary>
            SplineData splineData;

            public DeleteSplineCommand(SceneGraph sceneGraph, Node deletionEntity, MainForm mainForm)
            {
                this.sceneGraph = sceneGraph;
                this.deletionEntity = deletionEntity;
                this.mainForm = mainForm;
            }

            protected override void DoImpl()
            {
                mainForm.MarkCurrentSceneDirty(true);

                sceneGraph.RemoveChild(deletionEntity);
                sceneGraph.RebuildOctree();

                splineData = MainForm.CurrentSceneFile.SplineData[deletionEntity.Name];
                MainForm.CurrentSceneFile.SplineData.Remove(deletionEntity.Name);
            }

            protected override void UndoImpl()
            {
                mainForm.MarkCurrentSceneDirty(true);

                sceneGraph.AddChild(deletionEntity);
                sceneGraph.RebuildOctree();

                // Re-added after the node returns to the graph, under the same Name key DoImpl
                // removed.
                MainForm.CurrentSceneFile.SplineData.Add(deletionEntity.Name, splineData);
            }
        }
    }
}
