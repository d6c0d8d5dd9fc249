/*
 * Groups the Variable objects for a marker's position, rotation and scale. The constructor stores
 * each argument unchanged in a public field, and callers may replace these fields later.
 */
#region Using Directives


using Dratavex.Maths;
using Dratavex.Utils;
using Dratavex.IO;

using Dratavex.Asset;
using Dratavex.Resource;
using Dratavex.Engine;

#endregion

namespace JalleNix
{
    internal class MarkerVariables
    {
        public MarkerVariables(Variable PositionVar, Variable RotationVar, Variable ScaleVar)
        {
            this.PositionVar = PositionVar;

            this.RotationVar = RotationVar;

            this.ScaleVar = ScaleVar;
        }

        public Variable PositionVar;
        public Variable RotationVar;
        public Variable ScaleVar;
    }
}
