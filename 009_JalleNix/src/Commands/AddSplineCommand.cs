/*
 * Adds a spline entity to the scene as an undoable command, and removes it again on undo. DoImpl
 * marks the scene dirty, adds the node to the scene graph when the creation mode asks for it,
 * rebuilds the octree and registers the spline data under its name in the current scene file.
 * UndoImpl reverses each of those steps and clears the selected-node details. After the first
 * DoImpl the mode is forced to AddToSceneGraph, so each redo re-adds the node that UndoImpl
 * removed.
 */
using System.Collections.Generic;
using Dratavex.Engine;
using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Maths;

namespace JalleNix.Commands
{
    class AddSplineCommand : BaseCommand
    {
        public enum CreationMode
        {
            None,
            AddToSceneGraph
        }

        #region Private members

        SceneGraph sceneGraph;
        Node newEntity;
        MainForm mainForm;
        AddSplineCommand.CreationMode creationMode;
        SplineData sourceData;

        #endregion

        #region Initialization

        public AddSplineCommand(SceneGraph sceneGraph, Node newEntity, SplineData sourceData, MainForm mainForm, AddSplineCommand.CreationMode creationMode)
        {
            this.sceneGraph = sceneGraph;
            this.newEntity = newEntity;
            this.mainForm = mainForm;
            this.creationMode = creationMode;
            this.sourceData = sourceData;
        }

        #endregion

        #region BaseCommand overrides

        /// <summary>
        /// With CreationMode.None the first call leaves the graph's children as they are, and only
        /// the octree rebuild and spline registration happen.
        /// </summary>
        protected override void DoImpl()
        {
            this.mainForm.MarkCurrentSceneDirty(true);

            if (this.creationMode == CreationMode.AddToSceneGraph)
            {
                this.sceneGraph.AddChild(this.newEntity);
            }

            this.sceneGraph.RebuildOctree();
            MainForm.CurrentSceneFile.SplineData.Add(this.sourceData.Name, this.sourceData);

            // Without this, a redo after UndoImpl would leave the removed node out of the graph
            // while still registering its spline data.
            this.creationMode = CreationMode.AddToSceneGraph;
        }

        protected override void UndoImpl()
        {
            this.mainForm.MarkCurrentSceneDirty(true);
            this.sceneGraph.RemoveChild(this.newEntity);
            this.sceneGraph.RebuildOctree();
            MainForm.CurrentSceneFile.SplineData.Remove(this.sourceData.Name);
            MainForm.TheMainForm.ResetSelectedNodeDetails();
        }

        #endregion
    }
}
