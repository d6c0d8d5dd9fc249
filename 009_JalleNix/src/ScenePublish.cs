//! @file ScenePublish.cs
//! file containing the ScenePublisher class

using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Dratavex.Utils;
using Dratavex.Maths;

using Dratavex.Error;
using Dratavex.Progress;

using Dratavex.IO;

using Dratavex.Resource;

using Dratavex.Text;
using Dratavex.Asset;

using Dratavex.Engine;


using TalraTec;

namespace JalleNix
{
    /// this class is just a bundle of static functions which are used to publish scene files.
    internal class ScenePublisher
    {

    public static SceneInfo CurrentSceneInfo { get; set; }
    public static SceneFile CurrentSceneFile { get; set; }

    /// <summary> Publishes a single config file for a specific loaded learning journey </summary>
    /// <param name="context"><see cref="PublishContext"/> type. Determines type of publish that we are doing.</param>
    /// <param name="platform"><see cref="JourneyExporter.Platform"/> type. Determines platform that we are doing.</param>
    /// <param name="localeGuid"><see cref="Dratavex.IO.Config.TheConfigDataManager"/> locale GUID</param>
    /// <param name="sceneInfo"><see cref="SceneInfo"/> If not null, specifies which scene we are publishing. Used if we are publishing a loose Scene config file(.cityscene). Only used to get name.</param>
    /// <param name="sceneFile"><see cref="SceneFile"/> If not null, specifies which scene we are publishing. Used if we are publishing a loose Scene config file(.cityscene). </param>
    /// <param name="learningJourneyName">Learning journey name </param>
    /// <param name="learningJourneyFile"><see cref="LearningJourneyFile"/> Learning journey file </param>
    /// <param name="interactionManager"><see cref="InteractionManager"/> required for publish, </param>
    /// <param name="dependancyCollection"><see cref="DependancyCollection"/> list of paths the scene publish process finds useful. </param>
    /// <param name="report"><see cref="IReport"-implementing object./> Instance of ErrorForm or WarningForm, used to report problems during publish. </param>
    /// <param name="progressReport"><see cref="IProgressReport"-implementing object./> Instance of ErrorForm or WarningForm, used to report problems during publish. </param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool PublishSceneFile(
        PublishContext context,
        JourneyExporter.Platform platform,
        Guid localeGuid,
        SceneInfo sceneInfo,
        SceneFile sceneFile,
        string learningJourneyName,
        LearningJourneyFile learningJourneyFile,
        InteractionManager interactionManager,
        DependencyCollection dependancyCollection,
        FontHandler fontHandler,
        IReport report,
        IProgressReport progressReport)
    {
        try
        {
            // make this info available to subcomponents. 
            CurrentSceneInfo = sceneInfo;
            CurrentSceneFile = sceneFile;

            progressReport.Step("Duplicating Logic");

            // fix duplicate nodes problem
			LogicDatabase logicDatabase = new LogicDatabase(
                interactionManager,
                MainForm.TheMainForm.NodeColourManager,
                LogicData.Context.RootLogic
			);

            // Only Normal and Export rebuild the scene's saved nodes, wires and comments into the
            // new database; in Edit the database keeps whatever the constructor gives it.
            if (context == PublishContext.Normal || context == PublishContext.Export)
            {
                // The canvas is built from the save data and its nodes are then moved into the
                // database's own canvas, so the database owns the live copies from here on.
                Canvas logicCanvas = LogicDatabase.CreateCanvasFromSaveData(
                    logicDatabase,
                    sceneFile.NodeData,
                    sceneFile.WireData,
                    sceneFile.CommentData
                );

                logicCanvas.MoveNodes(
                    logicDatabase
                );
            }

            // perform some pre-logic processing
            progressReport.Step("Validating group Nodes");

            // Group structure is checked before flattening because flattening removes the group
            // nodes that the error messages and callbacks point at.
            if (!ValidateGroupNodeStructure(logicDatabase, sceneFile.Name, report))
            {
                return false;
            }

            progressReport.Step("Flattening logic");
            
            // make a 'flattened' duplicate of the logic database
            LogicDatabase flattenedLogicDatabase = FlattenLogicData(
                logicDatabase
            );

            // Video UID generation and later steps walk ConnectedNodes, so this list must be built
            // on the flattened database before any of them runs.
            flattenedLogicDatabase.BuildConnectedNodeList();

            // set font rendering.
            StringHelper.UseOldFontRendering = sceneFile.UseHackedFontRendering;            

            // STEP 1.
            // make sure there are no missing files
            progressReport.Step("Validating scene");
			// A failed validation returns before any world, scene graph or audio file is written;
			// the finally block still clears the current scene fields.
			if( false == SceneValidator.ValidateScene(platform, learningJourneyFile, sceneFile, flattenedLogicDatabase, report) )
				{ return false; }

            progressReport.Step("Updating config");

            ConfigFilePublisher.UpdateConfigFileWorld( learningJourneyName, learningJourneyFile );

            // Fairly expensive to build. Use this to build from
            // string/sprite/bank guids to uids
            StringTable localizedStrings = new StringTable("String");
            StringTable localizedSprites = new StringTable("Sprite");
            StringBank stringBank = new StringBank();


            // STEP 2.
            // ( generate UIDs )
            // generate UIDs that will be used for defitions, such as for video objects

            progressReport.Step("Generating UIDs");

            // Maps an entity name to the name of its cloned video model folder; filled only for
            // entities used by play, pause or stop video nodes.
            Dictionary<string, string> uids = new Dictionary<string, string> ();

            GenerateSpecialCaseDefinitionsUIDs(sceneFile, flattenedLogicDatabase, uids, dependancyCollection);
            
            // STEP 3.
            // ( generate UIDs )
            // generate UIDs that will be used for interaction names, scenegraph names, actions graph names, condition graph names, 
            // layout names, and function definition names

            FunctionCollection functionCollection = new FunctionCollection();
            Dictionary<string, List<LayoutData>> layoutData = new Dictionary<string, List<LayoutData>>();
            Dictionary<string, Definition2DData> definition2DData = new Dictionary<string, Definition2DData>();
            Dictionary<string, SceneGraph2DData> sceneGraph2DData = new Dictionary<string, SceneGraph2DData>();

            progressReport.Step("Determining interaction names");
            // Interaction names are fixed here because the scene graph, layout and interaction
            // files written later refer to them.
            InteractionPublisher.DeterminePublishedInteractionNames(
                interactionManager,
                flattenedLogicDatabase
            );

            // STEP 4. 
            VariableCollection variableCollection = new VariableCollection();
            progressReport.Step("Generating variable data");
            // Variable data must exist before the HUD scene graph, interaction, script and string
            // bank files, and before audio conversion, all of which read variableCollection.
            CScriptPublisher.GenerateVariableData(platform, variableCollection, dependancyCollection, learningJourneyFile, sceneFile, flattenedLogicDatabase);


            // STEP 5.
		    // * worldFile                create the top-level world script

            progressReport.Step("Creating scripts");
            WorldFilePublisher.CreateMainWorldFile(learningJourneyName, sceneFile, dependancyCollection);


            // * sceneGraphFile           create the plain text scenegraph file 
		    // requires uids

            WorldFilePublisher.CreateWorldFile(learningJourneyName, sceneFile, dependancyCollection, flattenedLogicDatabase );
            // Consumes the video clone names in uids, so GenerateSpecialCaseDefinitionsUIDs must
            // run first.
            SceneGraphPublisher.CreateSceneGraphFile(learningJourneyName, sceneFile, interactionManager, dependancyCollection, context, uids);
            ParticleFilePublisher.CreateParticleFile( learningJourneyName, sceneFile, dependancyCollection );

            // needs to be created after the sceneGraphFile since it ignores the special case definitions created in the Scene GraphsPublisher::CreateScene GraphFile
            // needs to be created before the InteractionPublish since it references _Definefion() defines and references to wild scene graph definitions( which are not currently output )
            EntityDefinitionPublisher.CreateEntityDefinitionsFile(learningJourneyName, localeGuid, sceneFile, flattenedLogicDatabase, localizedStrings, localizedSprites, dependancyCollection, uids);

            // Every hand-written file below is written only when custom CScript is available, each
            // one after the generated file it sits beside.
            if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
            {
            // uids are needed by this file - but they get overwritten by the masterwrite. 
            EntityDefinitionPublisher.CreateHandWrittenDefinitionsFile(learningJourneyName, sceneFile, dependancyCollection);
            }

            // STEP 6.
            // create layout for hardwired HUD
            LayoutPublisher.CreateHardWiredLayoutFile(learningJourneyName, sceneFile, fontHandler, dependancyCollection);
            SceneGraph2DPublisher.CreateHardWired2DSceneGraphFile(learningJourneyName, sceneFile, localizedSprites, dependancyCollection);

            // STEP 7.
            // create layout for authored hud. If available, populate layoutData with reference to new files.
            LayoutPublisher.CreateAuthoredLayoutFile(learningJourneyFile, learningJourneyName, sceneFile, layoutData, definition2DData, stringBank, flattenedLogicDatabase, interactionManager, dependancyCollection, fontHandler);
            
            if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
            {
            // Handwritten custom script.
            LayoutPublisher.CreateHandWrittenLayoutFile(learningJourneyName, sceneFile, dependancyCollection);
            }

            // STEP 8
            // scenegraphs - create 2d hud if feature is available
            SceneGraph2DPublisher.BuildInteractionSpecificSceneGraph2DData(sceneGraph2DData, definition2DData, interactionManager, flattenedLogicDatabase);
            // Both builders fill the same sceneGraph2DData and definition2DData that the watermark
            // and authored 2D files later read.
            SceneGraph2DPublisher.BuildNodeSpecificSceneGraph2DData(sceneGraph2DData, definition2DData, interactionManager, flattenedLogicDatabase);

            // STEP 9.
            // create load screen
            LoadingScreenPublisher.CreateLoadingScreen(learningJourneyFile);

            
            // create pre-rendered content if that feature is available
            if (context == PublishContext.Normal || context == PublishContext.Export)
            {
                // STEP 10
                // scenegraphs - create prerendered HUD if feature is available
                SceneGraphPublisher.CreateHUDSceneGraphFile(learningJourneyFile, learningJourneyName, sceneFile, localeGuid, layoutData, definition2DData, dependancyCollection, variableCollection, localizedStrings, fontHandler, flattenedLogicDatabase, report);
            }

            // watermark, applied unless editing.
            if (context != PublishContext.Edit)
            {
                // Edit publishes never get the watermark; Normal and Export always do.
                SceneGraph2DPublisher.CreateWatermark2DSceneGraphFile(learningJourneyFile, sceneGraph2DData, platform, fontHandler, dependancyCollection);
            }

            // create 2d hud from authored data. Authored data will override autogenerated data
            SceneGraph2DPublisher.CreateAuthored2DSceneGraphFile(learningJourneyName, sceneFile, definition2DData, sceneGraph2DData, dependancyCollection);
            
            if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
            {
                // create authored overrides
                SceneGraph2DPublisher.CreateHandWritten2DScenegraphFile(learningJourneyName, sceneFile, dependancyCollection);
            }

            if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
            {
                // create authored over-ride after entity defaults
                SceneGraph2DPublisher.CreateHandWritten2DDefinitionsFile( learningJourneyName, sceneFile, dependancyCollection );
            }

            // * inventorySceneGraphFile  create the inventory scenegraph file   
            // Requires localized strings
            // Depends on the entity definitions file having been written already
            SceneGraphPublisher.CreateInventorySceneGraphFile( learningJourneyFile, sceneFile, localeGuid, stringBank, fontHandler, dependancyCollection);


            // create a hardwritten version if custom scenegraphs is turned on.
            if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
            {            
            SceneGraphPublisher.CreateHandWrittenScenegraphFile(learningJourneyName, sceneFile, dependancyCollection);
            }

            // STEP 11
            // create the interactions file and the cscript files
            InteractionPublisher.CreateInteractionFile(localeGuid, learningJourneyName, learningJourneyFile, sceneFile, interactionManager, flattenedLogicDatabase, functionCollection, localizedStrings, layoutData, dependancyCollection, variableCollection, fontHandler);

            if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
            {
                // create a hardwritten version of Interaction file if (IsCustomCScriptAvailable).
                InteractionPublisher.CreateHandWrittenInteractionFile(learningJourneyName, sceneFile, dependancyCollection);
            }

            // * create functions to replace serverside logic by compiling the font handler and 
            // resource config files
            CScriptPublisher.CreateCScripts(platform, localeGuid, learningJourneyName, learningJourneyFile, sceneFile, flattenedLogicDatabase, functionCollection, localizedStrings, dependancyCollection, variableCollection, fontHandler, report);

            if (FeatureSetManager.TheFeatureSetManager.IsCustomCScriptAvailable)
            {
            StringBankPublisher.CreateHandWrittenStringBankFile(learningJourneyName, sceneFile, dependancyCollection);
            }

            // Written after CreateCScripts so the string bank holds strings that the interaction
            // and script steps add to localizedStrings.
            StringBankPublisher.CreateStringBankFile(learningJourneyName, sceneFile, localizedStrings, dependancyCollection, variableCollection);

            // this will add any variable used strings to the localization info
            fontHandler.AddVariableUsedStrings(flattenedLogicDatabase, variableCollection);

            // convert ogg to wav
            progressReport.Step("Converting audio files");
            // Runs after every file that can register audio paths in variableCollection has been
            // written.
            AudioConverter.ConvertOGGToWAV(variableCollection.GetAudioPathNames(), dependancyCollection);

            // include user defined resource files
            if (context == PublishContext.Normal || context == PublishContext.Export)
            {
                foreach (string userDefinedResourcePath in sceneFile.GetUserDefinedResourceFilePaths())
                {
                    // User resource paths are taken as relative to the application start folder,
                    // and only Normal and Export publishes include them.
                    dependancyCollection.AddDependantFile(Path.Combine(Application.StartupPath, userDefinedResourcePath) );
                }
            }

            // Missing files are a warning, not a failure; the publish still returns true.
            if (dependancyCollection.MissingPathNames.Count>0)
            {
                  string message = string.Format("Scene {0} has missing file dependencies", sceneFile.Name );
                string extraInfo = "The following files are not on the local machine and are required by scene " + sceneFile.Name + ": ";

                // Builds a comma separated quoted list, for example "a.ogg", "b.dds" for two
                // missing paths, with no comma after the last.
                for (int i = 0; i < dependancyCollection.MissingPathNames.Count; ++i)
                {
                    extraInfo += string.Format("\"{0}\"", dependancyCollection.MissingPathNames[i]);

                    if (i < dependancyCollection.MissingPathNames.Count - 1)
                        extraInfo += ", ";
                }

                extraInfo += ". The exported scene may not run correctly as a result.";

                report.AddWarning(message, extraInfo);
            }

        }
        catch (Exception exception)
        {
                // Any exception ends the publish with false, after logging the full exception,
                // including the stack, and showing it in a dialog.
                LogFile.Add("Exception on Scene publish \"{0}\" \r\n {1}", sceneFile.Name, exception.ToString());

            // An empty message would give a blank dialog, so the full exception text is shown
            // instead.
            if (exception.Message.Length > 0)
            {
                MessageBox.Show(MainForm.TheMainForm, exception.Message, "Exception!");
            }
            else
            {
                MessageBox.Show(MainForm.TheMainForm, exception.ToString(), "Exception!");
            }
            return false;
            }
        finally
        {
            // Cleared on every exit path, early returns and exceptions included, so subcomponents
            // never see the scene of a finished publish.
            CurrentSceneInfo = null;
            CurrentSceneFile = null;
        }
        // Reached only on success; the early validation returns skip this, so those reports are
        // not shown from here.
        report.ShowIfNotEmpty();

        return true;
    }

