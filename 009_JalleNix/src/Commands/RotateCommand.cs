/*
 * An undoable edit that adds a stored set of rotation angles to an entity's rotation. Undo
 * subtracts the same angles. Both directions mark the current scene dirty.
 */
using Dratavex.Engine;
using Dratavex.Utils;
using Dratavex.Maths;


namespace JalleNix.Commands
{
	/// <summary>
	/// Summary description for RotateCommand
	/// </summary>
	class RotateCommand : BaseCommand
	{
        Entity entity;
        MainForm mainForm;
        Vector3 rotationAngles;

        public RotateCommand(Entity entity, MainForm mainForm, Vector3 rotationAngles)
        {
            this.entity = entity;
            this.mainForm = mainForm;
            this.rotationAngles = rotationAngles;
        }

        /// <summary>
        /// The entity and angles are fixed when the command is built, so each Do applies the same
        /// offset.
        /// </summary>
        protected override void DoImpl()
		{
            /// Rotate the entity.
            Entity e = entity;

            e.Rotation += rotationAngles;

            mainForm.MarkCurrentSceneDirty(true);
        }

        protected override void UndoImpl()
        {
            /// Rotate the entity.
            Entity e = entity;

            // Undo subtracts exactly the vector that DoImpl added, so a Do followed by an Undo
            // returns the rotation to where it started.
            e.Rotation = e.Rotation - rotationAngles;;

            mainForm.MarkCurrentSceneDirty(true);
        }
        
}
}
