using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.Asset;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Utils;
using JalleNix.Commands;

namespace JalleNix
{
    namespace Commands
    {
        /// <summary>
        /// Removes a camera node from the scene graph and its camera data from the current scene
        /// file, and undo puts both back.
        /// </summary>
        class DeleteCameraCommand : BaseCommand
        {
            private SceneGraph sceneGraph;
            private Node deletionEntity;
            private MainForm mainForm;
            private CameraData cameraData;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            public DeleteCameraCommand(SceneGraph sceneGraph, Node deletionEntity, MainForm mainForm)
            {
                this.sceneGraph = sceneGraph;
                this.deletionEntity = deletionEntity;
                this.mainForm = mainForm;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override void DoImpl()
            {
                // The octree is rebuilt after each add or remove so that spatial queries match the
                // changed graph.
                mainForm.MarkCurrentSceneDirty(true);
                sceneGraph.RemoveChild(deletionEntity);
                sceneGraph.RebuildOctree();
                // Camera data is keyed by the node's name, so the node must keep the same name
                // between Do and Undo for the entries to line up. The entry is kept so that undo can
                // put it back.
                cameraData = MainForm.CurrentSceneFile.CameraData[deletionEntity.Name];
                MainForm.CurrentSceneFile.CameraData.Remove(deletionEntity.Name);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override void UndoImpl()
            {
                mainForm.MarkCurrentSceneDirty(true);
                sceneGraph.AddChild(deletionEntity);
                sceneGraph.RebuildOctree();

                // Undo restores the removed entry, so the camera keeps the settings it held.
                MainForm.CurrentSceneFile.CameraData.Add(deletionEntity.Name, cameraData);
            }
        }

    }
}
