/*
 * One hit of a world ray test: the wrapped entity and its squared distance as the native test
 * reports it.
 */
namespace Dratavex.Engine
{
    public class IntersectionResult
    {
        public Entity Entity;
        public float SquaredDistance;

        public IntersectionResult(Entity entity, float squaredDistance)
        {
            this.Entity = entity;
            this.SquaredDistance = squaredDistance;
        }
    }
}
