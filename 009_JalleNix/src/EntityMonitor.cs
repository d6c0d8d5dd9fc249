using System.Collections.Generic;

namespace JalleNix
{
    /// <summary>
    /// Keeps the tool wrappers of the NPCs of the world being edited.
    /// </summary>
    internal static class EntityMonitor
    {
        private static List<ToolNPC> npcEntities = new List<ToolNPC>();

        public static void AddNpcEntity(ToolNPC npc)
        {
            npcEntities.Add(npc);
        }
    }
}
