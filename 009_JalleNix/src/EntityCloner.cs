/*
 * Copies an entity under a new name. Each public method asks EntityContainer for a fresh entity of
 * the matching kind, then fills it in layers: the transform and flags first, then the render
 * settings, then the interaction for interaction kinds.
 */
#region Using Directives


using Dratavex.Maths;

using Dratavex.Asset;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Utils;

using Dratavex.Resource;

#endregion

namespace JalleNix
{
	/// <summary>
	/// The Clone overload is chosen by the argument's static type, so an NPC held in a
	/// RenderableEntity variable is cloned as a plain RenderableEntity and gets no interaction
	/// copy.
	/// </summary>
	public class EntityCloner
	{
		/// <summary>
		/// Clone the specified source entity to a new entity which can have a new name
		/// </summary>
		public static NPC Clone(NPC sourceEntity, string newEntityName)
		{
			NPC clonedEntity = null;

			clonedEntity = EntityContainer.CreateNPC(newEntityName);

            CloneEntityDetails(sourceEntity, clonedEntity);

            CloneRenderableEntityDetails(sourceEntity, clonedEntity);

			CloneInteractionEntityDetails(sourceEntity, clonedEntity);

			return clonedEntity;
		}

		public static InteractionEntity Clone(InteractionEntity sourceEntity, string newEntityName)
		{
			InteractionEntity clonedEntity = null;

			clonedEntity = EntityContainer.CreateInteractionEntity(newEntityName);

            CloneEntityDetails(sourceEntity, clonedEntity);
            
            CloneRenderableEntityDetails(sourceEntity, clonedEntity);
            
            CloneInteractionEntityDetails(sourceEntity, clonedEntity);

			return clonedEntity;
		}

        /// <summary>
        /// Accepts any RenderableEntity as its source, so a plain renderable can yield a billboard
        /// entity; it copies only the transform and render layers.
        /// </summary>
        public static BillboardEntity CloneBillboard(RenderableEntity sourceEntity, string newEntityName)
        {
            BillboardEntity clonedEntity = null;
            clonedEntity = EntityContainer.CreateBillboardEntity(newEntityName);

            CloneEntityDetails(sourceEntity, clonedEntity);

            CloneRenderableEntityDetails(sourceEntity, clonedEntity);

            return clonedEntity;
        }

		public static RenderableEntity Clone(RenderableEntity sourceEntity, string newEntityName)
		{
			RenderableEntity clonedEntity = null;

            clonedEntity = EntityContainer.CreateRenderableEntity(newEntityName);
            
            CloneEntityDetails(sourceEntity, clonedEntity);

            CloneRenderableEntityDetails(sourceEntity, clonedEntity);

			return clonedEntity;
		}

		static void CloneEntityDetails(Entity sourceEntity, Entity targetEntity)
		{
			// The target is given the object that Clone returns rather than the source's own
			// instance; the cast throws if Clone returns another type.
			targetEntity.Translation = (Position)sourceEntity.Translation.Clone();

            targetEntity.Rotation = (Vector3)sourceEntity.Rotation.Clone();
            
            targetEntity.Scale = (Vector3)sourceEntity.Scale.Clone();

            targetEntity.IsActive = sourceEntity.IsActive;

            targetEntity.IsStatic = sourceEntity.IsStatic;
		}

		static void CloneRenderableEntityDetails(RenderableEntity sourceEntity, RenderableEntity targetEntity)
		{
			// When the source has no geometry, the target keeps the geometry it was created with
			// instead of being set to null.
			if (sourceEntity.Geometry != null)
			{
				targetEntity.Geometry = sourceEntity.Geometry;
			}

			targetEntity.IsFrozen = sourceEntity.IsFrozen;

			targetEntity.IsMainLit = sourceEntity.IsMainLit;

			// This follows the same rule as geometry, so a null source model leaves the target's
			// model as created.
			if (sourceEntity.Model != null)
			{
				targetEntity.Model = sourceEntity.Model;
			}

			targetEntity.Render = sourceEntity.Render;

			targetEntity.RenderBoundingBox = sourceEntity.RenderBoundingBox;

			targetEntity.RenderIndividual = sourceEntity.RenderIndividual;

		}

		static void CloneInteractionEntityDetails(InteractionEntity sourceEntity, InteractionEntity targetEntity)
		{
			// A null source interaction is skipped, which leaves the target's interaction as
			// created.
			if (sourceEntity.Interaction != null)
			{
				targetEntity.Interaction = sourceEntity.Interaction;
			}

		}

		static void CloneBillboardEntityDetails(BillboardEntity sourceEntity, BillboardEntity targetEntity)
		{
			// Throws NullReferenceException if the source has no billboard, since Clone is called
			// on it without a null check.
			targetEntity.Billboard = (Billboard)sourceEntity.Billboard.Clone();
		}
	}
}
