/*
 * Generates CScript source text for a scene and records the resources that text depends on.
 * CreateHandCodedCScriptFile drives the main path: it opens a CScriptFileBuilder on the target
 * file, fills an Init function through BuildScriptInitData and a while(true) loop through
 * BuildScriptLoopData, then calls ExtractResource, which writes the packaged resource to disk and
 * records it in the used-resource lists held by the ResourceUsedManager singleton.
 * CreateMarkerDataCScriptFile, BuildMCQFunctionData and PublishOnSplineEndFunction emit further
 * script functions the same way, one text line at a time, adding closing braces as plain lines,
 * and BuildActionScriptData turns one logic node into a single call statement. Because those
 * used-resource lists are shared and some entries are inserted at the front, the order of
 * ExtractResource calls shapes the final lists. Most of the remaining static members hold a single
 * statement that reads or sets a member or makes one call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Dratavex.IO;
using Dratavex.Error;
using Dratavex.Utils;
using Dratavex.Resource;
using Dratavex.Theme;
using Dratavex.Asset;
using Dratavex.Maths;
using TalraTec;

namespace JalleNix
{
    partial class CScriptPublisher
    {
            /// <summary>
            /// Returns the variable data's Type as it is, with no checks of its own, so whatever
            /// the caller passes reaches the member access directly.
            /// </summary>
            static LogicVariableData.VariableType GetVariableDataType(LogicVariableData data)
            {
                return data.Type;
            }

            /// <summary>
            /// The name comes back typed as object, so callers must cast it to use it as a string.
            /// </summary>
            static object GetVariableDataName(LogicVariableData data)
            {
                return data.Name;
            }

            /// <summary>
            /// Passes the name, type and initial value straight to the collection. How duplicate
            /// names are handled is up to VariableCollection.
            /// </summary>
            static void RegisterLogicVariable(VariableCollection varCol, string name, LogicVariableData.VariableType type, string initialValue)
            {
                varCol.RegisterLogicVariable(name, type, initialValue);
            }

            /// <summary>
            /// Returns the property typed as object. If the member is a value type, it is boxed and
            /// the caller must unbox it.
            /// </summary>
            static object GetModelProperty(ChangeEntityModelNode node)
            {
                return node.ModelProperty;
            }

            /// <summary>
            /// string.Concat treats a null argument as empty, so JoinThree("a", null, "c") gives
            /// "ac" rather than throwing.
            /// </summary>
            static string JoinThree(string first, string second, string third)
            {
                return string.Concat(first, second, third);
            }

            /// <summary>
            /// Returns the AssetManager singleton as object, so a caller must cast it before
            /// calling GetCompiledObject on it.
            /// </summary>
            static object GetAssetManager()
            {
                return AssetManager.Instance;
            }

            /// <summary>
            /// Looks up a compiled object by name on the given manager. What happens for an unknown
            /// name is decided by AssetManager.
            /// </summary>
            static object GetCompiledObject(AssetManager assetManager, string name)
            {
                return assetManager.GetCompiledObject(name);
            }

            static object AddSpriteIDVariable(VariableCollection varCol, string name, VariableCollection.InitMode initMode)
            {
                return varCol.AddSpriteIDVariable(name, initMode);
            }

            /// <summary>
            /// Uses the standard composite format, so FormatWithOne("gv_{0}", "score") gives
            /// "gv_score". A placeholder such as {1} with only one argument throws FormatException.
            /// </summary>
            static string FormatWithOne(string format, object arg)
            {
                return string.Format(format, arg);
            }

            static CameraData.CameraType GetCameraType(CameraData camera)
            {
                return camera.Type;
            }

            /// <summary>
            /// Returns the marker's translation typed as object. CreateMarkerDataCScriptFile reads
            /// the same member directly in order to call ToCScriptConstructor on it.
            /// </summary>
            static object GetMarkerTranslation(MarkerData marker)
            {
                return marker.Translation;
            }

            static object GetMarkerRotationAngles(MarkerData marker)
            {
                return marker.RotationAngles;
            }

            static object GetVideoFilePath(VideoData video)
            {
                return video.VideoFilePath;
            }

            /// <summary>
            /// Registers a spline by name. BuildScriptInitData makes the same call for each key in
            /// a scene's Splines dictionary.
            /// </summary>
            static void RegisterSpline(VariableCollection varCol, string splineName)
            {
                varCol.RegisterSpline(splineName);
            }

            /// <summary>
            /// Constant result with no input and no side effects. ReturnFalse below is its
            /// counterpart.
            /// </summary>
            static bool ReturnTrue()
            {
                return true;
            }

            static bool ReturnFalse()
            {
                return false;
            }

            /// <summary>
            /// Passes all four arguments unchanged to CreateHandCodedCScriptFile, which builds,
            /// extracts and registers the hand-coded script.
            /// </summary>
            static void CallCreateHandCodedCScriptFile(string filepath, LearningJourneyFile ljf, SceneFile sf, DependencyCollection dc)
            {
                CreateHandCodedCScriptFile(filepath, ljf, sf, dc);
            }

            /// <summary>
            /// Returns AddLine's result as object. The methods below that emit script text call
            /// AddLine directly and ignore its result.
            /// </summary>
            static object AddFileBuilderLine(CScriptFileBuilder fileBuilder, string line)
            {
                return fileBuilder.AddLine(line);
            }

            static object AddFileBuilderFunction(CScriptFileBuilder fileBuilder, string functionName)
            {
                return fileBuilder.AddFunction(functionName);
            }

            static object AddFunctionLine(CScriptFunction csFunc, string line)
            {
                return csFunc.AddLine(line);
            }

            /// <summary>
            /// Passes its arguments to the private BuildScriptInitData, so this class's other
            /// members can reach it through a plain static call.
            /// </summary>
            static void CallBuildScriptInitData(CScriptFunction csFunc, SceneFile sceneFile, LogicDatabase logicDatabase, VariableCollection varCol)
            {
                BuildScriptInitData(csFunc, sceneFile, logicDatabase, varCol);
            }

            static object AddConditionalLine(CScriptConditional cond, string line)
            {
                return cond.AddLine(line);
            }

            /// <summary>
            /// Passes its arguments to BuildScriptLoopData, which in turn hands them to
            /// LogicDatabase.PopulateScriptLoop.
            /// </summary>
            static void CallBuildScriptLoopData(JourneyExporter.Platform platform, CScriptConditional cond, LogicDatabase logicDatabase,
                                                VariableCollection varCol, FontHandler fontHandler)
            {
                BuildScriptLoopData(platform, cond, logicDatabase, varCol, fontHandler);
            }

            static object GetDefaultSceneSettings(LearningJourneyFile ljf)
            {
                return ljf.DefaultSceneSettings;
            }

            static DefaultSceneSettings.Camera GetDefaultCamera(DefaultSceneSettings settings)
            {
                return settings.DefaultCamera;
            }

            /// <summary>
            /// Returns the list's element count. An empty list gives 0.
            /// </summary>
            static int GetStringListCount(List<string> list)
            {
                return list.Count;
            }

            /// <summary>
            /// The == operator on strings compares values ordinally and case-sensitively. Two nulls
            /// count as equal, while null and "" do not.
            /// </summary>
            static bool StringsEqual(string first, string second)
            {
                return first == second;
            }

            static object GetEntityIDVariable(VariableCollection varCol, string name)
            {
                return varCol.GetEntityIDVariable(name);
            }

            static object GetVariableName(Variable variable)
            {
                return variable.Name;
            }

            static object GetHudName(HudProperty hudProp)
            {
                return hudProp.HudName;
            }

            /// <summary>
            /// The exact negation of StringsEqual, with the same handling of null.
            /// </summary>
            static bool StringsDiffer(string first, string second)
            {
                return first != second;
            }

            /// <summary>
            /// Concatenation with null treated as empty, so JoinTwo(null, null) gives "".
            /// </summary>
            static string JoinTwo(string first, string second)
            {
                return string.Concat(first, second);
            }

            /// <summary>
            /// string.Contains(string) is an ordinal, case-sensitive match, and it throws if the
            /// value is null.
            /// </summary>
            static bool StringContains(string text, string value)
            {
                return text.Contains(value);
            }

            /// <summary>
            /// Replaces every occurrence, not just the first, so StringReplace("a\\b\\c", "\\",
            /// "/") gives "a/b/c".
            /// </summary>
            static string StringReplace(string text, string oldValue, string newValue)
            {
                return text.Replace(oldValue, newValue);
            }

            static string FormatWithTwo(string format, object first, object second)
            {
                return string.Format(format, first, second);
            }

            /// <summary>
            /// Resolves a resource name to its GUID through the package pair. ExtractResource and
            /// the marker generator use the same lookup.
            /// </summary>
            static Guid LookupUserResourceGuid(ResourcePackagePair packagePair, string name)
            {
                return packagePair.LookupUserResourceGuid(name);
            }

            /// <summary>
            /// The bool is passed through unchanged. ExtractResource passes false at this position.
            /// </summary>
            static void ExtractPackageResource(ResourcePackagePair packagePair, Guid objGuid, string filepath, bool flag)
            {
                packagePair.ExtractResource(objGuid, filepath, flag);
            }

            static object AddFunctionConditional(CScriptFunction csFunc, string condition)
            {
                return csFunc.AddConditional(condition);
            }

            static object GetHUDFileName(HUDFile hudFile)
            {
                return hudFile.Name;
            }

            static bool IsLayoutMandatory(LayoutControlFileData layoutData)
            {
                return layoutData.Mandatory;
            }

            static object GetSceneName(SceneFile sceneFile)
            {
                return sceneFile.Name;
            }

            static void AddReportWarning(IReport report, string title, string message)
            {
                report.AddWarning(title, message);
            }

            /// <summary>
            /// Forwards all nine arguments in order to BuildMCQFunctionData and discards the
            /// function that it returns.
            /// </summary>
            static void CallBuildMCQFunctionData(Guid localeGuid, LocalisedStringTable lst, CScriptFileBuilder fileBuilder, SceneFile sf, StringTable stringTable,
                                                 LogicDatabase logicDatabase, VariableCollection varCol, FunctionCollection funcCol, FontHandler fontHandler)
            {
                BuildMCQFunctionData(localeGuid, lst, fileBuilder, sf, stringTable, logicDatabase, varCol, funcCol, fontHandler);
            }

            static void CallBuildFunctionData(JourneyExporter.Platform platform, CScriptFileBuilder fileBuilder, FunctionCollection funcCol,
                                              VariableCollection varCol, LogicDatabase logicDatabase)
            {
                BuildFunctionData(platform, fileBuilder, funcCol, varCol, logicDatabase);
            }

            /// <summary>
            /// Application.StartupPath is the directory of the running executable. ExtractResource
            /// joins it to resource paths by plain concatenation.
            /// </summary>
            static string GetStartupPath()
            {
                return Application.StartupPath;
            }

            static string FormatWithThree(string format, object first, object second, object third)
            {
                return string.Format(format, first, second, third);
            }

            /// <summary>
            /// Path.GetDirectoryName returns null for a root path such as "C:\\", so callers must
            /// allow for a null result.
            /// </summary>
            static string GetDirectoryName(string path)
            {
                return Path.GetDirectoryName(path);
            }

            /// <summary>
            /// Returns the writer from WinLatinFile.CreateText typed as object, so the caller must
            /// cast it before writing to it or passing it to DisposeObject.
            /// </summary>
            static object CreateWinLatinText(string path)
            {
                return WinLatinFile.CreateText(path);
            }

            static void DisposeObject(IDisposable disposable)
            {
                disposable.Dispose();
            }

            static object GetTokenValue(Token token)
            {
                return token.Value;
            }

            /// <summary>
            /// Uses the node's integer indexer. The valid range of the index is set by ScriptNode.
            /// </summary>
            static object GetScriptNodeChild(ScriptNode node, int index)
            {
                return node[index];
            }

            static void AddScriptText(ScriptBuilder builder, string text)
            {
                builder.Add(text);
            }

            /// <summary>
            /// The flag is passed to ScriptBuilder's two-argument Add overload without being
            /// interpreted here.
            /// </summary>
            static void AddScriptTextWithFlag(ScriptBuilder builder, string text, bool flag)
            {
                builder.Add(text, flag);
            }

            static void AddScriptNode(ScriptBuilder builder, ScriptNode node)
            {
                builder.Add(node);
            }

            static object GetScriptRoot(ScriptBuilder builder)
            {
                return builder.Root;
            }

            static object GetProductName()
            {
                return ThemeManager.ProductName;
            }

            static string GetProductVersion()
            {
                return Application.ProductVersion;
            }

            /// <summary>
            /// Directory.CreateDirectory creates any missing parent folders, and it returns the
            /// existing folder instead of failing if it is already there.
            /// </summary>
            static DirectoryInfo CreateDirectory(string path)
            {
                return Directory.CreateDirectory(path);
            }

            static void AddDependantFile(DependencyCollection dc, string filepath)
            {
                dc.AddDependantFile(filepath);
            }

            /// <summary>
            /// Advances a non-generic enumerator. The result is false once it has moved past the
            /// last element.
            /// </summary>
            static bool MoveNext(System.Collections.IEnumerator enumerator)
            {
                return enumerator.MoveNext();
            }

            static void ClearVideoDictionary(Dictionary<string, VideoData> videos)
            {
                videos.Clear();
            }

            static object GetEntityName(EntityProperty entityProperty)
            {
                return entityProperty.EntityName;
            }

            static Guid GetVideoResourceGuid(ObjectData objectData)
            {
                return objectData.VideoResourceGuid;
            }

            static object GetResourceEntry(ResourcePackagePair packagePair, Guid objGuid)
            {
                return packagePair.GetResourceEntry(objGuid);
            }

            /// <summary>
            /// Overwrites the video's file path in place, so every holder of that VideoData object
            /// sees the new value.
            /// </summary>
            static void SetVideoFilePath(VideoData video, string filepath)
            {
                video.VideoFilePath = filepath;
            }

            /// <summary>
            /// Mutates the entity property in place by setting its VideoID.
            /// </summary>
            static void SetEntityVideoID(EntityProperty entityProperty, string videoID)
            {
                entityProperty.VideoID = videoID;
            }

            static object GetParticleFilepath(ParticleAnimationProperty particleProperty)
            {
                return particleProperty.Filepath;
            }

            /// <summary>
            /// The object overload of Concat calls ToString on each argument and treats null as
            /// empty.
            /// </summary>
            static string JoinObjects(object first, object second)
            {
                return string.Concat(first, second);
            }

            static void SetParticlePublishName(ParticleAnimationProperty particleProperty, string publishName)
            {
                particleProperty.PublishName = publishName;
            }

            /// <summary>
            /// Writes the publish ID into the node itself, so the change outlives this call.
            /// </summary>
            static void SetPublishID(ManipulateEntityNode node, int value)
            {
                node.PublishID = value;
            }

            /// <summary>
            /// Forwards to PublishOnSplineEndFunction, which adds the two spline-end watcher
            /// functions to the builder.
            /// </summary>
            static void CallPublishOnSplineEndFunction(CScriptFileBuilder fileBuilder, Variable splineCompleteVariable)
            {
                PublishOnSplineEndFunction(fileBuilder, splineCompleteVariable);
            }

            static int GetStringLength(string text)
            {
                return text.Length;
            }

            static object GetWireTarget(TalraTec.Wire wire)
            {
                return wire.Target;
            }

            static object GetBuildItemFunctionName(FunctionBuildItem buildItem)
            {
                return buildItem.FunctionName;
            }

            static Guid GetQuestionTextGuid(MCQQuestionPageData pageData)
            {
                return pageData.QuestionTextGuid;
            }

            /// <summary>
            /// Looks up a string by its own GUID and a locale GUID. The argument order here is
            /// string first, then locale.
            /// </summary>
            static object GetLocaleString(LocalisedStringTable lst, Guid stringGuid, Guid localeGuid)
            {
                return lst.GetLocaleString(stringGuid, localeGuid);
            }

            static int GetQuestionPageCount(List<MCQQuestionPageData> pages)
            {
                return pages.Count;
            }

            /// <summary>
            /// Records that this text is drawn with this font, in the font handler that is also
            /// passed to PopulateScriptLoop.
            /// </summary>
            static void AddUsedFontString(FontHandler fontHandler, DratavexFont font, string text)
            {
                fontHandler.AddUsedString(font, text);
            }

            /// <summary>
            /// The array is passed as the params argument list, so FormatWithArray("{0}-{1}", new
            /// object[] { 1, 2 }) gives "1-2".
            /// </summary>
            static string FormatWithArray(string format, object[] args)
            {
                return string.Format(format, args);
            }

            static object GetNodePropertyName(NodeProperty nodeProperty)
            {
                return nodeProperty.Name;
            }

            static object GetLogicVariable(VariableCollection varCol, string name)
            {
                return varCol.GetLogicVariable(name);
            }

            /// <summary>
            /// EndsWith(string) with no comparison argument compares using the current culture.
            /// ExtractResource uses the same call to test for ".cscript".
            /// </summary>
            static bool StringEndsWith(string text, string value)
            {
                return text.EndsWith(value);
            }

            static object GetInteractionIDVariable(VariableCollection varCol, string name)
            {
                return varCol.GetInteractionIDVariable(name);
            }

            static object GetStartInteractionName(StartInteractionNode node)
            {
                return node.PublishedInteractionName;
            }

            static object GetControlInteractionName(InteractionControlNode node)
            {
                return node.PublishedInteractionName;
            }

            static bool IsCheckListItemCorrect(CheckListItemData item)
            {
                return item.Correct;
            }

            static void ClearCheckBoxList(List<CheckBoxData> checkBoxes)
            {
                checkBoxes.Clear();
            }

            static int GetIncorrectAnswersAllowed(CheckListInteractionData interaction)
            {
                return interaction.IncorrectAnswersAllowed;
            }

            static Guid GetCheckListDescriptionGuid(CheckListInteractionData interaction)
            {
                return interaction.DescriptionTextGuid;
            }

            static void SetOptionListDescriptionGuid(OptionListInteractionData interaction, Guid descriptionGuid)
            {
                interaction.DescriptionTextGuid = descriptionGuid;
            }

            static object GetWireActionName(LogicWire wire)
            {
                return wire.ActionName;
            }

            static int GetCorrectCheckBox(OptionListSetData setData)
            {
                return setData.CorrectCheckBox;
            }

            static bool GetAllowUncheck(OptionListInteractionData interaction)
            {
                return interaction.AllowUncheck;
            }

            static object GetVariablePropertyName(VariableProperty variableProperty)
            {
                return variableProperty.VariableName;
            }

            static int GetGuidListCount(List<Guid> guids)
            {
                return guids.Count;
            }

            static int GetMaxAnswers(MCQInteractionData interaction)
            {
                return interaction.MaxAnswers;
            }

            static bool IsCharacterVisible(SelrovelCharacterData character)
            {
                return character.IsVisible;
            }

            static float GetPositionZ(Position position)
            {
                return position.Z;
            }

            static object GetSplineScale(SplineData spline)
            {
                return spline.Scale;
            }

            static float GetPositionY(Position position)
            {
                return position.Y;
            }

            static int GetSplineCount(Dictionary<string, SplineData> splines)
            {
                return splines.Count;
            }

            /// <summary>
            /// Resolves the items against the platform, variable collection and logic database in a
            /// single call.
            /// </summary>
            static void ResolveScriptItems(ScriptItemCollection items, JourneyExporter.Platform platform, VariableCollection varCol, LogicDatabase logicDatabase)
            {
                items.Resolve(platform, varCol, logicDatabase);
            }

            /// <summary>
            /// Like AddFileBuilderFunction, but it passes the source folder to the two-argument
            /// AddFunction overload that the script generators below use.
            /// </summary>
            static object AddFileBuilderFunctionInFolder(CScriptFileBuilder fileBuilder, string functionName, string sourceFolder)
            {
                return fileBuilder.AddFunction(functionName, sourceFolder);
            }

            static object GetBuildItemActionName(FunctionBuildItem buildItem)
            {
                return buildItem.ActionName;
            }

            /// <summary>
            /// Returns the generated call line typed as object. See BuildActionScriptData for how
            /// that line is composed.
            /// </summary>
            static object CallBuildActionScriptData(JourneyExporter.Platform platform, LogicNode ln, string mname, VariableCollection varCol, LogicDatabase logicDatabase)
            {
                return BuildActionScriptData(platform, ln, mname, varCol, logicDatabase);
            }

            static object GetNPCRadarDisplay(NPCData npc)
            {
                return npc.RadarDisplay;
            }

            static object GetCharacterRadarDisplay(SelrovelCharacterData character)
            {
                return character.RadarDisplay;
            }

            static object GetObjectRadarDisplay(ObjectData objectData)
            {
                return objectData.RadarDisplay;
            }

            /// <summary>
            /// Builds the scene's hand-coded script file: an Init function filled from the scene, a
            /// loop inside that function, then resource extraction, dependency registration and two
            /// scene-change variables.
            /// </summary>
            static void CreateHandCodedCScriptFile(string filepath, LearningJourneyFile ljf, SceneFile sf, DependencyCollection dc)
            {
                // The builder is bound to the output path. All text added below goes to this one
                // file.
                CScriptFileBuilder fileBuilder = new CScriptFileBuilder(filepath);
                // The Init function is placed under the scene's CScript source folder, and both
                // the init data and the loop are written into it.
                CScriptFunction initFunction = fileBuilder.AddFunction(FunctionBuildItem.FunctionType.Init, sf.CScriptSourceFolderPath);

                // Init data is emitted before the loop conditional is added, so setup statements
                // come ahead of the loop.
                BuildScriptInitData(initFunction, sf, ljf.LogicDatabase, sf.VariableCollection);
                // Closing braces are emitted as plain text lines, not produced by the builder, so
                // every block opened here is matched by an explicit "}" line.
                fileBuilder.AddLine("}");

                // Opens an endless loop inside the Init function. Its body is filled from the
                // logic database on the next line.
                CScriptConditional cond = initFunction.AddConditional("while (true)");
                // Platform and font handler come from the journey file, while the variable
                // collection is the scene's own, the same one used for the init data.
                BuildScriptLoopData(ljf.Platform, cond, ljf.LogicDatabase, sf.VariableCollection, ljf.FontHandler);
                // Closes the while loop. The next line then closes the function at file level.
                cond.AddLine("}");
                fileBuilder.AddLine("}");

                // required to be added after the building- the script node count is taken when cscript functions have had their data built in
                CScriptPublisher.ExtractResource(ljf, ResourceUsedManager.Instance.ResourcePackagePair.LookupUserResourceGuid(sf.CScriptFileName), filepath, false);

                // and ensure its dependancy is added, as this is a handcoded cscript file, that is not a source CScriptObject
                dc.AddDependantFile(sf.CScriptSourceFolderPath + filepath);

                // These two variables are registered only after the init data was generated, so
                // the persistent-variable scan in BuildScriptInitData did not include them unless
                // they were already in the collection.
                sf.VariableCollection.RegisterLogicVariable("SceneChangeString", Dratavex.IO.LogicVariableData.VariableType.String, "");
                sf.VariableCollection.RegisterLogicVariable("SceneChangeType", Dratavex.IO.LogicVariableData.VariableType.Integer, "");
            }

            /// <summary>
            /// Fills the Init function in one of two ways. A prep-logic scene gets only its prep
            /// script items. Any other scene gets HUD arrays, persistent-variable loading, spline
            /// registration and then its normal script items.
            /// </summary>
            static private void BuildScriptInitData(CScriptFunction csFunc, SceneFile sceneFile, LogicDatabase logicDatabase, VariableCollection varCol)
            {
                // The prep branch below skips all the HUD, persistence and spline code.
                if (!sceneFile.IsPrepLogicCondition)
                {
                    // Create empty HUD element visibility array
                    if (sceneFile.HUDSetting.HUDMode == HUDSetting.HUDModeSetting.Bespoke)
                    {
                        // Generate int list containing which HUD elements are visible
                        csFunc.AddLine("int[] hudElementVis = new int[CLCONST_NUM_HUD_ELEMENT_TYPES];");

                        // Builds a comma-separated 1/0 list in the order of HUDElementVisibility.
                        // For visible, hidden, visible, the text grows to "1,0,1," and is trimmed
                        // to "1,0,1".
                        string bespokeDefaultVis = "";
                        foreach (HudProperty hudProp in sceneFile.HUDElementVisibility)
                        {
                            // Only a Visible value equal to true gives "1". Anything else gives
                            // "0".
                            bespokeDefaultVis += hudProp.Visible == true ? "1," : "0,";
                        }

                        // Strip off trailing comma
                        bespokeDefaultVis = bespokeDefaultVis.TrimEnd(new char[] { ',' });
                        // With an empty HUDElementVisibility list this emits "int[]
                        // bespokeDefaultVis = {};".
                        csFunc.AddLine("int[] bespokeDefaultVis = {" + bespokeDefaultVis + "};");
                    }

                    // Create empty HUD element visibility array
                    if (sceneFile.HUDSetting.HUDMode == HUDSetting.HUDModeSetting.Bespoke)
                    {
                        // Generate int list containing which HUD elements are visible
                        csFunc.AddLine("int[] hudElements = new int[CLCONST_NUM_HUD_ELEMENT_TYPES];");
                    }

                    // Preload variables
                    List<Variable> persistentVariables = varCol.GetPersistentVariables();
                    // With no persistent variables, the else branch clears the runtime watch flag
                    // and the persist list instead.
                    if (persistentVariables.Count > 0)
                    {
                        // Clear persistent variable list
                        csFunc.AddLine("string vars = \"" + persistentVariables[0].Name + "\";");

                        // Starts at 1 because the first name already seeded vars. For names A, B
                        // and C, the generated script ends with vars holding "A,B,C".
                        for (int p = 1; p < persistentVariables.Count; p++)
                        {
                            csFunc.AddLine("vars += \",\" + \"" + persistentVariables[p].Name + "\";");
                        }

                        // The watch flag and the joined name list are stored in the scene before
                        // any variable is loaded.
                        csFunc.AddLine("CLDCall(\"SceneSetInt\", \"g_VariablePersistWatch\", 1);");
                        csFunc.AddLine("CLDCall(\"SceneSetString\", \"g_VariablePersistList\", vars);");

                        // Every persistent variable is in the persist list, but only the types
                        // handled in the switch get load-or-initialise code.
                        foreach (Variable variable in persistentVariables)
                        {
                            // The gv_ prefix matches the names the generated script uses for logic
                            // variables, as in gv_pageIter in the MCQ code.
                            string variableName = "gv_" + variable.Name;
                            string initValue = CScriptPublisher.ProcessStringForCScript(variable.InitialValue);

                            // Boolean, integer, real and float values all go through integer
                            // storage. Strings use string storage. Other types emit nothing.
                            switch (variable.Type)
                            {
                                case LogicVariableData.VariableType.Boolean:
                                case LogicVariableData.VariableType.Integer:
                                case LogicVariableData.VariableType.Real:
                                case LogicVariableData.VariableType.Float:
                                    // The storage key is "g_Variable", the user ID, "_" and the
                                    // lower-cased name, so variable "Score" for user 7 reads
                                    // "g_Variable7_score". CLCONST_INT_UNDEFINED marks a value
                                    // that was never stored.
                                    csFunc.AddLine("if (CLDCall(\"SceneGetInt\", \"g_Variable\" + g_UserID + \"_\" + \"" + variable.Name.ToLower() + "\") != CLCONST_INT_UNDEFINED)");
                                    csFunc.AddLine(variableName + " = CLDCall(\"SceneGetInt\", \"g_Variable\" + g_UserID + \"_\" + \"" + variable.Name.ToLower() + "\");");
                                    // The emitted else has no braces and covers only the
                                    // assignment that follows. The SceneSetInt line after it runs
                                    // in both cases, so the current value is always written back.
                                    csFunc.AddLine("else");
                                    csFunc.AddLine(variableName + " = " + initValue + ";");
                                    csFunc.AddLine("CLDCall(\"SceneSetInt\", \"g_Variable\" + g_UserID + \"_\" + \"" + variable.Name.ToLower() + "\", " + variableName + ");");
                                    break;
                                case LogicVariableData.VariableType.String:
                                    // An empty string stands for "not stored". A persisted empty
                                    // string is therefore treated as missing and replaced by the
                                    // initial value.
                                    csFunc.AddLine("if (CLDCall(\"SceneGetString\", \"g_Variable\" + g_UserID + \"_\" + \"" + variable.Name.ToLower() + "\") != \"\")");
                                    csFunc.AddLine(variableName + " = CLDCall(\"SceneGetString\", \"g_Variable\" + g_UserID + \"_\" + \"" + variable.Name.ToLower() + "\");");
                                    csFunc.AddLine("else");
                                    csFunc.AddLine(variableName + " = " + initValue + ";");
                                    // As in the numeric case, this write-back runs whether the
                                    // value was loaded or initialised.
                                    csFunc.AddLine("CLDCall(\"SceneSetString\", \"g_Variable\" + g_UserID + \"_\" + \"" + variable.Name.ToLower() + "\", " + variableName + ");");
                                    break;
                                default:
                                    break;

                            }
                        }
                    }
                    else
                    {
                        // Clears both runtime persistence settings so no variable list from
                        // earlier use stays active.
                        csFunc.AddLine("CLDCall(\"SceneSetInt\", \"g_VariablePersistWatch\", \"0\");");
                        csFunc.AddLine("CLDCall(\"SceneSetString\", \"g_VariablePersistList\", \"\");");
                    }

                    // Splines are registered in the variable collection before the script items
                    // are populated from that same collection.
                    foreach (KeyValuePair<string, SplineData> kvp in sceneFile.Splines)
                    {
                        varCol.RegisterSpline(kvp.Key);
                    }
                    // Populates the Init function at the Init build stage from the scene's normal
                    // script items.
                    logicDatabase.PopulateScriptFunction(csFunc, varCol, null, BuildStage.Init, sceneFile.ScriptItemCollection);
                }
                else
                {
                    // Prep scenes are populated from PrepScriptItemCollection at the same Init
                    // stage.
                    logicDatabase.PopulateScriptFunction(csFunc, varCol, null, BuildStage.Init, sceneFile.PrepScriptItemCollection);
                }
           }

            static private void BuildScriptLoopData(JourneyExporter.Platform platform, CScriptConditional cond, LogicDatabase logicDatabase,
                                                    VariableCollection varCol, FontHandler fontHandler)
            {
                logicDatabase.PopulateScriptLoop(platform, cond, varCol, fontHandler);
            }

            /// <summary>
            /// Emits the preload code for one marker data entry and for every marker list whose
            /// GUID matches. Generated names are derived from list positions, and each name is
            /// recorded in both used-resource lists.
            /// </summary>
            static private void CreateMarkerDataCScriptFile(string filepath, Guid markerDataGuid, Guid markerListGuid,
                                           string scenesourcefolder, LearningJourneyFile ljf)
            {
                CScriptFileBuilder fileBuilder = new CScriptFileBuilder(filepath);
                // The returned function is not kept, so the lines below are added through the file
                // builder.
                fileBuilder.AddFunction(FunctionBuildItem.FunctionType.Init, scenesourcefolder);

                // If no marker data matches, markerDataIDName stays "MarkerData", and the marker
                // list calls still look up the GUID for that name.
                int index = 0;
                string markerDataIDName = "MarkerData";
                string markerListIDName = "MarkerList";

                foreach (MarkerData md in ljf.MarkerDataList)
                {
                    if (markerDataGuid == md.ResourceGuid)
                    {
                        // The name carries the position in MarkerDataList, so a match at the third
                        // entry gives "MarkerData2".
                        markerDataIDName = markerDataIDName + index;

                        fileBuilder.AddLine("Vector3 " + markerDataIDName + "Translation = "
                            + md.Translation.ToCScriptConstructor() + ";");
                        fileBuilder.AddLine("Vector3 " + markerDataIDName + "Scale = "
                            + md.Scale.ToCScriptConstructor() + ";");
                        // Pitch and yaw are written from the turns-based rotation, while roll is
                        // written separately from the Z angle.
                        fileBuilder.AddLine("Vector3 " + markerDataIDName + "PitchYaw = "
                            + md.RotationAnglesToTurns.ToCScriptConstructor() + ";");
                        // The division is emitted as text for the script to evaluate. Z = 90 gives
                        // "(90/360)".
                        fileBuilder.AddLine("float " + markerDataIDName + "Roll = "
                            + "(" + md.RotationAngles.Z.ToString() + "/360)" + ";");

                        // The resource GUID passed to the script is looked up by the generated
                        // name, not taken from md.ResourceGuid. The arguments are GUID, name,
                        // translation, pitch/yaw, roll and scale.
                        fileBuilder.AddLine("CLDCall(\"markerdatapreload\"," + "\"" +
                                            ResourceUsedManager.Instance.ResourcePackagePair.LookupUserResourceGuid(markerDataIDName).ToString() + "\"" + "," +
                                            "\"" + markerDataIDName + "\"" + "," +
                                            markerDataIDName + "Translation" + "," +
                                            markerDataIDName + "PitchYaw" + "," +
                                            markerDataIDName + "Roll" + "," +
                                            markerDataIDName + "Scale"
                                            + ");");

                        // The generated name goes into both the build script list and the control
                        // file list, in the same order.
                        ResourceUsedManager.Instance.BuildScriptFileData.UsedResourcesGuids.Add(markerDataIDName);
                        ResourceUsedManager.Instance.ControlFile.BuildControlFileData.UsedResourcesGuids.Add(markerDataIDName);

                        // Only the first matching marker data entry is emitted.
                        break;
                    }

                    index++;
                }

                // The index is reset so marker list names count positions in MarkerListList.
                index = 0;

                // There is no break in this loop, so every marker list with the matching GUID gets
                // code.
                foreach (MarkerList ml in ljf.MarkerListList)
                {
                    if (markerListGuid == ml.ResourceGuid)
                    {
                        markerListIDName = markerListIDName + index;

                        // Creates the list under its looked-up GUID and generated name, and the
                        // next call adds the marker data's GUID to it.
                        fileBuilder.AddLine("CLDCall(\"createmarkerlist\"," + "\"" +
                                            ResourceUsedManager.Instance.ResourcePackagePair.LookupUserResourceGuid(markerListIDName).ToString() + "\"" + "," +
                                            "\"" + markerListIDName + "\"" +
                                            ");");
                        fileBuilder.AddLine("CLDCall(\"markerlistadd\"," + "\"" +
                                            ResourceUsedManager.Instance.ResourcePackagePair.LookupUserResourceGuid(markerListIDName).ToString() + "\"" + "," +
                                            "\"" + ResourceUsedManager.Instance.ResourcePackagePair.LookupUserResourceGuid(markerDataIDName).ToString() + "\"" +
                                            ");");

                        ResourceUsedManager.Instance.BuildScriptFileData.UsedResourcesGuids.Add(markerListIDName);
                        ResourceUsedManager.Instance.ControlFile.BuildControlFileData.UsedResourcesGuids.Add(markerListIDName);
                    }

                    index++;
                }
            }

            /// <summary>
            /// Adds three script functions, evt_mcq, mcqgetstring and evt_first, and registers the
            /// five variables evt_mcq uses. It returns the mcqgetstring function.
            /// </summary>
            private static CScriptFunction BuildMCQFunctionData(Guid localeGuid, LocalisedStringTable lst, CScriptFileBuilder fileBuilder, SceneFile sf, StringTable stringTable, LogicDatabase logicDatabase, VariableCollection varCol, FunctionCollection funcCol, FontHandler fontHandler)
            {
                CScriptFunction eventFunction = fileBuilder.AddFunction("evt_mcq", sf.CScriptSourceFolderPath);
                // These local names match the variables registered just below, and the emitted
                // statements refer to them with the gv_ prefix.
                eventFunction.AddLine("int pageIter;");
                eventFunction.AddLine("string qrefname;");
                eventFunction.AddLine("string qrefguid;");
                eventFunction.AddLine("string mcqtext;");
                eventFunction.AddLine("bool correctresponse;");

                // Initial values: correctresponse false, pageIter 0, and empty strings for the
                // question reference GUID, the reference name and the text.
                varCol.RegisterLogicVariable("correctresponse", LogicVariableData.VariableType.Boolean, "false");
                varCol.RegisterLogicVariable("qrefguid", LogicVariableData.VariableType.String, "");
                varCol.RegisterLogicVariable("pageIter", LogicVariableData.VariableType.Integer, "0");
                varCol.RegisterLogicVariable("qrefname", LogicVariableData.VariableType.String, "");
                varCol.RegisterLogicVariable("mcqtext", LogicVariableData.VariableType.String, "");


                // This line goes through the file builder, not evt_mcq. It sets the user's
                // MarkersEnabled scene integer to 0.
                fileBuilder.AddLine(
                    "CLDCall(\"SceneSetInt\", \"MarkersEnabled\" + \"\" + g_UserID + \"\", 0);");

                eventFunction.AddLine("CLDEvaluatePage(Page_MCQQReference);");
                // The selected question's GUID is derived from the button message through
                // mcqgetcorrectcontinue.
                eventFunction.AddLine("gv_qrefguid = pg_MCQFunctions.GetSelectedQuestionGuid(" +
                    "CLDCall(\"mcqgetcorrectcontinue\", g_ButtonMessage));");

                eventFunction.AddLine("gv_pageIter = CLDCall(\"mcqrefgetcount\", gv_qrefguid);");
                // The stored count is turned into a zero-based index. An undefined count gives 0,
                // and a count of 3 gives 2. The count is then incremented, so the next press reads
                // the following page.
                eventFunction.AddLine("if (gv_pageIter == CLCONST_INT_UNDEFINED) gv_pageIter = 0; else gv_pageIter = gv_pageIter - 1;");
                // Reads the reference name at the zero-based index worked out on the previous
                // emitted line.
                eventFunction.AddLine("gv_qrefname=CLDCall(\"mcqrefget\", gv_qrefguid, gv_pageIter);");
                // Advancing the stored count after reading means the next evt_mcq run reads the
                // following reference.
                eventFunction.AddLine("CLDCall(\"mcqrefincrementcount\", gv_qrefguid);");
                eventFunction.AddLine("if (CLDWasLastActionCorrect(\"true\"))");
                eventFunction.AddLine("{");
                eventFunction.AddLine("gv_correctresponse = true;");
                // The assignment spans two emitted lines. The next line completes it with either
                // "+pg_MCQFunctions.GetSelectedCorrectAnswer(...);" or a bare ";" that leaves
                // gv_mcqtext as "".
                eventFunction.AddLine("gv_mcqtext=\"\"");

                // The answer text is appended only when the scene's correct-response data page
                // exists in the function collection.
                if (funcCol.FunctionExists(sf.SceneMCQCorrectResponseDataPage))
                {
                    eventFunction.AddLine("+pg_MCQFunctions.GetSelectedCorrectAnswer(CLDCall(\"mcqgetcorrectcontinue\", g_ButtonMessage));");
                }
                else
                {
                    eventFunction.AddLine(";");
                }

                eventFunction.AddLine("}");
                eventFunction.AddLine("else");
                eventFunction.AddLine("{");
                eventFunction.AddLine("gv_correctresponse = false;");
                // Same two-line pattern as the correct branch, completed from the
                // incorrect-response data page when that page exists.
                eventFunction.AddLine("gv_mcqtext=\"\"");

                if (funcCol.FunctionExists(sf.SceneMCQIncorrectResponseDataPage))
                {
                    eventFunction.AddLine("+pg_MCQFunctions.GetSelectedWrongAnswer(CLDCall(\"mcqgetcorrectcontinue\", g_ButtonMessage));");
                }
                else
                {
                    eventFunction.AddLine(";");
                }

                eventFunction.AddLine("}"); ;

                // Captures the current font name, size, RGBA colour, wrap setting and style into
                // script locals.
                eventFunction.AddLine("string fonttype=CLDCall(\"GetCurrentFontName\");");
                eventFunction.AddLine("int fontsize=CLDCall(\"GetCurrentFontSize\");");
                eventFunction.AddLine("int r=CLDCall(\"GetCurrentRed\");");
                eventFunction.AddLine("int g=CLDCall(\"GetCurrentGreen\");");
                eventFunction.AddLine("int b=CLDCall(\"GetCurrentBlue\");");
                eventFunction.AddLine("int a=CLDCall(\"GetCurrentAlpha\");");
                eventFunction.AddLine("int allowwrap=CLDCall(\"GetCurrentAllowWrap\");");
                eventFunction.AddLine("string fontstyle=CLDCall(\"GetCurrentFontAlphaStyle\");");

                // Creates the "mcq_feedback" video cue with the fixed arguments shown.
                eventFunction.AddLine("CLDCall(\"createSceneVideoCueWithPip\", \"mcq_feedback\",0,0,364,0,0,100,32,32,0,\"ceVideoCue\");");
                
                // mcqgetstring reads the text at gv_pageIter, sets it as "text" and shows the cue.
                CScriptFunction mcqgetstringfunction = fileBuilder.AddFunction("mcqgetstring", sf.CScriptSourceFolderPath);
                mcqgetstringfunction.AddLine("gv_mcqtext = CLDCall(\"mcqrefgetstring\", gv_pageIter);");
                mcqgetstringfunction.AddLine("CLDCall(\"SetString\",\"text\",gv_mcqtext,0);");
                mcqgetstringfunction.AddLine("CLDCall(\"ShowVideoCue\",0);");
                mcqgetstringfunction.AddLine("}");

                // Lines after the emitted closing brace restore font style, name, size, colour and
                // wrap using the names declared in evt_mcq. The font name is set together with a
                // DisableFont call.
                mcqgetstringfunction.AddLine("CLDCall(\"SetCurrentFontStyle\", fontstyle);");
                mcqgetstringfunction.AddLine("CLDCall(\"SetCurrentFontName\",fonttype,CLDCall(\"DisableFont\", 1));");
                mcqgetstringfunction.AddLine("CLDCall(\"SetCurrentFontSize\",fontsize);");
                mcqgetstringfunction.AddLine("CLDCall(\"SetCurrentRed\",r);");
                mcqgetstringfunction.AddLine("CLDCall(\"SetCurrentGreen\",g);");
                mcqgetstringfunction.AddLine("CLDCall(\"SetCurrentBlue\",b);");
                mcqgetstringfunction.AddLine("CLDCall(\"SetCurrentAlpha\",a);");
                mcqgetstringfunction.AddLine("CLDCall(\"SetCurrentAllowWrap\",allowwrap);");

                // Add function definitions to event_first
                CScriptFunction scriptFunction = fileBuilder.AddFunction("evt_first", sf.CScriptSourceFolderPath);
                scriptFunction.AddLine("PosInMCQEvent=\"1\";");
                scriptFunction.AddLine("StartInteraction(MCQInteraction);");
                scriptFunction.AddLine("LastInteractionEvaluated=0;");
                scriptFunction.AddLine("LastInteractionEvaluated2=0;");

                // The caller gets the mcqgetstring function, not evt_mcq or evt_first.
                return mcqgetstringfunction;
            }

            /// <summary>
            /// A centralized point to ensure a resource gets used, and so given the correct filepath to build into and the
            /// correct file name to build with.
            /// IMPORTANT: This is also required to be performed after all CScript-components have finished building data
            /// for the heirarchy, as the source of the data is also the size of the script's node count.
            /// </summary>
            /// <param name="ljf">The journey file being published</param>
            /// <param name="objGuid">The GUID of the object being used</param>
            /// <param name="extractStringPath">The folder to build the object into</param>
            /// <param name="isObjMesh">Whether the resource is a mesh object only</param>
            static void ExtractResource(LearningJourneyFile ljf, Guid objGuid, string extractStringPath, bool isObjMesh)
            {
                string extractFilePath;
                // Set to true only when the path contains the published components folder and not
                // the components folder, because the first test wins. When true, script files skip
                // the build script list but still reach the control file list.
                bool mcqResource = false;


                // This test matches the folder anywhere in the path. The folder choice below uses
                // StartsWith instead.
                if(extractStringPath.Contains(LogicNodeIDConstants.CCOMPONENTS_FOLDER))
                {
                    mcqResource = false;
                }
                // CScripts in the cScript folder should get saved to their cScript folder but NOT stored in the zip for use on devices.
                else if (extractStringPath.Contains(LogicNodeIDConstants.CCOMPONENTS_PUB_FOLDER))
                {
                    mcqResource = true;
                }

                // There are specific paths to ui folder and cScript folder to keep resource source data readably consistent
                // with source CScript files.
                if (extractStringPath.StartsWith(LogicNodeIDConstants.CCOMPONENTS_FOLDER) ||
                    extractStringPath.StartsWith(LogicNodeIDConstants.UI_FOLDER) ||
                    extractStringPath.StartsWith(LogicNodeIDConstants.LOCALISATION_FOLDER) ||
                    extractStringPath.StartsWith(LogicNodeIDConstants.CCOMPONENTS_PUB_FOLDER))
                {
                    // For these four source folders, the entry's ExtractFilepath is appended to
                    // the startup path with no separator added.
                    extractFilePath =
                        Application.StartupPath + ResourceUsedManager.Instance.ResourcePackagePair.GetResourceEntry(objGuid).ExtractFilepath;
                }
                else
                {
                    // Any other resource goes under "<JourneyTypeResourcesFolder>_source". With
                    // folder "Journey" and ExtractFilepath "scenes\\a.cscript", this gives
                    // "<startup>\\Journey_source\\scenes\\a.cscript".
                    extractFilePath = Application.StartupPath + "\\" + ljf.JourneyTypeResourcesFolder + "_source\\" + ResourceUsedManager.Instance.ResourcePackagePair.GetResourceEntry(objGuid).ExtractFilepath;
                }

                // Every occurrence of the resource name, including any in folder names, becomes
                // the GUID text, so ".\\intro.cscript" becomes ".\\<guid>.cscript" and the file on
                // disk is named by GUID.
                string filepath = extractFilePath.Replace(ResourceUsedManager.Instance.ResourcePackagePair.GetResourceEntry(objGuid).ResourceName, objGuid.ToString());

                // The file is always extracted. The isObjMesh flag only decides whether it is
                // recorded below.
                ResourceUsedManager.Instance.ResourcePackagePair.ExtractResource(objGuid, filepath, false);

                // Mesh-only resources are written to disk but added to neither used-resource list.
                if (!isObjMesh)
                {
                    // The extension is tested on the GUID-substituted path. The entry recorded is
                    // the caller's path with backslashes turned into forward slashes.
                    if ((filepath.EndsWith(".cscript") || filepath.EndsWith(".scenesettings"))&& (!mcqResource))
                    {
                        if (extractStringPath.StartsWith(LogicNodeIDConstants.CCOMPONENTS_FOLDER))
                        {
                            // Components-folder scripts are inserted at the front, so later ones
                            // go ahead of earlier ones. Inserting A and then B gives B, A,
                            // followed by everything appended.
                            ResourceUsedManager.Instance.BuildScriptFileData.UsedResourcesGuids.Insert(0, extractStringPath.Replace("\\", "/"));
                        }
                        else
                        {
                            ResourceUsedManager.Instance.BuildScriptFileData.UsedResourcesGuids.Add(extractStringPath.Replace("\\", "/"));
                        }
                    }

                    // Unlike the build script list, this list takes script files whether or not
                    // mcqResource is set. It uses the GUID text, with the same front-insertion
                    // rule.
                    if ((filepath.EndsWith(".cscript")) || (filepath.EndsWith(".scenesettings")))
                    {
                        if (extractStringPath.StartsWith(LogicNodeIDConstants.CCOMPONENTS_FOLDER))
                        {
                            ResourceUsedManager.Instance.ControlFile.BuildControlFileData.UsedResourcesGuids.Insert(0, objGuid.ToString());
                        }
                        else
                        {
                            ResourceUsedManager.Instance.ControlFile.BuildControlFileData.UsedResourcesGuids.Add(objGuid.ToString());
                        }
                    }
                    else
                    {
                        // Any other resource type is appended by GUID, so every non-mesh resource
                        // reaches the control file list.
                        ResourceUsedManager.Instance.ControlFile.BuildControlFileData.UsedResourcesGuids.Add(objGuid.ToString());
                    }
                }
            }

            /// <summary>
            /// Adds two functions. _evt_SplineEndWatcher declares an int and passes it to
            /// evt_SplineEndWatcher. evt_SplineEndWatcher loops forever, polling for a spline end.
            /// </summary>
            static void PublishOnSplineEndFunction(CScriptFileBuilder fileBuilder, Variable splineCompleteVariable)
            {
                // Uses the AddFunction overload with no source folder, unlike the MCQ and
                // hand-coded script functions.
                CScriptFunction eventFunction = fileBuilder.AddFunction("_evt_SplineEndWatcher");
                eventFunction.AddLine("int id;");
                eventFunction.AddLine("evt_SplineEndWatcher(id);");
                eventFunction.AddLine("}");
                CScriptFunction loopFunction = fileBuilder.AddFunction("evt_SplineEndWatcher");
                CScriptConditional loopConditional = loopFunction.AddConditional("while(true)");
                // Each pass checks SplineEndCheck. When it succeeds, the scene's SplineComplete
                // integer is passed to evt_SplineEndWatcher.
                loopConditional.AddLine("if (CLCallCheck(\"SplineEndCheck\"))");
                loopConditional.AddLine("{");
                loopConditional.AddLine("int SplineEndValue = CLDCall(\"SceneGetInt\", \"SplineComplete\");");
                loopConditional.AddLine("evt_SplineEndWatcher(SplineEndValue);");
                loopConditional.AddLine("}");
                // The yield runs on every pass, checked or not, so the loop polls at a fixed
                // interval of 200 in the engine's units.
                loopConditional.AddLine("CLDYield(200);");
                loopConditional.AddLine("}");
                loopFunction.AddLine("}");
            }

        #region Little Helpers

                // We must handle cutscene switches and node outputs that are set to a variable

                [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength"), 
                 System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
                static string BuildActionScriptData(JourneyExporter.Platform platform, LogicNode ln, string mname, VariableCollection varCol, LogicDatabase logicDatabase)
                {
                    // Builds one CScript call statement for a logic node. Its arguments come from
                    // the node's properties in order, and output placeholders are then rewritten
                    // to variable names. With a non-empty mname, the result is assigned to it.
                    CScriptStreamWriter csw = new CScriptStreamWriter();

                    // Argument order follows the order of NodeProperties.
                    foreach (NodeProperty np in ln.NodeProperties)
                    {
                        bool specialProperty = false;

                        // A variable property takes its type from the registered variable. This
                        // changes the node's property object itself, and an unknown name leaves
                        // the old type in place.
                        if (np is VariableProperty)
                        {
                            VariableProperty vp = (VariableProperty)np;
                            Variable variable = varCol.GetLogicVariable(vp.VariableName);

                            if (variable != null)
                            {
                                vp.VariableType = variable.Type;
                            }
                        }

                        // Special properties are handled elsewhere
                        if ((ln is InteractionControlNode) && (np.Name == LogicNodeIDConstants.IC_NODE_PROPERTY_INTERACTION_NAME))
                        {
                            // For interaction control and start-interaction nodes, the
                            // interaction-name property is left out of the argument list.
                            specialProperty = true;
                        }
                        else if ((ln is StartInteractionNode) && (np.Name == LogicNodeIDConstants.IC_NODE_PROPERTY_INTERACTION_NAME))
                        {
                            specialProperty = true;
                        }

                        if (ln.FunctionName == "particleSetAttribute")
                        {
                            // When mname is "Finish Node", every property of a
                            // particleSetAttribute node is skipped, so the call has no arguments.
                            if (mname == "Finish Node")
                            {
                                specialProperty = true;
                            }
                        }

                        if (!(specialProperty))
                        {
                            if (mname == " ")
                            {
                                // The value's form comes from the parameter type that the database
                                // node template reports for this property and from the platform.
                                // Each value is followed by a comma, so "1" and "\"a\"" add "1,"
                                // and "\"a\",".
                                csw.Add(np.GetCScriptValue(logicDatabase.GetLogicNodeFromFunctionName(ln.FunctionName).getNodeParameterType(np), platform) + ",");
                            }
                            else
                            {
                                csw.Add(np.GetCScriptValue(logicDatabase.GetLogicNodeFromFunctionName(ln.FunctionName).getNodeParameterType(np), platform) + ",");
                            }
                        }
                    }

                    // The gathered argument text is the starting point for the cutscene wrapping
                    // and output substitutions that follow.
                    string cscriptformat = csw.Data;

                    // Support for cutscenes - we need to ensure that the state transition for cutscenes is inserted begore the cutscene data
                    if (ln.FunctionName == LogicNodeIDConstants.CUTSCENE_FUNCTION)
                    {
                        // The cutscene node wraps the arguments it has gathered, and the wrapped
                        // result replaces them.
                        cscriptformat = ((CutsceneNode)ln).SetCutsceneCScriptFormat(cscriptformat);
                    }

                    // Nodes whose action is Loop keep their output placeholders as they are.
                    if (ln.ActionName != FunctionBuildItem.FunctionType.Loop)
                    {
                        foreach (NodeConnectionOutputProperty output in ln.NodeOutputProperties)
                        {
                            // we have to remove out and anything else on the lhs up to space
                            // to extract the variable name, store in object varname

                            int ipos = output.CScriptEquivalentValue.IndexOf(' ');
                            // The variable name is whatever follows the first space. "out score"
                            // gives ipos 3 and "score". With no space, IndexOf gives -1 and the
                            // whole value is used.
                            string bname = output.CScriptEquivalentValue.Substring(ipos + 1);
                            Variable v = varCol.GetLogicVariable(bname);
                            string vname = v.Name;
                            // The combined name is mname followed by the variable's name, so "m1"
                            // and "score" give "m1score".
                            string combinedname = mname + vname;
                            if (platform == JourneyExporter.Platform.PC_G1)
                            {
                                // On PC_G1, each placeholder is replaced by the bare variable
                                // name, so "out score" becomes "score".
                                cscriptformat = cscriptformat.Replace(output.CScriptEquivalentValue, vname);
                            }
                            else
                            {
                                // last char is space
                                if (output.CScriptEquivalentValue[ipos + 1] == '"')
                                {
                                    cscriptformat = cscriptformat.Replace(output.CScriptEquivalentValue, "\"" + combinedname + "\"");
                                }
                                else
                                {
                                    // Otherwise the placeholder becomes a space and the combined
                                    // name, so "out score" becomes " m1score".
                                    cscriptformat = cscriptformat.Replace(output.CScriptEquivalentValue, " " + combinedname);
                                }
                            }
                        }
                    }


                    // An empty mname gives a bare call such as "Template(args)\n". Otherwise the
                    // call is assigned, as in "m1=Template(args)\n". Both forms end with a
                    // newline.
                    if (mname.Length == 0)
                    {
                        return logicDatabase.GetLogicNodeFromFunctionName(ln.FunctionName).CScriptTemplateFormat + "(" + cscriptformat + ")\n";
                    }
                    else
                    {
                        return mname + "=" + logicDatabase.GetLogicNodeFromFunctionName(ln.FunctionName).CScriptTemplateFormat + "(" + cscriptformat + ")\n";
                    }
                }
    #endregion
    }
}
