/*
 * Undoable editor command that deletes a marker node. Doing it detaches the node, rebuilds the
 * octree and drops the marker entry keyed by the node's name. Undoing re-attaches the same node
 * object and registers marker data again under that name.
 */
using System.Collections.Generic;
using Dratavex.Utils;
using Dratavex.Engine;
using Dratavex.IO;

namespace JalleNix.Commands
{
    class DeleteMarkerCommand : BaseCommand
    {
        SceneGraph sceneGraph;
        Node deletionEntity;
        MainForm mainForm;

        public DeleteMarkerCommand(SceneGraph sceneGraph, Node deletionEntity, MainForm mainForm)
        {
            this.sceneGraph = sceneGraph;
            this.deletionEntity = deletionEntity;
            this.mainForm = mainForm;
        }

        protected override void DoImpl()
        {
            mainForm.MarkCurrentSceneDirty( true );
            sceneGraph.RemoveChild(deletionEntity);
            sceneGraph.RebuildOctree();
            MainForm.CurrentSceneFile.MarkerData.Remove( deletionEntity.Name );
        }

        protected override void UndoImpl()
        {
            mainForm.MarkCurrentSceneDirty( true );
            sceneGraph.AddChild( deletionEntity );
            sceneGraph.RebuildOctree();
            // The removed entry object is not kept, so undo registers a new one built only from
            // the node's name.
            MarkerData markerData = new MarkerData( deletionEntity.Name );
            MainForm.CurrentSceneFile.MarkerData.Add( deletionEntity.Name, markerData );
        }
    }
}
