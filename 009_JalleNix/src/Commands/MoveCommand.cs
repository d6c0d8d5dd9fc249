using Dratavex.Maths;
using Dratavex.Utils;
using Dratavex.Engine;


namespace JalleNix.Commands
{
	/// <summary>
	/// Used for the move command.
	/// </summary>
	class MoveCommand : BaseCommand
	{
		private SceneGraph sceneGraph;
		private Entity entity;
		private MainForm mainForm;

		private Direction movement;

		public MoveCommand(SceneGraph sceneGraph, Entity entity, MainForm mainForm, Direction movement)
		{
			this.sceneGraph = sceneGraph;
			this.entity = entity;
			this.mainForm = mainForm;
			this.movement = movement;
		}

		protected override void DoImpl()
		{
			entity.Translation += movement;

			// The octree is rebuilt after moving so spatial lookups see the new position.
			sceneGraph.RebuildOctree();
			mainForm.MarkCurrentSceneDirty(true);
		}


		protected override void UndoImpl()
		{
			Entity e = entity;

			// Reverse.
			e.Translation -= movement;


			mainForm.MarkCurrentSceneDirty(true);
		}
	}
}
