/*
 * Loads every scene in a learning journey whose file exists on disk and reports whether any scene
 * uses logic node types or interaction types that FeatureSetManager classes as advanced.
 * CheckJourney resolves each scene path, loads the scene with the shared resource package pairs
 * and passes it to CheckScene. CheckScene scans interactions directly and walks node data through
 * the recursive CheckNodeData. Flags from each scene are ORed into the journey result. Scenes
 * whose files are missing are dropped from the journey's own scene list, so the call changes the
 * journey object it is given.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Dratavex.Asset;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.Utils;

namespace JalleNix
{
    internal class JourneyFeatureChecker
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public static void CheckJourney(LearningJourneyFile journeyFile,
                                        ResourcePackagePair audioPackagePair,
                                        ResourcePackagePair animationPackagePair,
                                        ResourcePackagePair collectionLayoutPackagePair,
                                        ResourcePackagePair communicationLayoutPackagePair,
                                        ResourcePackagePair conversationLayoutPackagePair,
                                        ResourcePackagePair hudPackagePair,
                                        ResourcePackagePair loadingScreenPackagePair,
                                        ResourcePackagePair inventoryPackagePair,
                                        ResourcePackagePair videoPackagePair,
                                        ResourcePackagePair flashPackagePair,
                                        out bool containsAdvancedNodes,
                                        out bool containsAdvancedInteractions)
        {
            // Both outputs start false and can only switch to true, so a journey with no scenes,
            // or with every scene file missing, reports false for both.
            containsAdvancedNodes = false;
            containsAdvancedInteractions = false;
            List<SceneInfo> scenesNotFound = new List<SceneInfo>();
            foreach (SceneInfo sceneInfo in journeyFile.SceneFileInfo)
            {
                // The scene's stored directory is resolved against the journey file's directory,
                // and the scene's file name is appended straight after it with no separator added
                // here.
                string absoluteFileName = string.Concat(RelativePath.RelativePathToAbsolutePath(Path.GetDirectoryName(sceneInfo.RelativePathName),
                    Path.GetDirectoryName(journeyFile.PathName)), Path.GetFileName(sceneInfo.RelativePathName));

                if (File.Exists(absoluteFileName))
                {
                    bool containsAdvancedNodesInScene;
                    bool containsAdvancedInteractionsInScene;
                    SceneFile sceneFile = SceneFile.Load(absoluteFileName,
                                                         audioPackagePair,
                                                         animationPackagePair,
                                                         collectionLayoutPackagePair,
                                                         communicationLayoutPackagePair,
                                                         conversationLayoutPackagePair,
                                                         hudPackagePair,
                                                         inventoryPackagePair,
                                                         videoPackagePair,
                                                         flashPackagePair);
                    CheckScene(sceneFile, audioPackagePair, animationPackagePair, collectionLayoutPackagePair, communicationLayoutPackagePair, conversationLayoutPackagePair, hudPackagePair,
                        loadingScreenPackagePair, inventoryPackagePair, videoPackagePair, flashPackagePair, out containsAdvancedNodesInScene, out containsAdvancedInteractionsInScene);               
                                        
                    // Every scene that is found is still loaded and checked after both flags are
                    // true; this loop does not stop early.
                    containsAdvancedNodes |= containsAdvancedNodesInScene;
                    containsAdvancedInteractions |= containsAdvancedInteractionsInScene;
                    
                }
                else
                {
                    scenesNotFound.Add(sceneInfo);
                }
            }            
            // Missing entries are collected first and removed only after the first loop, so the
            // collection is never changed while it is being enumerated.
            foreach (SceneInfo sceneInfo in scenesNotFound)
            {
                journeyFile.SceneFileInfo.Remove(sceneInfo);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public static void CheckScene(SceneFile sceneFile,
                                     ResourcePackagePair audioPackagePair,
                                     ResourcePackagePair animationPackagePair,
                                     ResourcePackagePair collectionLayoutPackagePair,
                                     ResourcePackagePair communicationLayoutPackagePair,
                                     ResourcePackagePair conversationLayoutPackagePair,
                                     ResourcePackagePair hudPackagePair,
                                     ResourcePackagePair loadingScreenPackagePair,
                                     ResourcePackagePair inventoryPackagePair,
                                     ResourcePackagePair videoPackagePair,
                                     ResourcePackagePair flashPackagePair,
                                     out bool containsAdvancedNodes,
                                     out bool containsAdvancedInteractions)
        {
            containsAdvancedNodes = false;

            CheckNodeData(sceneFile.NodeData, ref containsAdvancedNodes);

            containsAdvancedInteractions = false;
            // The check stops at the first interaction whose type FeatureSetManager reports as
            // advanced; an empty interaction set leaves the flag false.
            foreach (KeyValuePair<string, InteractionData> pair in sceneFile.InteractionData)
            {
                if (containsAdvancedInteractions)
                    break;

                if (FeatureSetManager.TheFeatureSetManager.IsAdvancedInteractionType(pair.Value.GetInteractionType()))
                    containsAdvancedInteractions = true;
            }
        }

       [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        private static void CheckNodeData(IEnumerable<LogicNodeSaveData> nodeData, ref bool containsAdvancedNodes)
        {
            // Group nodes are not tested themselves. Instead, their first property is cast to
            // LogicGroupProperty and the group's inner node data is checked recursively, so an
            // advanced node nested at any depth marks the whole scene.
            foreach (LogicNodeSaveData savedLogicNode in nodeData)
            {
                    // The flag is shared by reference across recursion levels, so once any level
                    // sets it, each enclosing loop breaks at its next iteration.
                    if (containsAdvancedNodes)
                        break;

                    if (savedLogicNode.NodeType == typeof(LogicGroupNode))
                    {
                        // The cast throws InvalidCastException if a group's first property is some
                        // other type, and the indexing throws if the group has no properties.
                        LogicGroupProperty logicGroupProperty = (LogicGroupProperty)savedLogicNode.Properties[0];
                        CheckNodeData(logicGroupProperty.LogicDatabase.NodeData, ref containsAdvancedNodes);
                    }
                    else
                    {

                        if (FeatureSetManager.TheFeatureSetManager.IsAdvancedNodeType(savedLogicNode.NodeType))
                            containsAdvancedNodes = true;
                    }
            }
        }


    }

}
