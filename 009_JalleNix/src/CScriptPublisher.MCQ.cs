/*
 * Gathers Flash resource dependencies, numbers logic nodes for publishing, and emits CScript
 * source text into a CScriptFileBuilder for object collection, spline-end callbacks and
 * multiple-choice question (MCQ) interactions. BuildMCQFunctionData makes two passes over the
 * connected logic nodes. The first finds the largest MaxAnswers of any MCQ interaction. The second
 * writes each interaction's start, setup, answers-shown and answer functions. When any MCQ
 * interaction exists, it then adds shared answer dispatchers and appends the MCQCommon.cscript
 * text. The generated script shares runtime globals such as g_mcqQuestions, g_mcqQuestionsAnswered
 * and g_mcqNextQuestionAnswersShown, so the emitted functions rely on being called in the order
 * the start function sets up.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Dratavex.Resource;
using Dratavex.IO;
using Dratavex.Utils;
using System.IO;

namespace JalleNix
{
	internal partial class CScriptPublisher
	{
		/// <summary>
		/// Walks every FlashResourceProperty on every connected node. The caller-supplied
		/// dictionary serves as the record of Flash GUIDs already handled. Each new non-empty GUID
		/// is recorded, extracted under StartupPath\Flash, loaded as a package, and its files are
		/// registered as dependencies relative to a "Flash\&lt;guid&gt;" folder.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void PopulateFlashData( SortedDictionary<Guid,string> extractedFlashPathNames, LogicDatabase logicDatabase, DependencyCollection dependancyCollection )
		{
			foreach( LogicNode node in logicDatabase.ConnectedNodes )
			{
				foreach( NodeProperty property in node.Properties )
				{
					if( property is FlashResourceProperty )
					{
						FlashResourceProperty flashResProperty = (FlashResourceProperty)property;

						// The ContainsKey check means two nodes that pick the same Flash extract
						// it only once. Without it, the Add below would throw on the duplicate
						// key.
						if( flashResProperty.SelectedFlashGuid != Guid.Empty && !extractedFlashPathNames.ContainsKey(flashResProperty.SelectedFlashGuid) )
						{
							Guid flashGuid = flashResProperty.SelectedFlashGuid;
							ResourcePackageEntry resEntry = MainForm.FlashPackagePair.GetResourceEntry( flashGuid );

							// The stored value is "<guid>\<entry name>", which is also the
							// folder-relative target that the extraction and loading below use.
							string flashPathName = System.IO.Path.Combine( flashGuid.ToString(), resEntry.Name );
							extractedFlashPathNames.Add( flashGuid, flashPathName );

							// Extract this entry
							string flashFileSourcePath = System.IO.Path.Combine( Application.StartupPath, "Flash", flashPathName );
							// The extraction must finish before LoadAndExtract, which reads the
							// package from this same path.
							MainForm.FlashPackagePair.ExtractResource( flashGuid, flashFileSourcePath, false );

							// Load and read package file
							FlashPackage flashPackage = FlashPackage.LoadAndExtract( flashFileSourcePath, false );
							// The swf dependency becomes "Flash\<guid>\<relative swf path>" with
							// its extension forced to swf. For example, a relative path
							// "anim\intro.xyz" yields "Flash\<guid>\anim\intro.swf".
							string relativeFlashPathName = System.IO.Path.Combine( flashResProperty.SelectedFlashGuid.ToString(), flashPackage.RelativeSwiffFilePath() );
							relativeFlashPathName	= System.IO.Path.Combine( "Flash", relativeFlashPathName );
							relativeFlashPathName	= System.IO.Path.ChangeExtension( relativeFlashPathName, "swf" );
							dependancyCollection.AddDependantFile( relativeFlashPathName );

							// The additional files keep their own extensions; only the main swf
							// path has its extension changed.
							List<string> additionalFilePaths = flashPackage.RelativeAdditionalFilePaths();
							foreach( string additionalFilePath in additionalFilePaths )
							{
								relativeFlashPathName = System.IO.Path.Combine( flashResProperty.SelectedFlashGuid.ToString(), additionalFilePath );
								relativeFlashPathName = System.IO.Path.Combine( "Flash", relativeFlashPathName );
								dependancyCollection.AddDependantFile( relativeFlashPathName );
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Resets the static camera-shake flag, then gives each connected ManipulateEntityNode a
		/// sequential PublishID in enumeration order. For example, three such nodes receive 0, 1
		/// and 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void PrePublishLogicNodes( LogicDatabase logicDatabase )
		{
			int disambiguationID = 0;

			// Each scene's loop needs its own camera shake update call
			CameraShakeNode.cameraShakeUpdateCalled = false;

			// Iterate through all our transition nodes
			using( IEnumerator<ManipulateEntityNode> transitionNodeEnumerator = logicDatabase.ConnectedNodesOfType<ManipulateEntityNode>().GetEnumerator() )
			{
				while( transitionNodeEnumerator.MoveNext() )
				{
					ManipulateEntityNode transitionNode = transitionNodeEnumerator.Current;
					transitionNode.PublishID = disambiguationID;

					disambiguationID++;
				}
			}
		}		

		/// <summary>
		/// The scene file and variable collection are accepted but not used; the output is one
		/// fixed function.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void BuildOnCollectFunctionData( CScriptFileBuilder builder, SceneFile sceneFile, VariableCollection variableCollection )
		{
			PublishOnCollectFunction( builder );
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void PublishOnCollectFunction( CScriptFileBuilder builder )
		{
			// The emitted body refers to the script entity by the literal name interactionEntity1.
			CScriptFunction function = builder.AddFunction( "OnObjectCollected()" );
			function.AddLine( "PlayerCollectInteractionEntity( interactionEntity1 )" );
		}

		/// <summary>
		/// Emits one OnX function for each entry in SplineEndVariables. Only the Variable value is
		/// used, not the dictionary key.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void BuildOnSplineEndFunctionData( CScriptFileBuilder builder, SceneFile sceneFile, VariableCollection variableCollection )
		{
			// Create our onSplineEnd functions for each action taken on the point
			foreach( KeyValuePair<string,Variable> splineEndPair in variableCollection.SplineEndVariables )
			{
				PublishOnSplineEndFunction( builder, splineEndPair.Value );
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void PublishOnSplineEndFunction( CScriptFileBuilder builder, Variable variable )
		{
			// An empty string here marks "no callback".
			string callbackFunction = "";

			// OriginalMetaData must have at least two entries. Element 1 equal to "Callback" turns
			// on the callback call.
			if( variable.OriginalMetaData[1] != "")
			{
				if( variable.OriginalMetaData[1] == "Callback" )
				{
					callbackFunction = string.Format( "On{0}Callback()", variable.Name );
				}
			}

			// For a variable "Door" with the callback set, this emits "OnDoor( integer point )"
			// with the lines "Door := point", "Door := 1" and "OnDoorCallback()". Without the
			// callback, only the first assignment is emitted.
			CScriptFunction function = builder.AddFunction( string.Format( "On{0}( integer point )", variable.Name ) );

			function.AddLine( string.Format( "{0} := point", variable.Name ) );

			if( callbackFunction != "" )
			{
				function.AddLine( string.Format( "{0} := 1", variable.Name ) );
				function.AddLine( callbackFunction );
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void BuildMCQFunctionData( Guid localeGuid, LocalisedStringTable localisedStringTable, CScriptFileBuilder builder, SceneFile sceneFile, StringTable stringBank, LogicDatabase logicDatabase, VariableCollection variableCollection, FunctionCollection functionCollection, FontHandler fontHandler )
		{
			// Despite its name, this holds the largest MaxAnswers of any MCQ interaction. Later it
			// sets how many MCQInteraction_AnswerN wrappers are emitted. For example, interactions
			// with 3 and 5 answers give 5.
			int maxQuestions = 0;

			// First up, we need to iterate through all MCQ interactions to work out the max number
			// of questions we will need in our universal functions.
			foreach( LogicNode node in logicDatabase.ConnectedNodes )
			{
				// Only the three interaction node types supply a name. Every other node keeps the
				// empty string and is skipped by the length test.
				string interactionName = "";

				if( node is StartInteractionNode )
				{
					interactionName = ( node as StartInteractionNode ).InteractionName;
				}
				else if( node is SetInteractionNode )
				{
					interactionName = ( node as SetInteractionNode ).InteractionName;
				}
				else if( node is InteractionControlNode )
				{
					interactionName = ( node as InteractionControlNode ).InteractionName;
				}

				if( interactionName.Length > 0 )
				{
					InteractionData data = sceneFile.InteractionData[interactionName];

					if( data is MCQInteractionData )
					{
						MCQInteractionData mcqData = data as MCQInteractionData;
						maxQuestions = Math.Max( mcqData.MaxAnswers, maxQuestions );
					}
				}
			}

			// Published names of the MCQ interactions, in node order. This order decides the
			// if/elseif chain in the shared dispatcher.
			List<string> mcqInteractions = new List<string>();

			// The second pass resolves names the same way as the first. It also takes the
			// published name, which prefixes every generated function for that interaction.
			foreach( LogicNode node in logicDatabase.ConnectedNodes )
			{
				string interactionName = "";
				string publishedName = "";

				if( node is StartInteractionNode )
				{
					interactionName = ( node as StartInteractionNode ).InteractionName;
					publishedName = ( node as StartInteractionNode ).PublishedInteractionName;
				}
				else if( node is SetInteractionNode )
				{
					interactionName = ( node as SetInteractionNode ).InteractionName;
					publishedName = ( node as SetInteractionNode ).PublishedInteractionName;
				}
				else if( node is InteractionControlNode )
				{
					interactionName = ( node as InteractionControlNode ).InteractionName;
					publishedName = ( node as InteractionControlNode ).PublishedInteractionName;
				}

				if( interactionName.Length > 0 )
				{
					InteractionData data = sceneFile.InteractionData[interactionName];

					if( data is MCQInteractionData )
					{
						MCQInteractionData mcqData = data as MCQInteractionData;

						// Start off in our output a call to the MCQ question answer function
						int callLogicCount = 1;
						// Holds the names of the wire handler functions, which are called once the
						// last question is answered.
						List<string> answerFunctions = new List<string>();

						// Add our custom functions to the databse
						List<string> questionMCQText				= new List<string>();
						List<string> questionAnswersText			= new List<string>();
						List<DratavexFont> availableFontsToPreload   = new List<DratavexFont>();

						// Add logic connection points
						LayoutFileData layoutData = mcqData.LayoutData;
						// Collects the distinct fonts used by text boxes in the interaction
						// layout, so that question and answer strings can be registered with each
						// font below.
						foreach( LayoutControlFileData layoutControlData in layoutData.LayoutControls )
						{
							if( layoutControlData is LayoutTextBoxFileData )
							{
								LayoutTextBoxFileData textBoxData = layoutControlData as LayoutTextBoxFileData;
								if( !availableFontsToPreload.Contains( textBoxData.Font ) )
								{
									availableFontsToPreload.Add( textBoxData.Font );
								}
							}
						}

						// Each outgoing wire becomes a function named "<published> on complete
						// handler N", with N counting from 1 in wire order. The name returned in
						// FunctionBuildItem is the one stored and later called.
						foreach( TalraTec.Wire wire in node.OutgoingWires )
						{
							LogicWire logicWire = (LogicWire)wire;

							string funcName = string.Format( "{0} on complete handler {1}", publishedName, callLogicCount );
							FunctionBuildItem funcBuildItem = functionCollection.AddFunction( funcName, logicWire.Target as LogicNode, logicWire.ActionName );

							answerFunctions.Add( funcBuildItem.FunctionName );

							callLogicCount++;
						}

						//-------
						// Now write out our interaction start function
						CScriptFunction startFunction = builder.AddFunction( string.Format( "{0}InteractionStart()", publishedName ) );
						// The counters are reset each time the interaction starts. The start time
						// is saved so that the Time variable can be computed at the end.
						startFunction.AddLine( "g_mcqQuestionsAnswered := 0" );
						startFunction.AddLine( "g_mcqAnsweredIncorrectly := 0" );
						startFunction.AddLine( "g_interactionStartTime := g_timeElapsed" );

						List<string> questionStringIDs = new List<string>();
						// Resolves each question's localised text and its string bank ID. The
						// answer texts are also pushed into the string bank so they receive IDs.
						for( int questionIndex=0; questionIndex < mcqData.Questions.Count; questionIndex++ )
						{
							string questionTextID = localisedStringTable.GetLocaleString( mcqData.Questions[questionIndex].QuestionTextGuid, localeGuid );
							questionMCQText.Add( questionTextID );

							string questionStringID = stringBank.GetStringIDNoMatch( questionTextID );
							questionStringIDs.Add( questionStringID );
							questionStringID = questionStringID.Substring( 6, questionStringID.Length - 6 );
							int.TryParse( questionStringID, out int questionStringIDNumeric );

							List<String> tempAnswers = new List<string>();
							foreach( Guid answerGuid in mcqData.Questions[questionIndex].AnswerTextGuids )
							{
								tempAnswers.Add( localisedStringTable.GetLocaleString( answerGuid, localeGuid ) );
							}

							foreach( String answerString in tempAnswers )
							{
								questionAnswersText.Add( answerString );
								// The returned ID is discarded; the call is made only so the
								// answer text is added to the string bank.
								stringBank.GetStringIDNoMatch( answerString );
							}
						}

						// Preload fonts
						foreach( DratavexFont font in availableFontsToPreload )
						{
							// Registers every question and answer string with every layout font,
							// so the glyphs are available even if the font is not otherwise used.
							foreach( string textString in questionMCQText )
							{
								// Cache this font incase we haven't used it by default
								fontHandler.AddUsedString( font, textString );
							}

							foreach( string textString in questionAnswersText )
							{
								// Cache this font incase we haven't used it by default
								fontHandler.AddUsedString( font, textString );
							}
						}

						// Add in handling of random question order
						if( mcqData.Questions.Count == 1 )
						{
							// Don't mess with direct ordering if we only have one question!
							startFunction.AddLine( "g_mcqQuestions[ 0 ] := 0" );
						}
						else if( mcqData.RandomQuestionOrder )
						{
							// The argument is the last question index. For example, 4 questions
							// emit "RandomiseMCQQuestions( 3 )".
							startFunction.AddLine( string.Format( "RandomiseMCQQuestions( {0} )", mcqData.Questions.Count - 1 ) );
						}
						else
						{
							// Don't randomise!
							for( int questionIndex = 0; questionIndex < mcqData.Questions.Count; questionIndex++ )
							{
								// An identity mapping from answer order to question index. For
								// example, 3 questions emit g_mcqQuestions[ 0 ] := 0 up to
								// g_mcqQuestions[ 2 ] := 2.
								startFunction.AddLine( string.Format( "g_mcqQuestions[ {0} ] := {0}", questionIndex ) );
							}
						}

						// The start function ends by showing the first question in the chosen
						// order.
						startFunction.AddLine( string.Format( "SetupNext{0}Question()", publishedName ) );

						// Write out buildup functions for UI
						CScriptFunction setupFunction = builder.AddFunction( string.Format( "SetupNext{0}Question()", publishedName ) );
						setupFunction.AddLine( "integer questionNumber" );
						setupFunction.AddLine( "questionNumber := g_mcqQuestions[ g_mcqQuestionsAnswered ]" );
						setupFunction.AddLine( string.Format( "string funcToCall := \"Setup{0}Question\"", publishedName ) );
                        setupFunction.AddLine( "AppendString( funcToCall, questionNumber )" );
                        setupFunction.AddLine( "CallFunction( funcToCall )" );

                        // Resets g_mcqNextQuestionAnswersShown to 0. If a later question exists,
                        // it calls that question's "Set<name>Question<n>AnswersShown" function.
                        // With 3 questions, the test is g_mcqQuestionsAnswered < 2.
                        CScriptFunction setFunction = builder.AddFunction( string.Format( "{0}SetNextAnswersShown()", publishedName ) );
                        setFunction.AddLine( "g_mcqNextQuestionAnswersShown := 0" );

                        CScriptConditional ifNotLastAnswerConditional = setFunction.AddConditional( string.Format( "if g_mcqQuestionsAnswered < {0}", mcqData.Questions.Count - 1 ) );
                        ifNotLastAnswerConditional.AddLine( "integer questionNumber" );
                        ifNotLastAnswerConditional.AddLine( "integer nextQuestion := g_mcqQuestionsAnswered + 1" );
                        ifNotLastAnswerConditional.AddLine( "questionNumber := g_mcqQuestions[ nextQuestion ]" );
                        ifNotLastAnswerConditional.AddLine( string.Format( "string funcToCall := \"Set{0}Question\"", publishedName ) );
                        ifNotLastAnswerConditional.AddLine( "AppendString( funcToCall, questionNumber )" );
                        ifNotLastAnswerConditional.AddLine( "AppendString( funcToCall, \"AnswersShown\" )" );
                        ifNotLastAnswerConditional.AddLine( "CallFunction( funcToCall )" );

                        for( int questionIndex = 0; questionIndex < mcqData.Questions.Count; questionIndex++ )
						{
							// Each per-question setup first sets g_mcqNextQuestionAnswersShown for
							// the following question, then passes that global as the last argument
							// of SetupMCQInteractionAnswers.
							CScriptFunction function = builder.AddFunction( string.Format( "Setup{0}Question{1}()", publishedName, questionIndex ) );

							// Add our string bank grab, one after the other

							// Require the string ID and number of answers
							MCQQuestionPageData mcqQuestionPageData = mcqData.Questions[questionIndex];

							string questionStringID = questionStringIDs[questionIndex];
							// Drops the first six characters of the stored string ID and parses
							// the rest. If parsing fails, TryParse leaves 0, and 0 is what gets
							// emitted.
							questionStringID = questionStringID.Substring( 6, questionStringID.Length - 6 );
							int.TryParse( questionStringID, out int questionTextIDNumeric );

							int randomAnswers = 0;
							if( mcqQuestionPageData.RandomAnswerOrder )
							{
								randomAnswers = 1;
							}

							function.AddLine( string.Format( "{0}SetNextAnswersShown()", publishedName ) );
							// For example, ID number 42 with 4 answers, 3 shown and random order
							// emits "SetupMCQInteractionAnswers( 42,4,3,1,
							// g_mcqNextQuestionAnswersShown )".
							function.AddLine( string.Format( "SetupMCQInteractionAnswers( {0},{1},{2},{3}, g_mcqNextQuestionAnswersShown )", 
																				questionTextIDNumeric, 
																				mcqQuestionPageData.AnswerTextGuids.Count, 
																				mcqQuestionPageData.AnswersShown,
																				randomAnswers ) );

							CScriptFunction setNextQuestionFunction = builder.AddFunction($"Set{publishedName}Question{questionIndex}AnswersShown()");
							setNextQuestionFunction.AddLine( $"g_mcqNextQuestionAnswersShown := {mcqQuestionPageData.AnswersShown}" );
						}

						//------
						// Create our interaction answer function
						CScriptFunction answerFunction = builder.AddFunction( string.Format( "{0}Answer( integer answer )", publishedName ) );
						// The shared dispatcher increments g_mcqQuestionsAnswered before calling
						// this function. Equality with the question count therefore means the last
						// question has just been answered.
						mcqInteractions.Add( publishedName );

						// Add in handling here for finishing the interaction
						CScriptConditional conditional = answerFunction.AddConditional( string.Format( "if g_mcqQuestionsAnswered = {0}", mcqData.Questions.Count ) );

						// Stop the interaction
						conditional.AddLine( "StopInteraction()" );

						// (Re)show the hud with our results
						if( node  is InteractionControlNode )
						{
							// Only InteractionControlNode writes results back. Its properties name
							// the variables: "Correct", any name starting with "Incorrect",
							// "Time", and any name ending with "Answer".
							string correctVariableName = "";
							string incorrectVariableName = "";
							string timeVariableName = "";

							List<string> mcqResponseVariableNames = new List<string>();

							// Handle our extra properties for variables here
							foreach( NodeProperty property in ( node as InteractionControlNode ).Properties )
							{
								if( property is VariableProperty )
								{
									VariableProperty variableProperty = (VariableProperty)property;

									// The order of the tests matters: a property called
									// "IncorrectAnswer" takes the Incorrect branch and is never
									// treated as a response variable.
									if( property.Name == "Correct" )
									{
										correctVariableName = variableCollection.GetLogicVariable( variableProperty.VariableName ).Name;
									}
									else if( property.Name.StartsWith( "Incorrect" ) )
									{
										incorrectVariableName = variableCollection.GetLogicVariable( variableProperty.VariableName ).Name;
									}
									else if( property.Name == "Time" )
									{
										timeVariableName = variableCollection.GetLogicVariable( variableProperty.VariableName ).Name;
									}
									else if( property.Name.EndsWith( "Answer" ) )
									{
										mcqResponseVariableNames.Add( variableCollection.GetLogicVariable( variableProperty.VariableName ).Name );
									}
								}
							}

							conditional.AddLine( "ResumeHud()" );
							// At runtime, 5 questions with 2 wrong answers give the correct
							// variable 5 - 2 = 3.
							conditional.AddLine( $"{correctVariableName} := {mcqData.Questions.Count} - g_mcqAnsweredIncorrectly" );
							conditional.AddLine( $"{incorrectVariableName} := g_mcqAnsweredIncorrectly" );
							conditional.AddLine( $"{timeVariableName} := g_timeElapsed - g_interactionStartTime" );

							for( int answerIndex=0; answerIndex<mcqResponseVariableNames.Count; answerIndex++ )
							{
								// Response variables are matched by property order to
								// g_mcqResponses slots, and those slots are indexed by question
								// index.
								conditional.AddLine( $"{mcqResponseVariableNames[answerIndex]} := g_mcqResponses[ {answerIndex} ]" );
							}
						}

						// After the results are written, every wire handler is called in wire
						// order.
						foreach( String answerFunctionName in answerFunctions )
						{
							conditional.AddLine( String.Concat( answerFunctionName, "()" ) );
						}

						// Else move onto the next question
						CScriptConditional elseConditional = (CScriptConditional)answerFunction.AddConditional( "else" );
						// Until the last question is answered, each answer moves straight to the
						// next question.
						elseConditional.AddLine( $"SetupNext{publishedName}Question()" );
					}
				}
			}

			// If we have MCQs, add in the final slot
			if( mcqInteractions.Count > 0 )
			{
				// Emits the one-based wrappers for zero-based answers. For example, maxQuestions 3
				// gives MCQInteraction_Answer1() to MCQInteraction_Answer3(), which pass 0 to 2.
				for( int i=0; i<maxQuestions; i++ )
				{
					CScriptFunction scriptFunc = builder.AddFunction( string.Format( "MCQInteraction_Answer{0}()", i+1 ) );

					string input = "";

					// populate function calls to parent node question answsering function (lowest level)
					input += string.Format( "MCQInteraction_Answer( {0} )", i );
	
					scriptFunc.AddLine( input );

				}

				// Not write out our function
				CScriptFunction answerFunction = builder.AddFunction( "MCQInteraction_Answer( integer answer )" );
				// The shared handler maps the shown slot to an answer index and stores it under
				// the current question. It then advances the count, tallies a wrong answer, and
				// routes to the active interaction's Answer function.
				answerFunction.AddLine( "integer thisQuestionIndex := g_mcqQuestions[ g_mcqQuestionsAnswered ]" );
				answerFunction.AddLine( "integer thisAnswerIndex := g_mcqAnswers[ answer ]" );
				answerFunction.AddLine( "g_mcqResponses[ thisQuestionIndex ] := thisAnswerIndex" );
				answerFunction.AddLine( "" );

				answerFunction.AddLine( "g_mcqQuestionsAnswered := g_mcqQuestionsAnswered + 1" );
				answerFunction.AddLine( "" );

				answerFunction.AddLine( "integer correct := g_mcqAnswers[ answer ]" );
				// correct becomes 1 only when the mapped answer index is 0, so index 0 is treated
				// as the right answer.
				answerFunction.AddLine( "correct := correct = 0" );

				// Handle incorrect here
				CScriptConditional conditional = (CScriptConditional)answerFunction.AddConditional( "if correct" );

				// The "if correct" branch has no lines; only the else branch increments
				// g_mcqAnsweredIncorrectly.
				conditional = answerFunction.AddConditional( "else" );
				conditional.AddLine( "g_mcqAnsweredIncorrectly := g_mcqAnsweredIncorrectly + 1" );
				answerFunction.AddLine( "" );

				string interactionName;
				for( int index=0; index<mcqInteractions.Count; index++ )
				{
					interactionName = mcqInteractions[index];

					// The first interaction opens with "if", and each later one adds an "elseif"
					// that compares the runtime interaction value with that interaction's ID
					// variable.
					if( index == 0 )
					{
						CScriptConditional firstInteractionConditional = answerFunction.AddConditional( string.Format( "if interaction = {0}", variableCollection.GetInteractionIDVariable( interactionName ).Name ) );
						firstInteractionConditional.AddLine( String.Format( "{0}Answer( answer )", interactionName ) );
					}
					else
					{
						CScriptConditional elseIfConditional = (CScriptConditional)answerFunction.AddConditional( string.Format( "elseif interaction = {0}", variableCollection.GetInteractionIDVariable( interactionName ).Name ) );
						elseIfConditional.AddLine( String.Format( "{0}Answer( answer )", interactionName ) );
					}
				}
				answerFunction.AddLine( "" );

				// Add in common generic setup for other types of MCQs
				string commonMCQFilePath		= System.IO.Path.Combine( Application.StartupPath, "AuthoringToolData", "CScripts", "MCQCommon.cscript" );
				// The common MCQ script is read from the tool's data folder and appended after two
				// CRLF line breaks. It is added only when at least one MCQ interaction was found,
				// and ReadAllText throws if the file is absent.
				string commonMCQContents		= System.IO.File.ReadAllText( commonMCQFilePath ) + "\r\n\r\n";
				builder.AddLine( commonMCQContents );
			}
		}
	}
}
