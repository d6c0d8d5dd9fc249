/*
 * Turns a scene file and a logic graph into cscript text, appending lines to a main-loop function,
 * a conditional loop body, or a file builder. BuildScriptInitData emits start-up lines that hide
 * invisible entities and then hands off to BuildSplineScriptInitData, which creates spline
 * entities and their points in world space. The other builders each add functions or raw text to
 * the same CScriptFileBuilder: the loop body from connected logic nodes, OnLogicStart, collected
 * functions, radar pip calls and an optional string library read from disk. Output order follows
 * the order of AddLine and AddFunction calls, so the order in which callers invoke these methods
 * sets the layout of the generated script.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Dratavex.IO;
using Dratavex.Maths;

namespace JalleNix
{
	partial class CScriptPublisher
	{
        /// <summary>
        /// Writes start-up lines: the interaction lookup comes first, then a SetEntityRender( id, 0
        /// ) line for each NPC, character, object and billboard whose IsVisible is false, and the
        /// spline construction last. Each entity's script variable name comes from
        /// variableCollection.GetEntityIDVariable keyed by the scene dictionary key, so every
        /// hidden entity must already have a variable there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BuildScriptInitData(CScriptFunction mainLoop, Dratavex.IO.SceneFile sceneFile, LogicDatabase logicDatabase, VariableCollection variableCollection)
        {
            mainLoop.AddLine("CollectObjectInteraction_InteractionID := GetInteraction( \"CollectObjectInteraction\" )");

            foreach (KeyValuePair<string,NPCData> kvp in sceneFile.NPCData)
            {
                if (kvp.Value.IsVisible == false)
                {
                    // Visible entities get no line, so rendering is only ever switched off here,
                    // never on.
                    mainLoop.AddLine(
                        string.Format("SetEntityRender( {0}, 0 )",
                        variableCollection.GetEntityIDVariable(kvp.Key).Name));
                }
            }

            foreach (KeyValuePair<string,SelrovelCharacterData> kvp in sceneFile.SelrovelCharacterData)
            {
                if (kvp.Value.IsVisible == false)
                {
                    mainLoop.AddLine(
                        string.Format("SetEntityRender( {0}, 0 )", 
                        variableCollection.GetEntityIDVariable(kvp.Key).Name));
                }
            }

            foreach (KeyValuePair<string, ObjectData> kvp in sceneFile.ObjectData)
            {
                if (kvp.Value.IsVisible == false)
                {
                    mainLoop.AddLine(
                        string.Format("SetEntityRender( {0}, 0 )",
                        variableCollection.GetEntityIDVariable(kvp.Key).Name));
                }
            }

            foreach (KeyValuePair<string, BillboardData> kvp in sceneFile.BillboardData)
            {
                if (kvp.Value.IsVisible == false)
                {
                    mainLoop.AddLine(
                        string.Format("SetEntityRender( {0}, 0 )",
                        variableCollection.GetEntityIDVariable(kvp.Key).Name));
                }
            }

            // Build spline generation and start
            BuildSplineScriptInitData(mainLoop, sceneFile, logicDatabase, variableCollection);
        }

        /// <summary>
        /// Emits nothing at all when there are no splines; otherwise it writes, for each spline,
        /// one CreateEntity line, one AddSplinePointAs line per point and a closing
        /// TerminateSpline, then a blank separator line.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BuildSplineScriptInitData(CScriptFunction mainLoop, Dratavex.IO.SceneFile sceneFile, LogicDatabase logicDatabase, VariableCollection variableCollection)
        {
            if (sceneFile.SplineData.Count > 0)
            {
                mainLoop.AddLine("// Construct spline entities");
                foreach (KeyValuePair<string, SplineData> kvp in sceneFile.SplineData)
                {
                    string splineEntityName = variableCollection.GetEntityIDVariable(kvp.Key).Name;
                    // The dictionary key becomes both the entity's script name argument and the
                    // lookup key for its ID variable.
                    mainLoop.AddLine(string.Format("{0} := CreateEntity( \"{1}\", \"SplineEntity\" )", splineEntityName, kvp.Key));

                    SplineData thisSplineData = kvp.Value;
                    foreach (SplinePointData thisSplinePoint in thisSplineData.Points)
                    {
                        // Any point type other than Line falls through to the Curve form of the
                        // call.
                        string splinePointFunction = "Curve";
                        float xpointpos = 0;
                        float ypointpos = 0;
                        float zpointpos = 0;

                        if (SplinePointData.SplinePointType.Line == thisSplinePoint.Type)
                        {
                            // If it is a line, the function name is different
                            splinePointFunction = "Line";
                        }

                        // The position is made relative to the spline starting point
                        xpointpos = thisSplinePoint.Translation.X - thisSplineData.Translation.X;
                        ypointpos = thisSplinePoint.Translation.Y - thisSplineData.Translation.Y;
                        zpointpos = thisSplinePoint.Translation.Z - thisSplineData.Translation.Z;
                        // Points are transformed in a fixed order: offset from the spline origin,
                        // rotated about X, then Y, then Z, scaled per axis, and moved back by the
                        // spline translation. Changing this order changes where points land
                        // whenever rotation and non-uniform scale are both present.
                        Vector3 vHeightRot = new Vector3(xpointpos, ypointpos, zpointpos);
                        // This is pi/180, so the rotation angles are taken as degrees and
                        // converted to radians before the Rotate calls.
                        float RadianSize = 0.0174532925f;
                        vHeightRot.RotateX(thisSplineData.RotationAngles.X * RadianSize);
                        vHeightRot.RotateY(thisSplineData.RotationAngles.Y * RadianSize);
                        vHeightRot.RotateZ(thisSplineData.RotationAngles.Z * RadianSize);
                        xpointpos = vHeightRot.X;
                        ypointpos = vHeightRot.Y;
                        zpointpos = vHeightRot.Z;

                        // We also need to apply scaling to co-ordinates
                        xpointpos *= thisSplineData.Scale.X;
                        // Example with no rotation: point (12, 5, 0) and spline translation (10,
                        // 5, 0) give the offset (2, 0, 0); scale (2, 1, 1) makes it (4, 0, 0), and
                        // adding the translation back yields (14, 5, 0).
                        ypointpos *= thisSplineData.Scale.Y;
                        zpointpos *= thisSplineData.Scale.Z;

                        // Don't forget to add back in the translation for the spline
                        // because it is currently relative to the spline
                        xpointpos += thisSplineData.Translation.X;
                        ypointpos += thisSplineData.Translation.Y;
                        zpointpos += thisSplineData.Translation.Z;

                        // Add script for the point
                        mainLoop.AddLine(string.Format("AddSplinePointAs{0}( {1}, {2:F8}, {3:F8}, {4:F8} )",
                            splinePointFunction,
                            splineEntityName,
                            xpointpos,
                            ypointpos,
                            zpointpos));
                    }

                    // We still need to call TerminateSpline on the spline
                    mainLoop.AddLine(string.Format("TerminateSpline( {0} )", splineEntityName));
                }

                // Now add some speration space
                mainLoop.AddLine("");
            }
        }

        public static string HandCodedFileName = "";
		
        /// <summary>
        /// For each connected node, in the order ConnectedNodes yields them, the node's loop items
        /// are resolved, appended as one block of text, and only then is the node told resolution
        /// finished. A node returning null contributes no text, gets no post-resolve call and
        /// passes nothing to fontHandler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BuildScriptLoopData(JourneyExporter.Platform platform, CScriptConditional mainLoop, LogicDatabase logicDatabase, VariableCollection variableCollection, FontHandler fontHandler)
        {
            mainLoop.AddLine("//----------------------------------------------------------------------------------------");
			mainLoop.AddLine("// cscript generated from logic canvas");
			mainLoop.AddLine("");
			
			foreach (LogicNode node in logicDatabase.ConnectedNodes)
			{
				ScriptItemCollection scriptItems = node.GetLoopScriptItems(platform, variableCollection, logicDatabase);

                if (scriptItems != null)
                {
                    // Resolve must run before ToString so that the text appended reflects the
                    // resolved items.
                    scriptItems.Resolve(platform, variableCollection, logicDatabase);
                    mainLoop.AddLine(scriptItems.ToString());
                    node.PostLoopScriptItemResolved();

                    // Only nodes that produced loop items hand their strings to fontHandler.
                    node.GetUsedStrings(fontHandler);
                }
			}
        }

        /// <summary>
        /// Always adds exactly one OnLogicStart() function. When several start nodes are connected,
        /// the loop leaves lastNode on the final one enumerated, so only that node's action script
        /// fills the body; with none the function is empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BuildLogicStartData(JourneyExporter.Platform platform, CScriptFileBuilder builder, LogicDatabase logicDatabase, VariableCollection variableCollection)
		{
            LogicStartNode lastNode = null;

            foreach (LogicStartNode node in logicDatabase.ConnectedNodesOfType<LogicStartNode>())
            {
                lastNode = node;
            }
			
		    CScriptFunction logicFunction;
			
			if (lastNode == null)
			{
                logicFunction = builder.AddFunction("OnLogicStart()");
            }
            else
            {
                logicFunction = builder.AddFunction("OnLogicStart()");
                logicFunction.AddLine(BuildActionScriptData(
                    platform,
                    lastNode, 
                    "LogicStart",
                    variableCollection, 
                    logicDatabase));
            }
        }

        /// <summary>
        /// Adds one function per build item, named by appending "()" to FunctionName and carrying
        /// its comment, with a body generated from the item's StartNode under its ActionName.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BuildFunctionData(JourneyExporter.Platform platform, CScriptFileBuilder builder, FunctionCollection functionCollection, VariableCollection variableCollection, LogicDatabase logicDatabase)
        {
            foreach (FunctionBuildItem buildItem in functionCollection.FunctionBuildData)
            {
                CScriptFunction buildFunction = builder.AddFunction(
                    buildItem.FunctionName + "()",
                    buildItem.FunctionComment);
                buildFunction.AddLine(BuildActionScriptData(platform, buildItem.StartNode, buildItem.ActionName, variableCollection, logicDatabase));
            }
        }

        /// <summary>
        /// Adds an InitialiseRadarPips() function holding one call per NPC, character or object
        /// whose RadarDisplay label matches a key in the table below. Billboards are not scanned,
        /// and an unmatched label just produces no line.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BuildInitialiseRadarPipsMethod(CScriptFileBuilder builder, Dratavex.IO.SceneFile sceneFile, VariableCollection variableCollection)
        {
            CScriptFunction initFunction = builder.AddFunction("InitialiseRadarPips()");

            Dictionary<string, string> radarPipsFunctions = null;
            radarPipsFunctions = new Dictionary<string, string>();
            // Keys must match RadarDisplay text exactly, since lookup uses the default
            // case-sensitive string comparison; note "Magenta circle" maps to the purple function.
            radarPipsFunctions["Red circle"] = "AddRedCircleToRadar";
            radarPipsFunctions["Green circle"] = "AddGreenCircleToRadar";
            radarPipsFunctions["Magenta circle"] = "AddPurpleCircleToRadar";
            radarPipsFunctions["Yellow circle"] = "AddYellowCircleToRadar";

            // add other radar functions to dictionary
            radarPipsFunctions["Blue circle"] = "AddBlueCircleToRadar";
            radarPipsFunctions["Cyan circle"] = "AddCyanCircleToRadar";


            foreach (KeyValuePair<string, NPCData> kvp in sceneFile.NPCData)
            {
                string npcName;
                if (radarPipsFunctions.ContainsKey(kvp.Value.RadarDisplay))
                // for backwards compatibility if NPC has no radar effect then skip this NPC
                {
                    npcName = variableCollection.GetEntityIDVariable(kvp.Key).Name;
                    // Example: an NPC showing "Red circle" whose ID variable is named npc1 yields
                    // AddRedCircleToRadar( npc1 ).
                    initFunction.AddLine(string.Format("{0}( {1} )", radarPipsFunctions[kvp.Value.RadarDisplay], npcName));

                }

            }

            foreach (KeyValuePair<string, SelrovelCharacterData> kvp in sceneFile.SelrovelCharacterData)
            {
                if (radarPipsFunctions.ContainsKey(kvp.Value.RadarDisplay))
                {
                    string bcName = variableCollection.GetEntityIDVariable(kvp.Key).Name;
                    initFunction.AddLine(string.Format("{0}( {1} )",
                            radarPipsFunctions[kvp.Value.RadarDisplay], bcName));
                }
            }

            // now collectables
            foreach (KeyValuePair<string, ObjectData> kvp in sceneFile.ObjectData)
            {
                if (radarPipsFunctions.ContainsKey(kvp.Value.RadarDisplay))
                {
                    string objName = variableCollection.GetEntityIDVariable(kvp.Key).Name;
                    initFunction.AddLine(string.Format("{0}( {1} )",
                            radarPipsFunctions[kvp.Value.RadarDisplay], objName));
                }
            }


        }

        /// <summary>
        /// Adds one function per definition item; its body is the stored FunctionDefinition text
        /// placed in as a single line without further processing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BuildFunctionDefinitionData(CScriptFileBuilder builder, FunctionCollection functionCollection)
        {
            foreach (FunctionDefinitionItem funcDef in functionCollection.FunctionDefinitionData)
            {
                CScriptFunction f = builder.AddFunction(funcDef.FunctionName + "()", funcDef.FunctionComment);
                f.AddLine(funcDef.FunctionDefinition);
            }
        }

        /// <summary>
        /// Appends to the caller's list the camera entity name of every connected look-at or
        /// clear-look-at node, each name at most once, in the order first met. Names already in the
        /// list before the call are not added again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void GetLookAtCameras(List<string> lookAtCameras, LogicDatabase logicDatabase)
        {
            // remove duplicates, first extract a record of each cameralookatnode and outside ID
            foreach (LogicNode nextNode in logicDatabase.ConnectedNodes)
            {
                bool needLookAt = false;
                string lookID = "";
                if (nextNode is CameraLookAtNode)
                {
                    CameraLookAtNode cameraLookAtNode = (CameraLookAtNode)nextNode;
                    needLookAt = true;
                    lookID = cameraLookAtNode.CameraEntity.PublishableEntityName;
                }
                else if (nextNode is ClearCameraLookAtNode)
                {
                    ClearCameraLookAtNode clearCameraLookAtNode = (ClearCameraLookAtNode)nextNode;
                    needLookAt = true;
                    lookID = clearCameraLookAtNode.CameraEntity.PublishableEntityName;
                }

                // Other node types leave needLookAt false, so the empty lookID is never added.
                if ((needLookAt == true) && (lookAtCameras.Contains(lookID) == false))
                {
                    lookAtCameras.Add(lookID);
                }
            }
        }

        /// <summary>
        /// Only when some connected node is a StringCompareNode is the library file pasted in as
        /// raw text; otherwise nothing is added.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BuildStringUtilsFunctionData(CScriptFileBuilder builder, LogicDatabase logicDatabase)
        {
            // look through connected nodes to see if there is a string compare
            // node, if not then leave
            bool needsStringUtilsFunctions = false;
            foreach (LogicNode logicNode in logicDatabase.ConnectedNodes)
            {
                if (logicNode is StringCompareNode)
                {
                    needsStringUtilsFunctions = true;
                    // One match is enough, so the scan stops at the first string compare node.
                    break;
                }

            }

            if (needsStringUtilsFunctions == false)
            {
                return;
            }

            // read in file and add it to the collection of functions
            string stringLibPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "AuthoringToolData", "CScripts", "StringFuncs.cscript");
            // The two trailing line breaks keep the pasted library apart from whatever the builder
            // adds next.
            String stringLibData = System.IO.File.ReadAllText(stringLibPath) + "\r\n\r\n";
            builder.AddLine(stringLibData);
        }
    }
}
