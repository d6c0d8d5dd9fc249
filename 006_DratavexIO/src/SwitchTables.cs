/*
 * Shared internal string-to-int dictionary, null until some code assigns it.
 */
using Dratavex.Maths;
using Dratavex.Resource;
using System.Collections.Generic;
using System.Linq;

class SwitchTables
{
    internal static Dictionary<string, int> Lookup;
}
