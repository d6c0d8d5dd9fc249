/*
 * Chooses which theme resource guid to use for each themed part: the collection, communication and
 * conversation layouts, the HUD, the inventory and the loading screen. Each public method passes
 * the matching journey-level and scene-level guids, a default guid and the matching resource
 * package pair from MainForm to GetSafeThemeGuid. That method prefers the scene's choice, then the
 * journey's, then the default, and keeps the scene or journey guid only if the package pair
 * reports it as existing.
 */
using System;
using Dratavex.IO;
using Dratavex.Resource;
using System.Runtime.CompilerServices;

namespace JalleNix
{
    static class ThemeGuidController
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetSafeCollectionLayoutGuid(
            LearningJourneyFile journeyFile, SceneFile sceneFile)
        {
            return GetSafeThemeGuid(journeyFile.CollectionLayoutGuid, 
                                    sceneFile.CollectionLayoutGuid, 
                                    ThemeGuids.DefaultCollectionLayoutGuid, 
                                    MainForm.CollectionLayoutPackagePair);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetSafeCommunicationLayoutGuid(
            LearningJourneyFile journeyFile, SceneFile sceneFile)
        {
            return GetSafeThemeGuid(journeyFile.CommunicationLayoutGuid, 
                                    sceneFile.CommunicationLayoutGuid, 
                                    ThemeGuids.DefaultCommunicationLayoutGuid, 
                                    MainForm.CommunicationLayoutPackagePair);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetSafeConversationLayoutGuid(
            LearningJourneyFile journeyFile, SceneFile sceneFile)
        {
            return GetSafeThemeGuid(journeyFile.ConversationLayoutGuid, 
                                    sceneFile.ConversationLayoutGuid, 
                                    ThemeGuids.DefaultConversationLayoutGuid, 
                                    MainForm.ConversationLayoutPackagePair);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetSafeHUDGuid(
            LearningJourneyFile journeyFile, SceneFile sceneFile)
        {
            return GetSafeThemeGuid(journeyFile.HUDGuid, 
                                    sceneFile.HUDGuid, 
                                    ThemeGuids.DefaultHUDGuid, 
                                    MainForm.HUDPackagePair);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetSafeLoadingScreenGuid(LearningJourneyFile journeyFile)
        {
            return GetSafeThemeGuid(journeyFile.LoadingScreenGuid, 
                                    journeyFile.LoadingScreenGuid, 
                                    ThemeGuids.DefaultLoadingScreenGuid, 
                                    MainForm.LoadingScreenPackagePair);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetSafeInventoryGuid(
            LearningJourneyFile journeyFile, SceneFile sceneFile)
        {
            return GetSafeThemeGuid(journeyFile.InventoryGuid, 
                                    sceneFile.InventoryGuid, 
                                    ThemeGuids.DefaultInventoryGuid, 
                                    MainForm.InventoryPackagePair);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Guid GetSafeThemeGuid(
            Guid journeyGuid, Guid sceneGuid, Guid fallbackGuid, 
            ResourcePackagePair packagePair)
        {
            // An empty scene guid skips the scene lookup entirely; a non-empty scene guid that the
            // package pair lacks also falls through to the journey guid.
            if (sceneGuid != Guid.Empty)
            {
                if (packagePair.ResourceExists(sceneGuid))
                {
                    return sceneGuid;
                }
            }

            // The journey guid is only checked for existence, not for being empty, and the
            // fallback is returned with no existence check; for example, if both the scene and
            // journey guids are missing from the package pair, the default guid is returned.
            if (packagePair.ResourceExists(journeyGuid))
            {
                return journeyGuid;
            }
            else
            {
                return fallbackGuid;
            }
        }
    }
}
