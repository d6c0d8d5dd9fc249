/*
 * Groups Variable handles per object (entity ID, last interaction ID) and per billboard (entity ID
 * only).
 */
namespace JalleNix
{
    class ObjectVariables
    {
        public Variable EntityIDVar;
        public Variable LastInteractionIDVar;
    }
    class BillboardVariables
    {
        public Variable EntityIDVar;
        public BillboardVariables(Variable EntityIDVar)
        {
            this.EntityIDVar = EntityIDVar;
        }
    }
}
