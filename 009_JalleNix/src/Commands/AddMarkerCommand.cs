/*
 * Undoable commands that place a marker or a camera node into the scene graph and register a data
 * entry for it in the current scene file, under the node's name. Each Do adds the node when the
 * mode asks for it, rebuilds the octree, records the entry and flags the scene dirty, and each
 * Undo reverses those steps. After the first Do the mode is forced to AddToSceneGraph, so a later
 * Redo puts the node back into the graph even if the first Do only registered it.
 */
using System.Collections.Generic;

using Dratavex.Utils;
using Dratavex.Engine;
using Dratavex.IO;

namespace JalleNix.Commands
{
    class AddMarkerCommand : BaseCommand
    {
        SceneGraph sceneGraph;
        Node newEntity;
        MainForm mainForm;
        string markerPathName;
        /// <summary>
        /// None skips the AddChild call on the first Do, so only the octree rebuild and the marker
        /// entry happen then.
        /// </summary>
        public enum CreationMode
        {
            None,
            AddToSceneGraph,
        }

        CreationMode creationMode;

        /// <summary>
        /// The node is held by reference, so Do and Undo act on the same instance each time.
        /// </summary>
        public AddMarkerCommand(SceneGraph sceneGraph, Node newEntity, MainForm mainForm, string markerPathName, CreationMode creationMode)
        {
            this.sceneGraph = sceneGraph;
            this.newEntity = newEntity;
            this.mainForm = mainForm;
            this.markerPathName = markerPathName;
            this.creationMode = creationMode;
        }

        protected override void DoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);

            if (creationMode == CreationMode.AddToSceneGraph)
            {
                    sceneGraph.AddChild(newEntity);
            }

            // Rebuilt after the graph change so the octree matches the graph whether or not the
            // node was added.
            sceneGraph.RebuildOctree();

            MarkerData markerData = new MarkerData(newEntity.Name);
            // Stored under the node's current name, and Undo removes it by the same name.
            MainForm.CurrentSceneFile.MarkerData.Add(newEntity.Name, markerData);

            // With None the trace is: Do adds nothing, Undo removes the node, Redo now adds it
            // back.
            creationMode = CreationMode.AddToSceneGraph;
        }

        protected override void UndoImpl()
        {
            // After any Do the mode is AddToSceneGraph, so this branch runs on every Undo.
            if (creationMode == CreationMode.AddToSceneGraph)
            {
                sceneGraph.RemoveChild(newEntity);
                if (MainForm.CurrentSceneFile != null)
                {
                    // Resets the selected-node details, which may still refer to the removed node.
                    mainForm.ResetSelectedNodeDetails();
                }
            }

            sceneGraph.RebuildOctree();

            MainForm.CurrentSceneFile.MarkerData.Remove(newEntity.Name);
            // Undoing also leaves the scene dirty, since the file now differs from what Do
            // produced.
            mainForm.MarkCurrentSceneDirty(true);
        }
    }

    /// <summary>
    /// Undoable placing of a camera: the node and a camera data entry under its name.
    /// </summary>
    class AddCameraCommand : BaseCommand
    {
        SceneGraph sceneGraph;
        Node newEntity;
        MainForm mainForm;
        string cameraPathName;
        public enum CreationMode
        {
            None,
            AddToSceneGraph,
        }

        CreationMode creationMode;

        public AddCameraCommand(SceneGraph sceneGraph, Node newEntity, MainForm mainForm, string cameraPathName, CreationMode creationMode)
        {
            this.sceneGraph = sceneGraph;
            this.newEntity = newEntity;
            this.mainForm = mainForm;
            this.cameraPathName = cameraPathName;
            this.creationMode = creationMode;
        }

        protected override void DoImpl()
        {
            mainForm.MarkCurrentSceneDirty(true);

            if (creationMode == CreationMode.AddToSceneGraph)
            {
                sceneGraph.AddChild(newEntity);
            }

            sceneGraph.RebuildOctree();

            // A placed camera stores the pose of its entity, which is written when the scene is
            // saved.
            CameraData cameraData = new CameraData(CameraData.CameraType.Tool);
            MainForm.CurrentSceneFile.CameraData.Add(newEntity.Name, cameraData);

            creationMode = CreationMode.AddToSceneGraph;
        }

        protected override void UndoImpl()
        {
            // Unlike the marker command, the camera node is removed whatever the creation mode.
            sceneGraph.RemoveChild(newEntity);
            if (MainForm.CurrentSceneFile != null)
            {
                mainForm.ResetSelectedNodeDetails();
            }

            sceneGraph.RebuildOctree();

            MainForm.CurrentSceneFile.CameraData.Remove(newEntity.Name);
            mainForm.MarkCurrentSceneDirty(true);
        }
    }
}
