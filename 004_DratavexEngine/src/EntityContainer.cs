/*
 * A static front to the native entity container: lookups, creation of each entity kind, renaming,
 * releasing, and turning raw entity pointers into managed wrappers. Every call fetches the
 * container afresh through GetEntityContainer, so the class keeps no state of its own.
 * GetManagedReferenceFromRawEntity picks the wrapper type from a chain of native flag tests and
 * falls back to a plain Entity. World uses the same method for its intersection results, so every
 * path that wraps an existing entity gives the same type.
 */
namespace Dratavex.Engine
{
    using System.Collections.Generic;
    using static Dratavex.Engine.NativeMethods;

    public class EntityContainer
    {
        /// <summary>
        /// Every entity the native container holds, in the order they were created.
        /// </summary>
        public static List<Entity> Resources
        {
            get
            {
                unsafe
                {
                    // Each raw pointer goes through GetManagedReferenceFromRawEntity, so the list
                    // holds the same wrapper types that single lookups return.
                    return Resource.GetAll(GetEntityContainer(), raw => GetManagedReferenceFromRawEntity((dratavex.Entity *)raw.ToPointer()));
                }
            }
        }

        /// <summary>
        /// Looks the entity up by name and takes a reference on it; null when there is none.
        /// </summary>
        unsafe public static Entity GetEntity(string name)
        {
            return ManagedReferenceOrNull(EntityContainer_GetEntity(GetEntityContainer(), name, true));
        }

        /// <summary>
        /// Looks the entity up by name without taking a reference, so it can still be unloaded.
        /// </summary>
        unsafe public static Entity GetEntityAllowUnload(string name)
        {
            return ManagedReferenceOrNull(EntityContainer_GetEntity(GetEntityContainer(), name, false));
        }

        unsafe public static bool DoesEntityExist(string name)
        {
            // This passes false, so an existence check takes no reference and needs no matching
            // ReleaseEntity.
            return EntityContainer_GetEntity(GetEntityContainer(), name, false) != null;
        }

        unsafe public static RenderableEntity CreateRenderableEntity(string name)
        {
            // The wrapper type here is fixed by the create call and does not go through the flag
            // dispatch.
            return new RenderableEntity(EntityContainer_CreateRenderableEntity(GetEntityContainer(), name));
        }

        unsafe public static NPC CreateNPC(string name)
        {
            return new NPC(EntityContainer_CreateNPC(GetEntityContainer(), name));
        }

        unsafe public static BillboardEntity CreateBillboardEntity(string name)
        {
            return new BillboardEntity(EntityContainer_CreateBillboardEntity(GetEntityContainer(), name));
        }

        unsafe public static SplineEntity CreateSplineEntity(string name)
        {
            return new SplineEntity(EntityContainer_CreateSplineEntity(GetEntityContainer(), name));
        }

        unsafe public static InteractionEntity CreateInteractionEntity(string name)
        {
            return new InteractionEntity(EntityContainer_CreateInteractionEntity(GetEntityContainer(), name));
        }

        /// <summary>
        /// An object is an interaction entity that a definition gives its model and geometry.
        /// </summary>
        unsafe public static InteractionEntity CreateObject(string name)
        {
            return CreateInteractionEntity(name);
        }

        unsafe public static void RenameEntity(Entity entity, string newName)
        {
            EntityContainer_RenameEntity(GetEntityContainer(), entity.GetRawEntity(), newName);
        }

        /// <summary>
        /// Drops one reference; the last one removes the entity from the container.
        /// </summary>
        unsafe public static void ReleaseEntity(string name)
        {
            EntityContainer_ReleaseEntity(GetEntityContainer(), name);
        }

        /// <summary>
        /// A null pointer means nothing was found; this check keeps it from reaching the flag tests
        /// in GetManagedReferenceFromRawEntity.
        /// </summary>
        unsafe private static Entity ManagedReferenceOrNull(dratavex.Entity *rawEntity)
        {
            return (rawEntity == null) ? null : GetManagedReferenceFromRawEntity(rawEntity);
        }

        unsafe public static int GetRefCount(Entity entity)
        {
            return GetEntityIndex((dratavex.NativeEntityLookup *)GetEntityContainer(), entity.GetRawEntity());
        }

        /// <summary>
        /// The tests run in this order and the first one that holds decides the wrapper, so an
        /// entity that passes several tests gets the earliest type. For example, an entity passing
        /// both IsVisible and IsEnabled becomes an InteractionEntity, not a RenderableEntity. The
        /// pointer is then reinterpreted by a plain cast to that type.
        /// </summary>
        unsafe public static Entity GetManagedReferenceFromRawEntity(dratavex.Entity *rawEntity)
        {
            Entity managedEntity = null;
            if (IsSelectable(rawEntity))
            {
                managedEntity = new NPC((dratavex.NPC *)rawEntity);
            }
            else if (IsPendingRemoval(rawEntity))
            {
                managedEntity = new SplineEntity((dratavex.SplineEntity *)rawEntity);
            }
            else if (IsLocked(rawEntity))
            {
                managedEntity = new Player((dratavex.Player *)rawEntity);
            }
            else if (IsVisible(rawEntity))
            {
                managedEntity = new InteractionEntity((dratavex.InteractionEntity *)rawEntity);
            }
            else if (IsEnabled(rawEntity))
            {
                managedEntity = new RenderableEntity((dratavex.RenderableEntity *)rawEntity);
            }
            else if (IsStatic(rawEntity))
            {
                managedEntity = new Light((dratavex.Light *)rawEntity);
            } 
            else if (IsDirty(rawEntity))
            {
                managedEntity = new BillboardEntity((dratavex.BillboardEntity*)rawEntity);
            } 
            else
            {
                // This is reached when no flag test holds; the result is still a non-null wrapper.
                managedEntity = new Entity(rawEntity);
            }
            return managedEntity;
        }
    }
}
