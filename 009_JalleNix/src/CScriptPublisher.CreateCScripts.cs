/*
 * Generates one scene's cscript source and writes it to disk. It first creates the companion
 * script files (the main file, the forward-declaration file and, when the feature allows, the
 * hand-coded file). It then fills a single CScriptFileBuilder in order: declarations, the MainLoop
 * function, helper functions for cameras, the player, HUDs, progress bars and the communicator,
 * and finally the sections added by the Build* helpers. Most HUD and progress-bar code is driven
 * by the variable names in variableCollection. Each related name is derived by replacing the
 * "_Entity2DID" suffix, so those naming patterns must match the variables declared elsewhere. The
 * file goes to CScripts/<journey>/<scene>.cscript and is registered as a dependency.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.Asset;
using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Utils;
using TalraTec;

namespace JalleNix
{
    partial class CScriptPublisher
    {

#region Forward Declaration cscript functions

        /// <summary>
        /// Builds the scene's script in a fixed sequence, because several generated names must
        /// already exist when later parts refer to them. The usedVariableNamesytesy list is shared
        /// by the declaration step and the initialisation step. The HUD name list collected from
        /// the logic nodes feeds both InitialiseHUD and UpdateHUDs. The NoInlining attribute stops
        /// the JIT from inlining this method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CreateCScripts(JourneyExporter.Platform platform, Guid localeGuid, string learningJourneyName, LearningJourneyFile learningJourneyFile, SceneFile sceneFile, LogicDatabase logicDatabase, FunctionCollection functionCollection, StringTable stringBank, DependencyCollection dependancyCollection, VariableCollection variableCollection, FontHandler fontHandler, IReport report)
        {
            // Set up main cscript file
            CreateMainCScriptFile(learningJourneyName, learningJourneyFile, sceneFile, logicDatabase, dependancyCollection);

            // Create scripts for all other CScript libraries.
            CreateForwardDeclCScriptFile(learningJourneyName, learningJourneyFile, sceneFile, dependancyCollection);
            // The same feature flag also decides whether the main loop calls HandCodedUpdate().
            // Keep the two checks in step so the generated call and the hand-coded file are both
            // present or both absent.
            if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
            {
                CreateHandCodedCScriptFile(learningJourneyName, learningJourneyFile, sceneFile, dependancyCollection);
            }

            // Runs before any of the Build* steps below that read the same logic database.
            PrePublishLogicNodes(logicDatabase);

            CScriptFileBuilder cLogicSceneFile = new CScriptFileBuilder();
            BuildParticleScriptData(cLogicSceneFile, sceneFile, logicDatabase);

            // Holds one "<Name>LogicVariableValue" entry per journey logic variable; for example,
            // a variable "Score" gives "ScoreLogicVariableValue". The same list is passed to both
            // GetDeclarationScript and GetInitialisationScript, so declarations and
            // initialisations cover the same set. The progress-bar code also builds names with
            // this suffix.
            List<string> usedVariableNamesytesy = new List<string>();
            foreach (Dratavex.IO.LogicVariableData data in learningJourneyFile.LogicVariables) {
                usedVariableNamesytesy.Add(data.Name + "LogicVariableValue");
            }
            // Declarations come first in the builder, before particle-independent script variables
            // and the miscellaneous globals below.
            variableCollection.GetDeclarationScript(cLogicSceneFile, usedVariableNamesytesy);

            BuildScriptVariableData(cLogicSceneFile, sceneFile, logicDatabase);

            cLogicSceneFile.AddLine("// Miscellaneous global variables");

            // These globals are shared by the generated functions. g_showInventoryButton starts at
            // 1 and is read every loop iteration and by ResumeHud. g_currentInventoryEntity and
            // g_currentActionEntity start at 0 and are assigned in InitialiseHUD and UpdateHUDs.
            cLogicSceneFile.AddLine("integer g_followCameraEntity");
            cLogicSceneFile.AddLine("integer g_firstPersonCameraEntity");
            cLogicSceneFile.AddLine("float g_timeElapsed");
            cLogicSceneFile.AddLine("integer g_communicatorEntity");
            cLogicSceneFile.AddLine("Vector3 g_authoringTempVector");
            cLogicSceneFile.AddLine("string g_defaultFont := \"Tahoma/Tahoma_20_bold\"");
            cLogicSceneFile.AddLine("integer g_defaultFontID");
            cLogicSceneFile.AddLine("integer g_hideHud := 0");
            cLogicSceneFile.AddLine("integer g_activeHud := 0");
            cLogicSceneFile.AddLine("integer g_showInventoryButton := 1");
            cLogicSceneFile.AddLine("integer g_currentInventoryEntity := 0");
            cLogicSceneFile.AddLine("integer g_currentActionEntity := 0");

            // Only the top-level connected nodes are checked. The break stops the search at the
            // first SetScormDataNode, so the two Scorm strings are declared once even when several
            // such nodes exist.
            foreach (LogicNode logicNode in logicDatabase.ConnectedNodes)
            {
                if (logicNode is SetScormDataNode)
                {
                    // Ok.. We found a Scorm Node! Lets add the out variable.
                    cLogicSceneFile.AddLine("string JavaScriptCommandSetData");
                    cLogicSceneFile.AddLine("string JavaScriptCommandCommit := \"doLMSCommit();\"");
                    break;
                }
            }
            cLogicSceneFile.AddLine("");

            // The generated MainLoop runs the one-time initialisation calls, then variable
            // initialisation, camera overrides, radar pips and HUD setup. It calls OnLogicStart()
            // once and then enters an endless loop.
            CScriptFunction initialiseGame = cLogicSceneFile.AddFunction("MainLoop()");

            initialiseGame.AddLine("CreatePlayer()");
            initialiseGame.AddLine("InitialiseCameras()");
            initialiseGame.AddLine("InitialiseBillboards()");
            initialiseGame.AddLine("InitialiseParticles()");
            initialiseGame.AddLine("InitialiseGameTimer()");
            initialiseGame.AddLine("InitialiseGameScore()");
            initialiseGame.AddLine("InitialisePlayerLives()");
            initialiseGame.AddLine("CreateCommunicator()");
            initialiseGame.AddLine("InitialiseEntity( worldEntityID )");
            initialiseGame.AddLine("InitialiseRadarScript()");
            initialiseGame.AddLine("InitialisePadScript()");
            initialiseGame.AddLine("g_timeElapsed := 0.0");
            initialiseGame.AddLine("");

            // Uses the same name list as the declaration step, so every declared logic variable
            // value is also initialised.
            variableCollection.GetInitialisationScript(initialiseGame, usedVariableNamesytesy);
            BuildScriptInitData(initialiseGame, sceneFile, logicDatabase, variableCollection);

            initialiseGame.AddLine("CreateCameraOverrides()");
            initialiseGame.AddLine("InitialiseRadarPips()");
            initialiseGame.AddLine("InitialiseHUD()");
            initialiseGame.AddLine("");

            initialiseGame.AddLine("OnLogicStart()");
            // Each iteration runs the fixed update calls, then the HUD button checks, the debug
            // check, the time update, the optional hand-coded update and the logic-node loop code.
            // Every iteration ends with Wait().
            CScriptConditional mainLoopWhile = initialiseGame.AddConditional("while 1");
            mainLoopWhile.AddLine("UpdateCamera()");
            mainLoopWhile.AddLine("UpdateGameTimer()");
            mainLoopWhile.AddLine("UpdateGameScore()");
            mainLoopWhile.AddLine("UpdatePlayerLives()");
            mainLoopWhile.AddLine("UpdateRadar()");
            mainLoopWhile.AddLine("UpdateParticles()");

            mainLoopWhile.AddLine("UpdateProgressBars()");

            mainLoopWhile.AddLine("UpdateHUDText()");

            // When the inventory is open but its button is switched off, the generated code closes
            // the inventory and hides the button. The following if/else then sets visibility:
            // while the inventory is open both button entities are hidden; otherwise the inventory
            // button's visibility follows g_showInventoryButton.
            CScriptConditional ChecksHudInventoryIsOpen = mainLoopWhile.AddConditional("if ( IsInventoryOpen() and ( g_showInventoryButton = 0 ) )");
            ChecksHudInventoryIsOpen.AddLine("CloseInventory()");
            ChecksHudInventoryIsOpen.AddLine("SetEntity2DRender( g_currentInventoryEntity, 0 )");

            CScriptConditional ChecksHudInventoryIsOpenRender1 = mainLoopWhile.AddConditional("if ( IsInventoryOpen() )");
            ChecksHudInventoryIsOpenRender1.AddLine("SetEntity2DRender( g_currentInventoryEntity, 0 )");
            ChecksHudInventoryIsOpenRender1.AddLine("SetEntity2DRender( g_currentActionEntity, 0 )");


            CScriptConditional ChecksHudInventoryIsNotOpenRender = mainLoopWhile.AddConditional("else");
            ChecksHudInventoryIsNotOpenRender.AddLine("SetEntity2DRender( g_currentInventoryEntity, g_showInventoryButton )");

            // The action button is shown only when at least one interaction is possible, none is
            // running, and the inventory is closed; in every other case it is hidden.
            mainLoopWhile.AddLine("integer interactionCount := IsInteractionPossible()");
            CScriptConditional isInteractionPossibleConditional = mainLoopWhile.AddConditional("if ( interactionCount > 0 and not interaction and (IsInventoryOpen() = 0) )");
            isInteractionPossibleConditional.AddLine("SetEntity2DRender( g_currentActionEntity, 1 )");
            CScriptConditional interactionPossibleElseConditional = mainLoopWhile.AddConditional("else");
            interactionPossibleElseConditional.AddLine("SetEntity2DRender( g_currentActionEntity, 0 )");

            // In debug builds of the script, pressing numpad 4 moves the player to the current
            // camera position.
            CScriptConditional AmIDebugging = mainLoopWhile.AddConditional("if cscriptDebug");
            CScriptConditional AmIDebuggingCheck = AmIDebugging.AddConditional("if WasKeyPressed( KEY_NUMPAD4 )");
            
            AmIDebuggingCheck.AddLine("Vector3 translation");
            AmIDebuggingCheck.AddLine("GetEntityTranslation( cameraEntity, translation )");
            AmIDebuggingCheck.AddLine("SetEntityTranslationVector( playerEntity, translation )");

            mainLoopWhile.AddLine("");
            // Accumulates the per-frame timeStep, so g_timeElapsed is the total script time since
            // MainLoop reset it to 0.0.
            mainLoopWhile.AddLine("g_timeElapsed := g_timeElapsed + timeStep");

            if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
            {
                mainLoopWhile.AddLine("HandCodedUpdate()");
            }

            // Logic-node loop code is placed after the fixed updates and before Wait(), so it sees
            // this iteration's camera, timer and HUD state.
            BuildScriptLoopData(platform, mainLoopWhile, logicDatabase, variableCollection, fontHandler);

            mainLoopWhile.AddLine("Wait()");


            // Creates the follow camera and the first-person camera as children of the world
            // entity, both bound to playerEntity. Their entity IDs are stored in the globals used
            // by the camera switches.
            CScriptFunction resetPosFunction = cLogicSceneFile.AddFunction("InitialiseCameras()");
            resetPosFunction.AddLine("g_followCameraEntity := CreateEntity( \"followCamera\", \"FollowCamera\" )");
            resetPosFunction.AddLine("AddChildEntityToFront( worldEntityID, g_followCameraEntity )");
            resetPosFunction.AddLine("SetFollowCameraEntity( g_followCameraEntity, playerEntity )");
            mainLoopWhile.AddLine("");
            resetPosFunction.AddLine("g_firstPersonCameraEntity := CreateEntity( \"firstPersonCamera\", \"FirstPersonCamera\" )");
            resetPosFunction.AddLine("AddChildEntityToFront( worldEntityID, g_firstPersonCameraEntity )");
            resetPosFunction.AddLine("SetFirstPersonCameraEntity( g_firstPersonCameraEntity, playerEntity )");
            mainLoopWhile.AddLine("");

            // Start the game in the correct camera view
            if (learningJourneyFile.DefaultSceneSettings.DefaultCamera == Dratavex.IO.DefaultSceneSettings.Camera.FirstPerson)
            {
                resetPosFunction.AddLine("SetCamera( g_firstPersonCameraEntity )");
            }
            else
            {
                resetPosFunction.AddLine("SetCamera( g_followCameraEntity )");
            }


            // Creates one look-at override entity per camera name from GetLookAtCameras. For
            // example, a name "Gate" gives an entity "GateCameraOverride", whose ID goes into that
            // name's override variable and which is attached to the "GateCameraEntity" variable's
            // camera. When no names are found, the generated function has an empty body.
            CScriptFunction cameraOverridesFunction = cLogicSceneFile.AddFunction("CreateCameraOverrides()");
            List<string> cameraOverrideNames = new List<string>();
            GetLookAtCameras(cameraOverrideNames, logicDatabase);
            if (cameraOverrideNames.Count > 0)
            {
                bool firstPlayerCamera = false;
                Variable tempfollowcamera = null;
                foreach (String cameraOverrideName in cameraOverrideNames)
                {
                    Variable cameraOverrideIDVariable = variableCollection.GetCameraOverrideIDVariable(cameraOverrideName);

                    string cameraEntity;
                    // The two player camera names map to the global camera entities instead of a
                    // scene camera variable.
                    if (cameraOverrideName == "1st Person Player Camera")
                    {
                        cameraEntity = "g_firstPersonCameraEntity";
                    }
                    else if (cameraOverrideName == "3rd Person Player Camera")
                    {
                        cameraEntity = "g_followCameraEntity";
                        firstPlayerCamera = true;
                        tempfollowcamera = cameraOverrideIDVariable;
                    }
                    else
                    {
                        Variable cameraEntityVariable = variableCollection.GetEntityIDVariable(cameraOverrideName + "CameraEntity");
                        cameraEntity = cameraEntityVariable.Name;
                    }

                    cameraOverridesFunction.AddLine(String.Format("{0} := CreateEntity( \"{1}CameraOverride\", \"LookAtCameraOverride\" )", cameraOverrideIDVariable.Name, cameraOverrideName));
                    cameraOverridesFunction.AddLine(String.Format("AddChildEntityToFront( worldEntityID, {0} )", cameraOverrideIDVariable.Name));
                    cameraOverridesFunction.AddLine(String.Format("SetCameraToOverride( {0}, {1} )", cameraOverrideIDVariable.Name, cameraEntity));

                }
                // The flag is set only for the "3rd Person Player Camera" name. After all
                // overrides are created, that override becomes the active camera; if the name
                // appears more than once, the last matching override variable is used.
                if (firstPlayerCamera)
                {
                    cameraOverridesFunction.AddLine(String.Format("SetCamera( {0} )", tempfollowcamera.Name));
                }

            }

            // UpdateCamera only acts in debug mode. Numpad 7 returns to the follow camera; numpad
            // 8 moves the free camera to the current camera position and switches to it.
            CScriptFunction updateCameraFunction = cLogicSceneFile.AddFunction("UpdateCamera()");

            CScriptConditional debugCameraConditional = updateCameraFunction.AddConditional("if cscriptDebug");
            CScriptConditional switchToThirdPerson = debugCameraConditional.AddConditional("if WasKeyPressed( KEY_NUMPAD7 )");
            switchToThirdPerson.AddLine("SetCamera( g_followCameraEntity )");

            CScriptConditional switchToFirstPerson = debugCameraConditional.AddConditional("elseif WasKeyPressed( KEY_NUMPAD8 )");
            switchToFirstPerson.AddLine("Vector3 translation");
            switchToFirstPerson.AddLine("GetEntityTranslation( cameraEntity, translation )");
            switchToFirstPerson.AddLine("SetEntityTranslationVector( freeCameraEntityID, translation )");
            switchToFirstPerson.AddLine("SetCamera( freeCameraEntityID )");


            // Spawns the player from its definition under the world entity. It places the player
            // at startPosition and applies startAngle as the middle Euler component, with the
            // other two components at 0.0.
            CScriptFunction createPlayerFunction = cLogicSceneFile.AddFunction("CreatePlayer()");
            createPlayerFunction.AddLine("playerEntity := CreateEntityFromDefinition( \"Player\", \"Player\", \"PlayerDefinition\" )");
            createPlayerFunction.AddLine("AddChildEntity( worldEntityID, playerEntity )");
            createPlayerFunction.AddLine("");
            createPlayerFunction.AddLine("SetEntityTranslationVector( playerEntity, startPosition )");
            createPlayerFunction.AddLine("SetEntityEulerRotation( playerEntity, 0.0, startAngle, 0.0 )");

            // Stops an interaction only if one is running.
            CScriptFunction interactionStop = cLogicSceneFile.AddFunction("InteractionStop()");
            CScriptConditional ifInteraction = interactionStop.AddConditional("if interaction");
            ifInteraction.AddLine("StopInteraction()");

            // Loads the default font first, so g_defaultFontID is set before any HUD entities are
            // fetched.
            CScriptFunction initialiseHudFunction = cLogicSceneFile.AddFunction("InitialiseHUD()");
            initialiseHudFunction.AddLine("g_defaultFontID := LoadFont( g_defaultFont )");

            // Collect the names of all HUDs used by the custom HUD control nodes
            List<string> HuDNames = new List<string>();
            // Collects the distinct HUD names referenced by any CustomHUDControlNode found
            // recursively. The Contains check keeps each name once, in first-seen order. This list
            // drives both the DefaultHUD button setup below and the per-HUD blocks in UpdateHUDs.
            List<LogicNode> customHudNodes = new List<LogicNode>();
            logicDatabase.GetNodesOfTypeRecursive(typeof(CustomHUDControlNode), ref customHudNodes);
            foreach (LogicNode logicNode in customHudNodes)
            {
                CustomHUDControlNode customHudNode = (CustomHUDControlNode)logicNode;
                foreach (NodeProperty nodeProperty in customHudNode.Properties)
                {
                    if (nodeProperty is HudProperty)
                    {
                        HudProperty hudProperty = (HudProperty)nodeProperty;
                        if (!HuDNames.Contains(hudProperty.HudName))
                        {
                            HuDNames.Add(hudProperty.HudName);
                        }
                    }
                }
            }

            // Each integer variable whose name contains both "HUD" and "_Entity2DID" names a 2D
            // entity. The entity name is the variable name with that suffix removed; for example,
            // "AHUDText1_Entity2DID" fetches entity "AHUDText1" and makes it visible. HUDText
            // entities also get "<base>TextToDisplay" set from the string bank entry keyed by
            // "<base>", after tag substitution.
            foreach (Variable variable in variableCollection.Variables.Values)
            {
                if (variable is IntVariable)
                {
                    IntVariable hudVarible = (IntVariable)variable;

                    if (hudVarible.Name.Contains("HUD"))
                    {
                        if (hudVarible.Name.Contains("_Entity2DID"))
                        {
                            string entityVarName = variable.Name.Replace("_Entity2DID", "");
                            initialiseHudFunction.AddLine(String.Format("{0} := GetEntity2D( \"{1}\" )", variable.Name, entityVarName));
                            initialiseHudFunction.AddLine(String.Format("SetEntity2DRender( {0}, 1 )", variable.Name));

                            if (hudVarible.Name.Contains("HUDText")) // reading from StringTable.cs - restricting it to just HUDTEXTs
                            {
                                string variableToBeChanged = hudVarible.Name.Replace("_Entity2DID", "TextToDisplay");
                                string nameOfControlCorrespodingToString = hudVarible.Name.Replace("_Entity2DID", "");

                                string stringToSetTextTo;
                                stringBank.StringMap.TryGetValue(nameOfControlCorrespodingToString, out stringToSetTextTo);
                                stringToSetTextTo = StringBankPublisher.UpdateStringTags(stringToSetTextTo, variableCollection);
                                initialiseHudFunction.AddLine(string.Format("{0} := \"{1}\"", variableToBeChanged, stringToSetTextTo));
                            }
                        }
                        
                    }
                }
            }


            // Only "DefaultHUD" gets its inventory and action buttons fetched and hidden here; the
            // other HUDs' buttons are handled per HUD in UpdateHUDs.
            foreach(String hudname in HuDNames)
            {
                if (hudname.Equals("DefaultHUD"))
                {
                    initialiseHudFunction.AddLine(string.Format("{0} := GetEntity2D( \"{1}\" )", hudname + "InventoryButtonID", (hudname + "InventoryButton")));
                    initialiseHudFunction.AddLine(string.Format("SetEntity2DRender( {0}, 0 )", (hudname + "InventoryButtonID")));
                    initialiseHudFunction.AddLine(string.Format("{0} := GetEntity2D( \"{1}\" )", hudname + "ActionButtonID", (hudname + "ActionButton")));
                    initialiseHudFunction.AddLine(string.Format("SetEntity2DRender( {0}, 0 )", (hudname + "ActionButtonID")));
                }
            }

            // Points the current inventory and action globals at the default HUD's buttons. It
            // then calls UpdateHUDs, so the starting g_activeHud value decides which buttons are
            // shown.
            initialiseHudFunction.AddLine("tempIntVar := GetEntity2D( \"_HUDInventoryButton\" )");
            initialiseHudFunction.AddLine("g_currentInventoryEntity := tempIntVar");
            initialiseHudFunction.AddLine("tempIntVar := GetEntity2D( \"DefaultHudActionButton\" )");
            initialiseHudFunction.AddLine("g_currentActionEntity := tempIntVar");
            initialiseHudFunction.AddLine("UpdateHUDs()");

            // Code for updating HUD text
            CScriptFunction updateHudText = cLogicSceneFile.AddFunction("UpdateHUDText()");

            foreach (Variable var in variableCollection.Variables.Values)
            {
                if (var is IntVariable)
                {
                    IntVariable HUDTextVar = (IntVariable)var;

                    if (HUDTextVar.Name.Contains("HUDText") && HUDTextVar.Name.Contains("_Entity2DID"))
                    {
                        string TextStringToDisplay = HUDTextVar.Name.Replace("_Entity2DID", "TextToDisplay");
                        
                        string RenderVariableBool = HUDTextVar.Name.Replace("_Entity2DID", "Render");

                        CScriptConditional hudTextConditional = updateHudText.AddConditional(string.Format("if ( {0} = 1 )", RenderVariableBool));
                        hudTextConditional.AddLine(string.Format("SetTextEntity2DText( {0}, {1} )", HUDTextVar.Name, TextStringToDisplay));
                    }
                }
            }


            CScriptFunction updateProgressBars = cLogicSceneFile.AddFunction("UpdateProgressBars()");


            // Counts matched bars so that each bar's generated locals get unique names
            // (barLength1, barHeight1, and so on), since all of them live in the same function.
            int barcount = 0;

            
            foreach (Variable variable in variableCollection.Variables.Values)
            {
                if (variable is IntVariable)
                {
                    IntVariable intVariable = (IntVariable)variable;

                    // The excluded substrings drop the bar's companion variables, so each bar is
                    // matched once, through its entity ID variable. The companion names are then
                    // derived from that name; for example, "AHUDProgressB_Entity2DID" gives
                    // "AHUDProgressBMax", "AHUDProgressBMin", "AHUDProgressBSize",
                    // "AHUDProgressBVariable" and so on.
                    if (intVariable.Name.Contains("HUDProgress") && !variable.Name.Contains("Render") && !intVariable.Name.Contains("Max") && !variable.Name.Contains("Min") && !intVariable.Name.Contains("Value") && !variable.Name.Contains("Variable") && !variable.Name.Contains("HDI") && !variable.Name.Contains("IsHorizontal") && !variable.Name.Contains("ShowControl"))
                    {
                        barcount++;
                        
                        IntVariable barDimension = (IntVariable)variable;
                        
                        string barMax = barDimension.Name;
                        string barMin = barDimension.Name;
                        string barValue = barDimension.Name;
                        string barRender = barDimension.Name;
                        string barSize = barDimension.Name;
                        string barVar = barDimension.Name;
                        string barHorizontal = barDimension.Name;


                        barMax = barMax.Replace("_Entity2DID", "Max");
                        barMin = barMin.Replace("_Entity2DID", "Min");
                        barValue = barValue.Replace("_Entity2DID", "Value");
                        barRender = barRender.Replace("_Entity2DID", "Render");
                        barSize = barSize.Replace("_Entity2DID", "Size");
                        barVar = barVar.Replace("_Entity2DID", "Variable");
                        barHorizontal = barHorizontal.Replace("_Entity2DID", "IsHorizontal");

                        // If another integer's name contains the bar's "Variable" name, the text left
                        // after removing it gets "LogicVariableValue" appended and becomes the
                        // value the bar reads. When several names match, the last one in the
                        // collection wins; with no match the bar keeps its own "Value" variable.
                        foreach (Variable vars in variableCollection.Variables.Values)
                        {
                            if (vars is IntVariable)
                            {
                                // Example: if barVar is "AHUDProgressBVariable" and another
                                // integer is named "AHUDProgressBVariableScore", removing barVar
                                // leaves "Score". The bar then reads "ScoreLogicVariableValue".
                                if (vars.Name.Contains(barVar) && vars.Name != barVar)
                                {
                                        barValue = vars.Name.Replace(barVar, "");
                                        int lenghTrimp = barValue.Length;
                                        barValue = barValue.Insert(lenghTrimp, "LogicVariableValue");
                                }
                            }
                        }


                        // Inside the render check, the full size vector gives the starting length
                        // [0] and height [1]. Only the axis chosen by IsHorizontal is scaled by
                        // (value - min) / (max - min). Example: min 0, max 100, value 25, size
                        // [200, 20], horizontal: length 0.25 * 200 = 50 and height stays 20.
                        CScriptConditional ifBarRenders = (CScriptConditional)updateProgressBars.AddConditional(String.Format("if ({0} = 1)", barRender));
                        
                        CScriptLine barScaleX = (CScriptLine)ifBarRenders.AddLine(string.Format("float barLength{0} := {1}[ 0 ]", barcount, barSize));
                        
                        CScriptLine barScaleY = (CScriptLine)ifBarRenders.AddLine(string.Format("float barHeight{0} := {1}[ 1 ]", barcount, barSize));

                        CScriptConditional setOrentationType = ifBarRenders.AddConditional(String.Format("if {0}", barHorizontal));

                        setOrentationType.AddLine(string.Format("barLength{3} := ( ({1} - {2}) / ({0} - {2}) ) * {4}[ 0 ]", barMax, barValue, barMin, barcount, barSize));

                        CScriptConditional setOrentationTypeElse = ifBarRenders.AddConditional("else");
                        setOrentationTypeElse.AddLine(string.Format("barHeight{3} := ( ({1} - {2}) / ({0} - {2}) ) * {4}[ 1 ]", barMax, barValue, barMin, barcount, barSize));



                        // The computed size is applied to the bar's own 2D entity.
                        ifBarRenders.AddLine(String.Format("SetEntity2DSize( {0}, barLength{1}, barHeight{1} )", intVariable.Name, barcount));
                    }
                }
            }

            CScriptFunction updateHuds = cLogicSceneFile.AddFunction("UpdateHUDs()");

            // When g_activeHud is 1, the default HUD's inventory and action buttons are registered
            // and shown, and the previous action entity is hidden first. Otherwise both default
            // buttons are hidden. The per-HUD blocks that follow are separate if/else pairs, not
            // part of this branch.
            CScriptConditional changeActiveHud = updateHuds.AddConditional(@"if ( g_activeHud = 1 )");
            // One temporary integer variable is reused for every entity lookup in this branch and
            // the else branch.
            string tempHud = variableCollection.GetTempIntVariable().Name;
            changeActiveHud.AddLine(string.Format("{0} := GetEntity2D( \"_HUDInventoryButton\" )", tempHud));
            changeActiveHud.AddLine("SetInventoryButtonEntity( %INVENTORYBUTTONID% )".Replace("%INVENTORYBUTTONID%", tempHud));
            changeActiveHud.AddLine(string.Format("g_currentInventoryEntity := {0}", tempHud));
            changeActiveHud.AddLine(string.Format("SetEntity2DRender( {0}, 1 )", tempHud));
            // The if and its braces are emitted as plain text lines, not through AddConditional.
            changeActiveHud.AddLine("if g_currentActionEntity");
            changeActiveHud.AddLine("{");
            changeActiveHud.AddLine("SetEntity2DRender( g_currentActionEntity , 0 )");
            changeActiveHud.AddLine("}");
            changeActiveHud.AddLine(string.Format("{0} := GetEntity2D( \"DefaultHudActionButton\" )", tempHud));
            changeActiveHud.AddLine("SetActionButtonEntity( %ACTIONBUTTONID% )".Replace("%ACTIONBUTTONID%", tempHud));
            changeActiveHud.AddLine("g_currentActionEntity := %ACTIONBUTTONRENDEREDID%".Replace("%ACTIONBUTTONRENDEREDID%", tempHud));
            changeActiveHud.AddLine("SetEntity2DRender( g_currentActionEntity , 1 )");

            CScriptConditional ifInitialise = updateHuds.AddConditional("else");
            ifInitialise.AddLine(string.Format("{0} := GetEntity2D( \"_HUDInventoryButton\" )", tempHud));
            ifInitialise.AddLine(string.Format("SetEntity2DRender( {0}, 0 )", tempHud));
            ifInitialise.AddLine("%RENDERTEMPHUD% := GetEntity2D( \"DefaultHudActionButton\" )".Replace("%RENDERTEMPHUD%", tempHud));
            ifInitialise.AddLine(string.Format("SetEntity2DRender( {0}, 0 )", tempHud));


            // Extracts each HUD's .hud resource into the Resources folder, named by its GUID, so
            // it can be loaded below. DefaultHUD is looked up as a system resource and other HUDs
            // as user resources.
            foreach (string hudName in HuDNames)
            {
                string resourcePath = System.IO.Path.Combine(Application.StartupPath, "Resources");
                Guid hudGuid;
                if (hudName == "DefaultHUD")
                {
                    hudGuid = MainForm.HUDPackagePair.LookupSystemResourceGuid("DefaultHUD.hud");
                }
                else
                {
                    hudGuid = MainForm.HUDPackagePair.LookupUserResourceGuid(hudName + ".hud");
                }
                string hudFilename = System.IO.Path.Combine(resourcePath, hudGuid + ".hud");
                MainForm.HUDPackagePair.ExtractResource(hudGuid, hudFilename, true);

                // HUD index is the 1-based position of the HUD in the package
                int hudIndex = 0;
                int resourceIndex = 0;
                foreach (Guid resourceGuid in MainForm.HUDPackagePair.ResourceGuids)
                {
                    resourceIndex++;
                    if (resourceGuid == hudGuid)
                    {
                        hudIndex = resourceIndex;
                    }
                }

                HUDFile hudFile = HUDFile.Load(hudFilename);
                // DefaultHUD is loaded but gets no block here; its buttons are handled by the
                // fixed g_activeHud = 1 branch above.
                if (hudName != "DefaultHUD")
                {
                    CScriptConditional currentHudCond = updateHuds.AddConditional(string.Format("if ( g_activeHud = {0})", hudIndex));
                    string temphudtoRender = "";
                    // Builds each control's name as the HUD name, then "HUD", a type word and the
                    // control name. For example, HUD "Main" with text box "Score" gives
                    // "MainHUDTextScore". While this HUD is active, its Render flag copies
                    // ShowControl and its entity's visibility follows ShowControl. Mandatory
                    // controls are skipped, and unmatched control types get no type word.
                    foreach (LayoutControlFileData layoutControl in hudFile.Data.LayoutControls)
                    {
                        temphudtoRender = hudFile.Name + "HUD";
                        if (layoutControl.Mandatory)
                        {
                            continue;
                        }

                        if (layoutControl is LayoutHudTextBoxFileData || layoutControl is LayoutTextBoxFileData)
                        {
                            temphudtoRender += "Text";
                        }
                        else if (layoutControl is LayoutHudImageFileData || layoutControl is LayoutImageFileData)
                        {
                            temphudtoRender += "Image";
                        }
                        else if (layoutControl is LayoutHudProgressBarFileData || layoutControl is LayoutProgressBarFileData)
                        {
                            temphudtoRender += "Progress";
                        }
                        else if (layoutControl is LayoutButtonFileData)
                        {
                            temphudtoRender += "Button";
                        }

                        temphudtoRender += layoutControl.Name;
                        currentHudCond.AddLine(string.Format("{0}Render := {0}ShowControl", temphudtoRender));
                        currentHudCond.AddLine(string.Format("SetEntity2DRender( {0}_Entity2DID , {0}ShowControl )", temphudtoRender));
                    }

                    // Makes this HUD's own inventory and action buttons the current ones, hiding
                    // the previous action entity before showing the new one.
                    currentHudCond.AddLine(string.Format("SetInventoryButtonEntity( {0} )", hudFile.Name + "InventoryButtonID"));
                    currentHudCond.AddLine(string.Format("g_currentInventoryEntity := {0}", hudFile.Name + "InventoryButtonID"));
                    currentHudCond.AddLine(string.Format("SetEntity2DRender( {0} , 1 )", hudFile.Name + "InventoryButtonID"));

                    currentHudCond.AddLine("if g_currentActionEntity");
                    currentHudCond.AddLine("{");
                    currentHudCond.AddLine("SetEntity2DRender( g_currentActionEntity , 0 )");
                    currentHudCond.AddLine("}");

                    currentHudCond.AddLine(string.Format("SetActionButtonEntity( {0} )", hudFile.Name + "ActionButtonID"));
                    currentHudCond.AddLine(string.Format("g_currentActionEntity := {0}", hudFile.Name + "ActionButtonID"));
                    currentHudCond.AddLine(string.Format("SetEntity2DRender( {0} , 1 )", hudFile.Name + "ActionButtonID"));

                    // Pairs with the index test above, so whenever another HUD is active, every
                    // non-mandatory control of this HUD has its Render flag cleared and its entity
                    // hidden, along with its two buttons.
                    CScriptConditional hudButtonConditional = updateHuds.AddConditional("else");
                    foreach (LayoutControlFileData layoutControl in hudFile.Data.LayoutControls)
                    {
                        temphudtoRender = hudFile.Name + "HUD";
                        if (layoutControl.Mandatory)
                        {
                            continue;
                        }

                        if (layoutControl is LayoutHudTextBoxFileData || layoutControl is LayoutTextBoxFileData)
                        {
                            temphudtoRender += "Text";
                        }
                        else if (layoutControl is LayoutHudImageFileData || layoutControl is LayoutImageFileData)
                        {
                            temphudtoRender += "Image";
                        }
                        else if (layoutControl is LayoutHudProgressBarFileData || layoutControl is LayoutProgressBarFileData)
                        {
                            temphudtoRender += "Progress";
                        }
                        else if (layoutControl is LayoutButtonFileData)
                        {
                            temphudtoRender += "Button";
                        }

                        // The Render-suffixed name is assigned 0 first. The Replace then turns it
                        // into the entity ID name, for example "MainHUDTextScoreRender" into
                        // "MainHUDTextScore_Entity2DID".
                        temphudtoRender = temphudtoRender + layoutControl.Name + "Render";

                        hudButtonConditional.AddLine(string.Format("{0} := 0", temphudtoRender));

                        temphudtoRender = temphudtoRender.Replace("Render", "_Entity2DID");

                        hudButtonConditional.AddLine(string.Format("SetEntity2DRender( {0} , 0 )", temphudtoRender));
                    }

                    hudButtonConditional.AddLine(string.Format("SetEntity2DRender( {0} , 0 )", hudFile.Name + "InventoryButtonID"));
                    hudButtonConditional.AddLine(string.Format("SetEntity2DRender( {0} , 0 )", hudFile.Name + "ActionButtonID"));
                }
            }


            // HideHud hides the current buttons and every HUD button entity unconditionally. Every
            // other HUD entity is handled only if its "<base>Render" flag is set: while an
            // interaction runs, its visibility follows "<base>HDI"; otherwise it is hidden.
            CScriptFunction HideHudFunction = cLogicSceneFile.AddFunction("HideHud()");
            HideHudFunction.AddLine("SetEntity2DRender( g_currentInventoryEntity, 0 )");
            HideHudFunction.AddLine("SetEntity2DRender( g_currentActionEntity, 0 )");

             // Go through every Hud and get the render Variables and set thos render variables to hide2d
             foreach (Variable variable in variableCollection.Variables.Values)
             {
                 if (variable.Name.Contains("HUDButton") && variable.Name.Contains("_Entity2DID"))
                 {
                     HideHudFunction.AddLine(string.Format("SetEntity2DRender( {0}, 0 )", variable.Name));
                 }
                 else if (variable.Name.Contains("HUD") && variable.Name.Contains("_Entity2DID"))
                 {
                     string renderVariableName = variable.Name.Replace("_Entity2DID", "Render");
                     string interactionVarBool = variable.Name.Replace("_Entity2DID", "HDI");

                     CScriptConditional changeRender = HideHudFunction.AddConditional(string.Format("if ({0} and interaction)", renderVariableName));
                     changeRender.AddLine(string.Format("SetEntity2DRender( {0}, {1})", variable.Name, interactionVarBool));

                     CScriptConditional notChangeRender = HideHudFunction.AddConditional(string.Format("if ({0} and not interaction)", renderVariableName));
                     notChangeRender.AddLine(string.Format("SetEntity2DRender( {0}, 0)", variable.Name));
                 }
             }

             // ResumeHud restores the inventory button according to g_showInventoryButton and
             // always shows the action button. Only when g_hideHud is 0 does it re-show each HUD
             // entity whose ShowControl and Render flags are both set; when either flag is clear,
             // the following else hides the entity.
             CScriptFunction RestoreHudFunction = cLogicSceneFile.AddFunction("ResumeHud()");
            RestoreHudFunction.AddLine("SetEntity2DRender( g_currentInventoryEntity, g_showInventoryButton )");
            RestoreHudFunction.AddLine("SetEntity2DRender( g_currentActionEntity, 1 )");

             CScriptConditional ifRender = RestoreHudFunction.AddConditional("if ( g_hideHud = 0 )");

             foreach (Variable variable in variableCollection.Variables.Values)
             {
                 if (variable.Name.Contains("HUD") && variable.Name.Contains("_Entity2DID"))
                 {
                     string renderVariablename = variable.Name.Replace("_Entity2DID", "ShowControl");
                     string renderVariablename2 = variable.Name.Replace("_Entity2DID", "Render");

                     CScriptConditional changeRender = (CScriptConditional)ifRender.AddConditional(string.Format("if ( {0} and {1} )", renderVariablename, renderVariablename2));
                     changeRender.AddLine(string.Format("SetEntity2DRender( {0}, 1 )", variable.Name));

                     CScriptConditional notChangeRender = ifRender.AddConditional("else");
                     notChangeRender.AddLine("SetEntity2DRender( %RENDERVARIABLE%, 0 )".Replace("%RENDERVARIABLE%", variable.Name));
                 }
             }

            // The communicator entity is created hidden under the world entity.
            CScriptFunction createCommunicatorFunction = cLogicSceneFile.AddFunction("CreateCommunicator()");
            createCommunicatorFunction.AddLine("g_communicatorEntity := CreateEntityFromDefinition( \"Communicator\", \"InteractionEntity\", \"Communicator\" )");
            createCommunicatorFunction.AddLine("SetEntityRender( g_communicatorEntity, 0 )");
            createCommunicatorFunction.AddLine("AddChildEntity( worldEntityID, g_communicatorEntity )");

            // Acts on interactionEntity1 only when it is non-zero. It disables that entity's
            // interaction, stops the interaction, returns the entity to its "Idle" state and
            // deactivates it.
            CScriptFunction endCommunicationFunction = cLogicSceneFile.AddFunction("EndCommunication()");
            endCommunicationFunction.AddLine("constant_integer entity := interactionEntity1");
            CScriptConditional ifEntity = endCommunicationFunction.AddConditional("if entity");
            ifEntity.AddLine("SetEntityInteraction( entity, 0 )");
            ifEntity.AddLine("StopInteraction()");
            ifEntity.AddLine("SetEntityFSMState( entity, \"Idle\" )");
            ifEntity.AddLine("SetEntityActive( entity, 0 )");

            // Standalone and iPhone builds get an ExternalParamValue stub that always returns an
            // empty string. A scene with any Scorm node among its connected nodes adds one
            // warning; the break stops the search after the first such node.
            if (platform == JourneyExporter.Platform.Standalone || platform == JourneyExporter.Platform.iPhone)
            {
                CScriptFunction externalParamValueFunction = cLogicSceneFile.AddFunction("ExternalParamValue(string value) string");
                externalParamValueFunction.AddLine("return \"\" ");

                foreach (LogicNode logicNode in logicDatabase.ConnectedNodes)
                {
                    if (logicNode is GetScormDataNode || logicNode is SetScormDataNode || logicNode is InitialiseScormNode || logicNode is FinishScormNode)
                    {
                        report.AddWarning("Platform incompatible with Scorm nodes.", String.Format("Scene {0} contains Scorm nodes. These will do nothing in standalone or iPad / iPhone versions", sceneFile.Name));
                        break;
                    }
                }
            }

            // The remaining sections are appended to the same builder in this order, after all the
            // functions generated above.
            BuildLogicStartData(platform, cLogicSceneFile, logicDatabase, variableCollection);
            BuildFunctionDefinitionData(cLogicSceneFile, functionCollection);
            BuildMCQFunctionData(localeGuid, sceneFile.LocalisedStringTable, cLogicSceneFile, sceneFile, stringBank, logicDatabase, variableCollection, functionCollection, fontHandler);
            BuildOptionListFunctionData(cLogicSceneFile, sceneFile, stringBank, logicDatabase, variableCollection, functionCollection);
            BuildManipulateEntityFunctionData(cLogicSceneFile, sceneFile, stringBank, logicDatabase, functionCollection);
            BuildFunctionData(platform, cLogicSceneFile, functionCollection, variableCollection, logicDatabase);
            BuildInitialiseRadarPipsMethod(cLogicSceneFile, sceneFile, variableCollection);

            BuildOnCollectFunctionData(cLogicSceneFile, sceneFile, variableCollection);
            BuildOnSplineEndFunctionData(cLogicSceneFile, sceneFile, variableCollection);
            BuildStringUtilsFunctionData(cLogicSceneFile, logicDatabase);
            // The output path is <startup folder>/CScripts/<journey name>/<scene name>.cscript.
            // The directory is created if needed and the file is made writable before the builder
            // writes it.
            string cscriptFilename = System.IO.Path.Combine(Application.StartupPath, "CScripts", learningJourneyName, sceneFile.Name + ".cscript");
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(cscriptFilename));
            FileName.MakeFileWritable(cscriptFilename);

            cLogicSceneFile.WriteToFile(cscriptFilename);
            // Registered as a dependency only after the file has been written.
            dependancyCollection.AddDependantFile(cscriptFilename);

            // Called once at the end, so warnings added above, such as the Scorm one, are reported
            // together.
            report.ShowIfNotEmpty();
        }

#endregion Forward Declaration cscript functions
    }
}
