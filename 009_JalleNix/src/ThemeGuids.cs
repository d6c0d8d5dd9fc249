/*
 * Holds fixed GUIDs for the default collection, communication and conversation layouts, HUD,
 * loading screen and inventory.
 */
using System;

namespace JalleNix
{
    static class ThemeGuids
    {
        internal static Guid DefaultCollectionLayoutGuid;
        internal static Guid DefaultCommunicationLayoutGuid;
        internal static Guid DefaultConversationLayoutGuid;
        internal static Guid DefaultHUDGuid;
        internal static Guid DefaultLoadingScreenGuid;
        internal static Guid DefaultInventoryGuid;

        /// <summary>
        /// Runs once before any field is first read; the fields are not readonly, so code in the
        /// assembly can still reassign them afterwards.
        /// </summary>
        static ThemeGuids()
        {
            DefaultCollectionLayoutGuid = new Guid("7642f102-7fb4-49f6-b033-bc2f97b23f0f");
            DefaultCommunicationLayoutGuid = new Guid("457e7244-a0ee-4689-8b8d-ac31e91708e5");
            DefaultConversationLayoutGuid = new Guid("d8c512dc-9ae4-4ec8-b831-4690ac89913e");
            DefaultHUDGuid = new Guid("4f3597ce-4ea7-4357-8e46-e2aaf9d65393");
            DefaultLoadingScreenGuid = new Guid("9872a9e2-b635-47d9-a0f8-c4ca3c43553b");
            DefaultInventoryGuid = new Guid("ef7d9560-8385-44d8-b658-d2d633b711b1");
        }
    }
}
