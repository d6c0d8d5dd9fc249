/*
 * Applies a scale change to one entity as an undoable command. DoImpl adds a delta and UndoImpl
 * subtracts it, and both rebuild the scene graph's octree and mark the scene dirty.
 */
using Dratavex.Maths;
using Dratavex.Utils;
using Dratavex.Engine;
using System.Windows.Forms;

namespace JalleNix.Commands
{
    class ScaleCommand : BaseCommand
    {
        SceneGraph sceneGraph;
        Entity entity;
        MainForm mainForm;
        Vector3 changeInScale;

        public ScaleCommand(SceneGraph sceneGraph, Entity entity, MainForm mainForm, Vector3 changeInScale)
        {
            this.sceneGraph = sceneGraph;
            this.entity = entity;
            this.mainForm = mainForm;
            this.changeInScale = changeInScale;
        }

        protected override void DoImpl()
        {
            // For scale (1,1,1) and change (0.5,0,0) this gives (1.5,1,1); undo subtracts the same
            // delta to return to (1,1,1).
            entity.Scale = entity.Scale + changeInScale;
            sceneGraph.RebuildOctree();

            mainForm.MarkCurrentSceneDirty(true);
        }
        protected override void UndoImpl()
        {
            entity.Scale = entity.Scale - changeInScale;
            sceneGraph.RebuildOctree();
            mainForm.MarkCurrentSceneDirty(true);
        }
    }
}
