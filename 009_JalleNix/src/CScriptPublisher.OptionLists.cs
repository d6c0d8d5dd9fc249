/*
 * Generates CScript text for option-list and check-list interactions, the manipulate-entity
 * template and the global variables that interactions use. BuildOptionListFunctionData walks the
 * connected logic nodes and converts each check list into option-list form. It then writes an
 * Initialise and a Close function for the interaction and tracks the largest set and checkbox
 * counts across all interactions, so the shared OptionListGeneric template appended at the end
 * fits every one. On-complete handlers are registered through the FunctionCollection and called
 * last from Close. The other builders append a template or declarations only when the scene needs
 * them, and BuildActionScriptData returns resolved action text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Dratavex.IO;

namespace JalleNix
{
	/// <summary>
	/// This class creates the cross-platform cscript file used by journeys. It
	/// traverses the logic graph and the media database recursing through the
	/// logic nodes spitting out logic code as it goes to create a simple, runnable
	/// script.
	/// </summary>
	partial class CScriptPublisher
	{
		///<summary>This method outputs the OptionListGeneric template, plus any option lists used in the source CheckListInteractions.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void BuildOptionListFunctionData(CScriptFileBuilder builder, SceneFile sceneFile, StringTable stringBank, LogicDatabase logicDatabase, VariableCollection variableCollection, FunctionCollection functionCollection)
		{
			// optionListCopyRequired decides whether the template is copied at the end. maxSets
			// and maxCheckboxes only grow across interactions, so the template's arrays are sized
			// for the largest one.
			var optionListCopyRequired = false;
			int maxSets = 0, maxCheckboxes = 0;
			foreach (var node in logicDatabase.ConnectedNodes)
			{
				// The empty defaults let a node of any other type fall through to the length check
				// below and be skipped.
				string interactionName = "", closureName = "";
				if(node is StartInteractionNode)
				{
					interactionName = ((StartInteractionNode)node).InteractionName;
					closureName = ((StartInteractionNode)node).PublishedInteractionName;
				}
				else if(node is SetInteractionNode)
				{
					interactionName = ((SetInteractionNode)node).InteractionName;
					closureName = ((SetInteractionNode)node).PublishedInteractionName;
				}
				else if (node is InteractionControlNode)
				{
					interactionName = ((InteractionControlNode)node).InteractionName;
					closureName = ((InteractionControlNode)node).PublishedInteractionName;
				}

				if(interactionName.Length <= 0)
					continue;

				OptionListInteractionData optionListInteraction = null;
				// Both kinds of data are looked up by interactionName; a check list is rebuilt as
				// option-list data so that one output path serves both.
				if (sceneFile.InteractionData[interactionName] is OptionListInteractionData)
					optionListInteraction = (OptionListInteractionData)sceneFile.InteractionData[interactionName];
				else if(sceneFile.InteractionData[interactionName] is CheckListInteractionData)
				{
					var checkListInteraction = (CheckListInteractionData)sceneFile.InteractionData[interactionName];
					optionListInteraction = new OptionListInteractionData();

					// Each check-list item becomes a set with one checkbox. The set's own index is
					// passed as the correct value when the item is Correct, and -1 otherwise; for
					// example, items wrong, right, wrong pass -1, 1, -1.
					int setIndex = 0, correctMask = -1;
					OptionListSetData setData = null;
					CheckBoxData checkBoxData = null;

					foreach(var item in checkListInteraction.ItemData)
					{
						correctMask = -1;
						if(item.Correct)
							correctMask = setIndex;

						setData = new OptionListSetData(item.TextGuid, correctMask, 1);
						checkBoxData = new CheckBoxData(false);

						// Clearing before the Add leaves each converted set with exactly one
						// checkbox, whatever the constructor put there.
						setData.CheckBoxes.Clear();
						setData.CheckBoxes.Add(checkBoxData);
						optionListInteraction.Sets.Add(setData);

						setIndex++;
					}

					optionListInteraction.ColumnHeadingTextGuids.Add(checkListInteraction.HeadingTextGuid);
					optionListInteraction.NumberAllowedWrong = checkListInteraction.IncorrectAnswersAllowed;
					// Converted check lists always allow a box to be unchecked, unlike option
					// lists, which keep their own setting.
					optionListInteraction.AllowUncheck = true;
					optionListInteraction.TitleTextGuid = checkListInteraction.TitleTextGuid;
					optionListInteraction.AllowRepeats = checkListInteraction.AllowRepeats;
				}

				if(optionListInteraction != null)
				{
					// flag that we're going to require the option list generic in our code...
					optionListCopyRequired = true;
					
					// add function call for any app interactions to be called when user is done...
					var sourceFunctionList = new List<string>();

					// Handlers are numbered from 1 per outgoing wire; closure "Quiz" with two
					// wires asks for "Quiz on complete handler 1" and "Quiz on complete handler
					// 2". The name AddFunction returns is the one Close calls.
					int interactionIndex = 1;
					foreach(LogicWire wire in node.OutgoingWires)
					{
						string functionName = string.Format("{0} on complete handler {1}", closureName, interactionIndex);
						FunctionBuildItem sourceFunction = functionCollection.AddFunction(functionName, (LogicNode)wire.Target, wire.ActionName);
						sourceFunctionList.Add(sourceFunction.FunctionName);
						interactionIndex++;
					}

					// add function for setting up options list at node...
					CScriptFunction initialiseFunction = builder.AddFunction(string.Format("Initialise{0}()", closureName));

					// output check box info...
					int checkBoxIndex = 0, setIndex = 0;
					// checkBoxIndex is not reset per set, so it numbers checkboxes across the
					// whole interaction. Sets of 3 and 2 boxes write CheckBoxSet[0..4] as
					// 0,0,0,1,1. For a converted check list, checkbox i is therefore the only box
					// of set i.
					foreach(OptionListSetData setData in optionListInteraction.Sets)
					{
						// A value of -1 means no box in the set starts checked; if several are
						// checked, the last one is recorded.
						int selectedCheckBox = -1;
						
						foreach(CheckBoxData checkboxData in setData.CheckBoxes)
						{
							initialiseFunction.AddLine(string.Format("g_currentOptionList_CheckBoxSet[ {0} ] := {1}", checkBoxIndex, setIndex));

							int checkBoxSize = 0;
							if(checkboxData.State)
							{
								selectedCheckBox = checkBoxIndex;
								checkBoxSize = 1;
							}

							// Control names are 1-based (CheckBoxSelect1 for index 0), while the
							// script arrays are 0-based; the box is shown selected only when its
							// initial state is set.
							initialiseFunction.AddLine(string.Format("SetInteractionControlVisible( interaction, \"OptionListPage\", \"CheckBoxSelect{0}\", {1} )", checkBoxIndex + 1, checkBoxSize));
							checkBoxIndex++;
						}

						initialiseFunction.AddLine(string.Format("g_currentOptionList_SetSelected[ {0} ] := {1}", setIndex, selectedCheckBox));
						initialiseFunction.AddLine(string.Format("g_currentOptionList_SetCorrect[ {0} ] := {1}", setIndex, setData.CorrectCheckBox));

						setIndex++;
					}

					int allowUnselection = 0;

					if(optionListInteraction.AllowUncheck)
						allowUnselection = 1;

					initialiseFunction.AddLine(string.Format("g_currentOptionList_AllowUncheck := {0}", allowUnselection));
					// This points the generic script at this interaction's Close function by name;
					// that function is declared just below.
					initialiseFunction.AddLine(string.Format("g_currentOptionListFeedbackFunction := \"{0}Close\"", closureName));
					// After the loop, setIndex equals the number of sets in this interaction.
					initialiseFunction.AddLine(string.Format("g_currentOptionListSetNumber := {0}", setIndex));
					initialiseFunction.AddLine("g_currentOptionListStartTime := g_timeElapsed");

					maxCheckboxes = Math.Max(checkBoxIndex, maxCheckboxes);
					maxSets = Math.Max(setIndex, maxSets);

					// add function to run when exiting option list menu...
					CScriptFunction uninitialiseFunction = (CScriptFunction)builder.AddFunction(string.Format("{0}Close()", closureName));

					// Only interaction control nodes write their results back to logic variables;
					// for other nodes, Close just calls the handlers.
					if(node is InteractionControlNode)
					{
						// add go-back function on close if required...
						string correctVariableName = "", incorrectVariableName = "", timeVariableName = "";
						// Properties are matched by name: "Correct" exactly, any name starting
						// with "Incorrect", and "Time" exactly. A later match overwrites an
						// earlier one.
						foreach(var property in ((InteractionControlNode)node).Properties)
						{
							if(property is VariableProperty)
							{
								var variableProperty =  (VariableProperty)property;
								if(property.Name == "Correct")
									correctVariableName = variableCollection.GetLogicVariable(variableProperty.VariableName).Name;
								if(property.Name.StartsWith("Incorrect"))
									incorrectVariableName = variableCollection.GetLogicVariable(variableProperty.VariableName).Name;
								if(property.Name == "Time")
									timeVariableName = variableCollection.GetLogicVariable(variableProperty.VariableName).Name;
							}
						}

						// The correct count is the number of sets minus the wrong count: 5 sets
						// with 2 wrong give 3. Time is measured from the start time set in
						// Initialise.
						uninitialiseFunction.AddLine(string.Format("{0} := g_currentOptionListSetNumber - g_currentOptionListWrongCount", correctVariableName));
						uninitialiseFunction.AddLine(string.Format("{0} :=  g_currentOptionListWrongCount", incorrectVariableName));
						uninitialiseFunction.AddLine(string.Format("{0} := g_timeElapsed - g_currentOptionListStartTime", timeVariableName));

						if(node is InteractionControlNode)
						{
							var interactionControlNode = (InteractionControlNode)node;
							if(interactionControlNode.ReportAdditionalVariables)
							{
								// The type is checked on the original scene data rather than on
								// optionListInteraction, which is option-list data for both kinds.
								if(sceneFile.InteractionData[interactionName] is CheckListInteractionData)
								{
									var setVariableNameList = new List<string>();

									foreach (NodeProperty property in interactionControlNode.Properties)
									{
										if (property is VariableProperty)
										{
											var variableProperty = (VariableProperty)property;
											// Properties whose names end in "Check" map, in
											// property order, to set indices. Each becomes a flag
											// that is true when that set has a selection.
											if (property.Name.EndsWith("Check"))
												setVariableNameList.Add(variableCollection.GetLogicVariable(variableProperty.VariableName).Name);
										}
									}
									for(int setIndex2 = 0; setIndex2 < setVariableNameList.Count; setIndex2++)
										uninitialiseFunction.AddLine(string.Format("{0} := g_currentOptionList_SetSelected[ {1} ] != -1", setVariableNameList[setIndex2], setIndex2));
								}
								else if (sceneFile.InteractionData[interactionName] is OptionListInteractionData)
								{
									var sourceOptionListInteraction = (OptionListInteractionData)sceneFile.InteractionData[interactionName];
									
									var setVariableNameList = new List<string>();
									
									foreach (NodeProperty property in interactionControlNode.Properties)
									{
										// For option lists, properties whose names contain
										// "Option" map to set indices in order. Each gets the
										// selected global checkbox minus setIndex times the column
										// count. With 3 columns, set 2 having checkbox 7 selected
										// gives 7 - 6 = 1.
										if (property is VariableProperty && property.Name.Contains("Option"))
										{
											setVariableNameList.Add(variableCollection.GetLogicVariable(((VariableProperty)property).VariableName).Name);
											continue;
										}
									}
									for(int setIndex2 = 0; setIndex2 < setVariableNameList.Count; setIndex2++)
										uninitialiseFunction.AddLine(string.Format("{0} := g_currentOptionList_SetSelected[ {1} ] - ({1} * {2})", setVariableNameList[setIndex2], setIndex2, sourceOptionListInteraction.ColumnHeadingTextGuids.Count));
								}
							}
						}
					}

					// The handlers are called after the result variables are assigned, so they see
					// the updated values.
					foreach(string line in sourceFunctionList)
						uninitialiseFunction.AddLine(line + "()");
				}
			}

			// The template is read and filled once, after every node has been visited, so the
			// placeholders get the final maxima.
			if(optionListCopyRequired)
			{
				// The template path joins the program folder, the RootDirectory setting (empty by
				// default) and AuthoringToolData; a missing file makes ReadAllText throw and stops
				// the build.
				string optionListFunction = System.IO.File.ReadAllText(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, Properties.Settings.Default.RootDirectory, "AuthoringToolData", "CScripts", "OptionListGeneric.cscript")) + "\r\n\r\n";
				optionListFunction = optionListFunction.Replace("<MaxCheckBoxes>", maxCheckboxes + "");
				optionListFunction = optionListFunction.Replace("<MaxSets>", maxSets + "");
				builder.AddLine(optionListFunction);
				builder.AddLine("");

				// One wrapper is written for each checkbox number from 1 to maxCheckboxes; each
				// forwards its 1-based number to CheckBoxClicked, matching the CheckBoxSelect
				// control numbering.
				for(int checkBoxClick = 1; checkBoxClick <= maxCheckboxes; checkBoxClick++)
				{
					CScriptFunction uninitialiseFunction = builder.AddFunction(string.Format("CheckBox{0}()", checkBoxClick));
					uninitialiseFunction.AddLine(string.Format("CheckBoxClicked( {0} )", checkBoxClick));
				}
			}
		}

		///<summary>This method outputs the ManipulateEntityGeneric template when the source Journey uses manipulate entity nodes.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void BuildManipulateEntityFunctionData(CScriptFileBuilder builder, SceneFile sceneFile, StringTable stringBank, LogicDatabase logicDatabase, FunctionCollection functionCollection)
		{
			var manipulateEntityNodeList = new List<ManipulateEntityNode>();
			
			foreach (var node in logicDatabase.ConnectedNodesOfType<ManipulateEntityNode>())
			{
				manipulateEntityNodeList.Add(node);
			}

			// With no connected manipulate-entity nodes, nothing is emitted. Otherwise the node
			// count is substituted for <NodeNumber> in the template.
			if(manipulateEntityNodeList.Count > 0)
			{
				string manipulateEntityFuction = System.IO.File.ReadAllText(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, Properties.Settings.Default.RootDirectory, "AuthoringToolData", "CScripts", "ManipulateEntityGeneric.cscript")) + "\r\n\r\n";
				manipulateEntityFuction = manipulateEntityFuction.Replace("<NodeNumber>", manipulateEntityNodeList.Count + "");
				builder.AddLine(manipulateEntityFuction);
			}
		}


		///<summary>This method builds the chunk of CScript code for the actions reached from the given node, resolved against the given variables.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string BuildActionScriptData(JourneyExporter.Platform platform, LogicNode startNode, string actionName, VariableCollection variableCollection, LogicDatabase logicDatabase)
		{
			// The items for the action are collected, then resolved against the variables and
			// logic database, and only then rendered to text.
			ScriptItemCollection actionScriptItems = startNode.GetActionScriptItems(platform, actionName, variableCollection, logicDatabase);
			actionScriptItems.Resolve(platform, variableCollection, logicDatabase);
			return actionScriptItems.ToString();
		}

		///<summary>This method outputs variable data needed for the script, like interaction text guids, cached for faster retrieval.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void BuildScriptVariableData(CScriptFileBuilder builder, SceneFile sceneFile, LogicDatabase logicDatabase)
		{
			// The scan stops at the first MCQ interaction, since only presence matters here.
			var isMCQInteractionRequired = false;
			foreach(var interactionPair in sceneFile.InteractionData)
			{
				if(interactionPair.Value is MCQInteractionData)
				{
					isMCQInteractionRequired = true;
					break;
				}
			}

			// This declaration is written unconditionally, even when the scene has no
			// interactions.
			builder.AddLine("integer CollectObjectInteraction_InteractionID");

			if(sceneFile.InteractionData.Count > 0)
			{
				builder.AddLine("// Interaction variable data");
				builder.AddLine(string.Format("integer g_interactionStartTime := 0.0"));
				builder.AddLine("");
			}

			if(isMCQInteractionRequired)
			{
				builder.AddLine("//MCQ interaction variable data");

				// interaction arrays which need as many slots as is required by our biggest interaction
				var maxQuestions = 0;
				var maxAnswers = 0;

				// Each MCQ interaction gets its own string-ID array, named by its dictionary key
				// and sized to its question count. The shared g_mcq arrays use the maxima, so
				// interactions with 4 and 6 questions give g_mcqQuestions[ 6 ].
				foreach (var interactionPair in sceneFile.InteractionData)
				{
					if (interactionPair.Value is MCQInteractionData)
					{
						var mcqInteraction = (MCQInteractionData)interactionPair.Value;

						// keep track of biggest arrays sizes needed...
						maxQuestions = Math.Max(mcqInteraction.Questions.Count, maxQuestions);
						maxAnswers = Math.Max(mcqInteraction.MaxAnswers, maxAnswers);

						builder.AddLine(string.Format("integer g_{0}QuestionStringIDs[ {1} ]", interactionPair.Key, mcqInteraction.Questions.Count));
					}
				}

				builder.AddLine(string.Format("integer g_mcqQuestions[ {0} ]", maxQuestions));
				builder.AddLine(string.Format("integer g_mcqResponses[ {0} ]", maxQuestions));
				builder.AddLine(string.Format("integer g_mcqAnswers[ {0} ]", maxAnswers));

				builder.AddLine("integer g_mcqAnsweredIncorrectly := 0");

				builder.AddLine("integer g_mcqQuestionsAnswered := 0");
				builder.AddLine("integer g_mcqNextQuestionAnswersShown := 0");
			}
		}
	}
}
