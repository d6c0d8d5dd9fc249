/*
 * Holds Variable references in two plain classes: NPC state fields that stay null until assigned
 * from outside, and a trigger volume position passed to the constructor.
 */
using Dratavex.Engine;

using Dratavex.Maths;

using Dratavex.Resource;
using Dratavex.Utils;
using Dratavex.IO;

namespace JalleNix
{
    public class NPCVariables
    {
        public Variable EntityIDVar;
        public Variable LastInteractionIDVar;
        public Variable CurrentAnimFlagVar;
    }

    class TriggerVolumeVariables
    {
        public Variable PositionVar;

        /// <summary>
        /// Stores the given reference as is, without a null check.
        /// </summary>
        public TriggerVolumeVariables(Variable PositionVar)
        {
            this.PositionVar = PositionVar;
        }
    }
}
