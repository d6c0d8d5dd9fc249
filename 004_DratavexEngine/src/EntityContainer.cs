namespace Dratavex.Engine
{
    using static Dratavex.Engine.NativeMethods;

    /// <summary>
    /// Static helpers that reach the native entity container and wrap raw entities in managed
    /// objects.
    /// </summary>
    public class EntityContainer
    {
        unsafe public static int GetRefCount(Entity entity)
        {
            // Returns whatever the native lookup reports for this entity's raw pointer.
            return GetEntityIndex((dratavex.NativeEntityLookup *)GetEntityContainer(), entity.GetRawEntity());
        }

        /// <summary>
        /// Builds a new managed wrapper on every call, so two calls for one raw entity give two
        /// distinct objects.
        /// </summary>
        unsafe public static Entity GetManagedReferenceFromRawEntity(dratavex.Entity *rawEntity)
        {
            Entity managedEntity = null;
            // Tests run in this order and the first true test picks the wrapper type; moving a
            // test changes which class a raw entity becomes.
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
                managedEntity = new Entity(rawEntity);
            }
            return managedEntity;
        }
    }
}
