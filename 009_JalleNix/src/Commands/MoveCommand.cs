/*
 * Undoable editor commands that offset an entity's transform by values fixed at construction:
 * DoImpl adds them and UndoImpl subtracts the same values, so a do followed by an undo restores
 * the starting transform. Both steps then rebuild the scene graph's octree and mark the current
 * scene dirty through the main form.
 */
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

		/// <summary>
		/// Set only in the constructor, so undo subtracts exactly the offset that do added.
		/// </summary>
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

			// Rebuilt after the translation changes, so the octree is built from the entity's new
			// position.
			sceneGraph.RebuildOctree();
			mainForm.MarkCurrentSceneDirty(true);
		}


		protected override void UndoImpl()
		{
			Entity e = entity;

			// Reverse.
			e.Translation -= movement;
			sceneGraph.RebuildOctree();


			// Undo also passes true, so reverting a move still leaves the scene marked dirty.
			mainForm.MarkCurrentSceneDirty(true);
		}
	}

	/// <summary>
	/// Moves, rotates and scales an entity in one step. All three are offsets, so undo subtracts
	/// what do added.
	/// </summary>
	class TransformCommand : BaseCommand
	{
		private SceneGraph sceneGraph;
		private Entity entity;
		private MainForm mainForm;

		private Direction movement;
		private Vector3 rotationAngles;
		private Vector3 changeInScale;

		public TransformCommand(SceneGraph sceneGraph, Entity entity, MainForm mainForm, Direction movement, Vector3 rotationAngles, Vector3 changeInScale)
		{
			this.sceneGraph = sceneGraph;
			this.entity = entity;
			this.mainForm = mainForm;
			this.movement = movement;
			this.rotationAngles = rotationAngles;
			this.changeInScale = changeInScale;
		}

		protected override void DoImpl()
		{
			entity.Translation += movement;
			entity.Rotation += rotationAngles;
			// Scale is offset, not multiplied: a scale of (1,1,1) plus a change of (0.5,0,0) gives
			// (1.5,1,1), and undo subtracts back to (1,1,1).
			entity.Scale = entity.Scale + changeInScale;

			sceneGraph.RebuildOctree();
			mainForm.MarkCurrentSceneDirty(true);
		}

		protected override void UndoImpl()
		{
			entity.Translation -= movement;
			entity.Rotation = entity.Rotation - rotationAngles;
			entity.Scale = entity.Scale - changeInScale;

			sceneGraph.RebuildOctree();
			mainForm.MarkCurrentSceneDirty(true);
		}
	}
}