    /// <summary> 
    /// create a definition for the video object entity so that it can refer to a new model that can reference the appropriate video material? 
    /// </summary>    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void GenerateSpecialCaseDefinitionsUIDs(SceneFile sceneFile, LogicDatabase logicDatabase, Dictionary<string, string> uids, DependencyCollection dependancyCollection)
    {

            // For each entity driven by a video node, clones its model folder and rewrites the
            // video material, so the entity can point at its own model. The uids check stops an
            // entity used by several video nodes from being cloned twice.
            foreach (LogicNode node in logicDatabase.ConnectedNodes)
            {
                if (node is PlayVideoNode || node is PauseVideoNode || node is StopVideoNode)
                {
                    string currentEntityName = "";

                    if (node is PlayVideoNode)
                    {
                        PlayVideoNode thisVideoNode = (PlayVideoNode)node;
                        currentEntityName = thisVideoNode.EntityProperty.EntityName;
                    }

                    if (node is PauseVideoNode)
                    {
                        PauseVideoNode thisVideoNode = (PauseVideoNode)node;
                        currentEntityName = thisVideoNode.EntityProperty.EntityName;
                    }

                    if (node is StopVideoNode)
                    {
                        StopVideoNode thisVideoNode = (StopVideoNode)node;
                        currentEntityName = thisVideoNode.EntityProperty.EntityName;
                    }

                    if (!uids.ContainsKey(currentEntityName))
                    {
                        // The indexer lookup means the entity named by the node must be present in
                        // the scene's object data.
                        ObjectData data = sceneFile.ObjectData[currentEntityName];
                        string objectFile = Path.Combine(Application.StartupPath, data.ObjectFilePath);

                        string modelPathName = "";
                        string videoMaterialName = "";

                        string extension = Path.GetExtension(objectFile);

                        // Only .compiledobject and .object files are read; any other extension
                        // leaves both names empty.
                        if (extension == ".compiledobject")
                        {
                            CompiledObjectFile objectData = AssetManager.Instance.GetCompiledObject(objectFile);

                            modelPathName = objectData.ModelPathName;
                            videoMaterialName = objectData.VideoMaterial;
                        }
                        else if (extension == ".object")
                        {
                            ObjectFile objectData = ObjectFile.Load(objectFile);

                            modelPathName = objectData.MainModelFileName;
                            videoMaterialName = objectData.VideoMaterial;
                        }

                        string modelName = Path.GetFileName(modelPathName);
                        // The folder is the model path with the file name removed, for example
                        // "props/tv/" from "props/tv/tv.model".
                        string modelFolder = modelPathName.Replace(modelName, "");
                        modelFolder = Path.Combine(Application.StartupPath, "Models", modelFolder);
                        // The clone folder name joins scene name, entity name and "VideoClones",
                        // for example "Lobby" + "Screen1" gives "LobbyScreen1VideoClones". The
                        // same name is the UID stored for the entity.
                        string specialCaseModelFlavour = sceneFile.Name + currentEntityName + "VideoClones";
                        string specialCaseModelFolder = modelFolder + specialCaseModelFlavour;

                        Directory.CreateDirectory(specialCaseModelFolder);

                        List<string> materialsList = new List<string>();

                        // copy over all files from model folder to new folder
                        string[] files = Directory.GetFiles(modelFolder);

                        foreach (string file in files)
                        {
                            string fileNameOnly = file.Replace(modelFolder, "");
                            string extensionOnly = Path.GetExtension(file);

                            // Geometry files are not copied into the clone folder; every other
                            // file is copied, and existing copies are overwritten.
                            if (extensionOnly != ".geom")
                            {
                                File.Copy(file, Path.Combine(specialCaseModelFolder, fileNameOnly), true);
                            }

                            // Material files are still copied above; they are collected here so
                            // their copies can be rewritten with the video file line.
                            if (extensionOnly == ".mtrl")
                            {
                                // find all mtrl materials. Then parse and attempt to find a material with thisVideoMaterialName.
                                materialsList.Add(file);
                            }
                        }

                        uids.Add(currentEntityName, specialCaseModelFlavour);

                        // attempt to rename this video material
                        foreach (string mtrlFile in materialsList)
                        {
                            string justMaterialName = mtrlFile.Replace(modelFolder, "");
                            string specialCaseMtrl = Path.Combine(specialCaseModelFolder, justMaterialName);

                            ScriptNode mtrlFileNode = ScriptParser.ParseScript(mtrlFile);

                            // Only top-level sibling nodes are searched, for a "Material" line
                            // whose second value matches the object's video material name and
                            // which has children.
                            for (ScriptNode childNode = mtrlFileNode; childNode != null; childNode = childNode.Next)
                            {
                                if (childNode.Count >= 2 && childNode[0].Value == "Material" && childNode[1].Value == videoMaterialName && childNode.Child != null)
                                {
                                    // we have found the just-materialname material
                                    ScriptNode texAssign = childNode.Child;
                                    ScriptNode texAssignParent = null;

                                    // Walks to the last child of the material block so the new
                                    // line is appended after all existing entries.
                                    while (texAssignParent == null)
                                    {
                                        if (texAssign.Next != null)
                                        {
                                            texAssign = texAssign.Next;
                                        }
                                        else
                                        {
                                            texAssignParent = texAssign;
                                        }
                                    }

                                    ScriptNode replacementTextureFileAssignment = new ScriptNode(childNode);

                                    ResourcePackageEntry resourceEntry = MainForm.VideoPackagePair.GetResourceEntry(data.VideoResourceGuid);
                                    string relativePath = Path.Combine(data.VideoResourceGuid.ToString(), resourceEntry.Name);

                                    // Resource paths are written with forward slashes, for example
                                    // "{guid}/clip.ogv".
                                    replacementTextureFileAssignment.Line = string.Format("VideoFile \"{0}\"", relativePath.Replace(@"\", @"/"));

                                    texAssignParent.Next = replacementTextureFileAssignment;
                                }
                            }

                            // Every collected material is written to the clone folder, whether or
                            // not a match was found, replacing the plain copy made above.
                            ScriptParser.WriteScript(specialCaseMtrl, mtrlFileNode);
                        }
                    }
                }
            }

    }

    // extrapolate everything into an external, temporary template file

    /// <summary> 
    /// create a storage space for a backup copy of the logic database in tempalte format
    /// </summary>
    /// 
    /// <param name="flattenedLogicDatabase"> the logic database </param>
    /// <param name="templatePathName"> the template file </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ExportLogicDatabaseToTemplateFile(LogicDatabase flattenedLogicDatabase, string templatePathName)
    {
        LogicTemplateFile logicTemplateFile = new LogicTemplateFile();
            logicTemplateFile.Data.Description = "";

            foreach (LogicNode node in flattenedLogicDatabase.Nodes)
            {
                logicTemplateFile.Data.Nodes.Add(node.BuildSaveData(flattenedLogicDatabase.Wires));
            }

            foreach (LogicWire wire in flattenedLogicDatabase.Wires)
            {
                // wire saving is legacy data. Still required to build 
                // templates to create scene graphs.
            logicTemplateFile.Data.Wires.Add(wire.BuildSaveData(flattenedLogicDatabase.Nodes));
        }

        // The template is saved under the fixed name "Flat_temp" with an empty description.
        logicTemplateFile.Data.Name = "Flat_temp";

        logicTemplateFile.Save(templatePathName);
    }

    /// <summary> 
    /// precheck for pre-output group node badness
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool ValidateGroupNodeStructure(LogicDatabase logicDatabase, string sceneName, IReport report)
    {
        // The stack holds the chain of enclosing group nodes, so errors can name the nesting path
        // of the failing group.
        Stack<LogicNode> groupNesting = new Stack<LogicNode>();

        return ValidateGroupNodeStructure_Internal(groupNesting, logicDatabase, report);
    }

    /// <summary>
    /// internal helper function for checker
    /// </summary>
    /// <param name="logicDatabase"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool ValidateGroupNodeStructure_Internal(Stack<LogicNode> currentStack, LogicDatabase logicDatabase, IReport report)
    {
        bool isValid = true;

        // Keeps checking after a failure so that all bad groups are reported in one pass, not just
        // the first.
        foreach (LogicGroupNode groupNode in logicDatabase.NodesOfType<LogicGroupNode>())
        {
            isValid = !ValidateLogicGroupNode(currentStack, groupNode, report) ? false : isValid;

            // Push and Pop frame the recursion into this group's own database, so the stack
            // matches the nesting depth at each level.
            currentStack.Push(groupNode);

            isValid = !ValidateGroupNodeStructure_Internal(currentStack, groupNode.DataManager, report) ? false : isValid;

            currentStack.Pop();
        }

        return isValid;
    }

    /// <summary>
    /// pre-output group node validity check
    /// </summary>
    /// <param name="groupNode"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool ValidateLogicGroupNode(Stack<LogicNode> currentStack, LogicGroupNode groupNode, IReport report)
    {
        bool isValid = true;

        // Rules: exactly one start node; at most one end node; and a group with outgoing wires
        // needs an end node reached from the start node.
        List<GroupLogicStartNode> startNodes = new List<GroupLogicStartNode>(groupNode.DataManager.NodesOfType<GroupLogicStartNode>());

        if (startNodes.Count == 0)
        {
            AddLogicGroupError("logic groups must contain a group start node", groupNode, currentStack, report);
            isValid = false;
        }
        else if (startNodes.Count == 1)
        {
            List<GroupLogicEndNode> endNodes = new List<GroupLogicEndNode>(groupNode.DataManager.NodesOfType<GroupLogicEndNode>());

            if (endNodes.Count > 1)
            {
                // The callback points at the first extra end node, so selecting the error leads to
                // one of the duplicates.
                AddLogicGroupError("logic groups must not contain multiple group end nodes", groupNode, endNodes[0], currentStack, report);
                isValid = false;
            }
            else if (groupNode.OutgoingWireCount > 0)
            {
                if (endNodes.Count == 0)
                {
                    AddLogicGroupError("logic groups with outgoing wires must contain a group end node", groupNode, currentStack, report);
                    isValid = false;
                }
                else if (startNodes[0].ConnectsTo(endNodes[0], new List<LogicNode>()) == false)
                {
                    AddLogicGroupError("logic groups with outgoing wires must have a connection from the group start to the group end node", groupNode, currentStack, report);
                    isValid = false;
                }
            }
        }
        else // startNodes.Count > 1
        {
            AddLogicGroupError("logic groups must not contain multiple group start nodes", groupNode, startNodes[0], currentStack, report);
            isValid = false;
        }

        return isValid;
    }

    /// <summary> 
    /// error rendered when you have an invalid group node before publish
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddLogicGroupError(
        string errorMessage, LogicGroupNode groupNode, Stack<LogicNode> currentStack, IReport report)
    {
        // With no more specific node to point at, the group node itself serves as the report
        // callback.
        AddLogicGroupError(errorMessage, groupNode, groupNode, currentStack, report);
    }

    /// <summary>
    /// error for actually creating the message on setting up the error dialog
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AddLogicGroupError(
        string errorMessage,
        LogicGroupNode groupNode,
        IReportItemCallback callback,
        Stack<LogicNode> currentStack,
        IReport report)
    {
        string stackList = "";

        if (currentStack.Count > 0)
        {
            stackList = "(";

            // Stack enumeration runs from the innermost group outward, for example
            // "(Inner::Outer::)" for two levels.
            foreach (LogicNode node in currentStack)
            {
                stackList = string.Format("{0}{1}::", stackList, node.Name);
            }

            stackList = string.Format("{0})", stackList);
        }

        string message = string.Format("Logic group node \"{0}\" is invalid", groupNode.Name);
        string extraInfo = string.Format("Logic group node \"{0}\" is invalid because {1}\n\r ({2})", groupNode.Name, errorMessage, stackList);

        report.AddError(message, extraInfo, callback);
    }

    /// <summary>
    /// function to unpack group nodes. 
    /// </summary>
    /// <param name="logicDatabase"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static LogicDatabase FlattenLogicData(LogicDatabase logicDatabase)
    {
        // Each pass removes one level of nesting, so a group nested three deep needs three passes.
        // The database passed in is changed in place and returned, not copied.
        while (logicDatabase.NodesOfType<LogicGroupNode>().Any())
        {
            // expand group nodes one level of nesting deep 
            // until there are none left
            logicDatabase.FlattenOneLevel();
        }

        return logicDatabase;
    }

    public enum PublishContext
    {
        Normal, Edit, Export,
    };

        /// <summary>
        /// Eleven matches the numbered STEP comments in PublishSceneFile.
        /// </summary>
        public const int SCENE_PUBLISH_STEPS = 11;

        public static string EntityDefinitionSuffix = "_Definition";
    }
}
