/*
 * Publishes a scene's interactions as a text script made of nested blocks.
 * DeterminePublishedInteractionNames must run first: it walks the logic database's connected nodes
 * and stamps each interaction-bearing node with a published name. CreateInteractionFile later
 * reads those names back, writing a fixed collectable-object block and then one Interaction block
 * per node. PublishInteractionForNode picks a writer by the type of the node's interaction data.
 * Every writer emits blocks through one shared HierarchicalTextWriter, reports shown text to the
 * FontHandler, looks up string IDs in the StringTable and turns outgoing logic wires into
 * functions in the FunctionCollection. Both generated files are recorded in the
 * DependencyCollection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TalraTec;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
	/// <summary>
	/// Class to publish interaction
	/// </summary>
	internal class InteractionPublisher
	{
		/// <summary>
		/// Go through every SetInteractionNode and StartInteractionNode in the logic database and create an interaction name for it
		/// </summary>
		public static void DeterminePublishedInteractionNames(InteractionManager interactionManager, LogicDatabase logicDatabase)
		{
			// One bank, created fresh on every call, serves every node kind, so all base names are
			// checked against each other rather than per node kind.
			StringBank interactionNameBank = new StringBank();

			// The five node kinds are tested in a fixed order and each branch ends with continue,
			// so a node is named by the first kind it matches. Nodes of any other kind are skipped
			// and get no published name. CreateInteractionFile walks the same collection with the
			// same tests and reads PublishedInteractionName, so this method has to run before it.
			foreach (TalraTec.Node node in logicDatabase.ConnectedNodes)
			{
				if (node is SetInteractionNode)
				{
					SetInteractionNode setInteractionNode = (SetInteractionNode)node;

					InteractionData interactionData = interactionManager.InteractionData[setInteractionNode.InteractionName];

					// The base name is the interaction type's enum text with "Interaction1"
					// appended. For example, a type whose ToString gives "Branch" yields
					// "BranchInteraction1", which is then passed through the bank.
					string baseName = interactionData.GetInteractionType().ToString() + "Interaction1";
					String publishName = interactionNameBank.GetUniqueString(baseName);
					setInteractionNode.PublishedInteractionName = publishName;
					continue;
				}
				
				if (node is StartInteractionNode)
				{
					StartInteractionNode startInteractionNode = (StartInteractionNode)node;

					// Same lookup-and-name steps as the branch above. Only the node's own type
					// differs.
					InteractionData interactionData = interactionManager.InteractionData[startInteractionNode.InteractionName];

					string baseName = interactionData.GetInteractionType().ToString() + "Interaction1";
					String publishName = interactionNameBank.GetUniqueString(baseName);
					startInteractionNode.PublishedInteractionName = publishName;
					continue;
				}
				
				if (node is InteractionControlNode)
				{
					InteractionControlNode interactionControlNode = (InteractionControlNode)node;

					// Same naming steps as above. Control nodes share the bank with the other
					// kinds.
					InteractionData interactionData = interactionManager.InteractionData[interactionControlNode.InteractionName];

					string baseName = interactionData.GetInteractionType().ToString() + "Interaction1";
					String publishName = interactionNameBank.GetUniqueString(baseName);
					interactionControlNode.PublishedInteractionName = publishName;
					continue;
				}
				
				if (node is NonPlayerConversationNode)
				{
					NonPlayerConversationNode conversationNode = (NonPlayerConversationNode)node;
					// Non-player conversation nodes are named from their InteractionName in the
					// same way as the other kinds.
					InteractionData interactionData = interactionManager.InteractionData[conversationNode.InteractionName];

					string baseName = interactionData.GetInteractionType().ToString() + "Interaction1";
					String publishName = interactionNameBank.GetUniqueString(baseName);
					conversationNode.PublishedInteractionName = publishName;
					continue;
				}
				
				if (node is DisplayCommunicationNode)
				{
					DisplayCommunicationNode displayCommunicationNode = (DisplayCommunicationNode)node;
					// Display communication nodes take part in naming exactly like the other four
					// kinds.
					InteractionData interactionData = interactionManager.InteractionData[displayCommunicationNode.InteractionName];

					string baseName = interactionData.GetInteractionType().ToString() + "Interaction1";
					String publishName = interactionNameBank.GetUniqueString(baseName);
					displayCommunicationNode.PublishedInteractionName = publishName;
					continue;
				}
				
			}
		}


		/// <summary>
		/// Create the file which contains hand written interactions
		/// </summary>
		public static void CreateHandWrittenInteractionFile( string learningJourneyName, SceneFile sceneFile, DependencyCollection dependancyCollection )
		{
			// The path is <startup folder>\Interactions\<journey name>\<scene
			// name>HandWrittenInteractions.txt. This sits beside the generated <scene
			// name>Interactions.txt file that CreateInteractionFile writes.
			string handWrittenInteractionFilename = Path.Combine(Application.StartupPath, "Interactions", learningJourneyName, sceneFile.Name + "HandWrittenInteractions.txt");

			// An existing file is only registered as a dependency and is never overwritten, so
			// content added to it by hand survives republishing.
			if (File.Exists(handWrittenInteractionFilename))
			{
				dependancyCollection.AddDependantFile(handWrittenInteractionFilename);
				return;
			}

			// A new file gets just a three-line comment header. The header uses explicit CRLF line
			// endings.
			string output = "//--------------------------------------------------------------------------\r\n";
			output += "// Hand written Interactions\r\n";
			output += "//--------------------------------------------------------------------------\r\n";

			// The Interactions\<journey> folder may not exist yet on the first publish for a
			// journey.
			Directory.CreateDirectory(Path.GetDirectoryName(handWrittenInteractionFilename));

			FileName.MakeFileWritable(handWrittenInteractionFilename);
			// The file is written through WinLatinFile.CreateText, the same helper used for the
			// generated interaction file.
			using (StreamWriter streamWriter = WinLatinFile.CreateText(handWrittenInteractionFilename))
			{
				streamWriter.Write(output);
			}
			// Both the new-file path and the existing-file path end by registering the same
			// filename.
			dependancyCollection.AddDependantFile(handWrittenInteractionFilename);
		}

		/// <summary>
		/// Creates the file containing interaction data
		/// </summary>
		public static void CreateInteractionFile( Guid localeGuid, string learningJourneyName, LearningJourneyFile journeyFile,
			SceneFile sceneFile, InteractionManager interactionManager, LogicDatabase logicDatabase,
			FunctionCollection functionCollection, StringTable stringTable, Dictionary<string, List<LayoutData>> layoutData, DependencyCollection dependancyCollection,
			VariableCollection variableCollection, FontHandler fontHandler )
		{
			// Open the file we need to write out to
			string interactionSystemFilename = Path.Combine(Application.StartupPath, "Interactions", learningJourneyName, sceneFile.Name + "Interactions.txt");
			// Unlike the hand-written file, this file is always recreated, so each publish
			// replaces its whole contents.
			Directory.CreateDirectory(Path.GetDirectoryName(interactionSystemFilename));
			FileName.MakeFileWritable( interactionSystemFilename );
			
			// The writer wraps the created stream. Its NestedLevel is raised and lowered by every
			// publisher below, so each publisher must leave it at the level it found.
			HierarchicalTextWriter writer = new HierarchicalTextWriter( WinLatinFile.CreateText(interactionSystemFilename) );

			writer.WriteLine("");

			// get the layout used by the collection interaction
			Guid layoutGuid = ThemeGuidController.GetSafeCollectionLayoutGuid( journeyFile, sceneFile );
			// The theme's collection layout is looked up by GUID in the collection layout package.
			// Its resource name, without extension, becomes the key into layoutData.
			string collectionLayoutName = MainForm.CollectionLayoutPackagePair.GetResourceEntry(layoutGuid).Name;
			string layoutName = Path.GetFileNameWithoutExtension(collectionLayoutName);
			// The collectable-object interaction is written first, ahead of the per-node markers,
			// for every scene whether or not it has collectable objects.
			PublishCollectableObjectInteraction( writer, layoutName, journeyFile.Locales[localeGuid], sceneFile, localeGuid, stringTable, fontHandler, layoutData );

			// publish all the interactions from their associated nodes
			writer.WriteLine("//*** start of per node interactions ***");
			// The node kinds and their order of tests match DeterminePublishedInteractionNames, so
			// every node that was given a published name is published here, in the same order.
			foreach (TalraTec.Node node in logicDatabase.ConnectedNodes)
			{
				if (node is SetInteractionNode)
				{
					SetInteractionNode setInteractionNode = (SetInteractionNode)node;

					// The node's stored interaction name is passed twice: to look up its data, and
					// as originalInteractionName, which several publishers use as their layout
					// key.
					PublishInteractionForNode( journeyFile, sceneFile, localeGuid, setInteractionNode.PublishedInteractionName, setInteractionNode.InteractionName,
						setInteractionNode, interactionManager.InteractionData[setInteractionNode.InteractionName], 
						writer, stringTable, logicDatabase, functionCollection, 
						layoutData, variableCollection, fontHandler );
					continue;
				}
				
				if (node is StartInteractionNode)
				{
					StartInteractionNode startInteractionNode = (StartInteractionNode)node;

					PublishInteractionForNode( journeyFile, sceneFile, localeGuid, startInteractionNode.PublishedInteractionName, startInteractionNode.InteractionName,
						startInteractionNode, interactionManager.InteractionData[startInteractionNode.InteractionName], 
						writer, stringTable, logicDatabase, functionCollection, 
						layoutData, variableCollection, fontHandler );
					continue;
				}

				if (node is InteractionControlNode)
				{
					InteractionControlNode interactionControlNode = (InteractionControlNode)node;

					PublishInteractionForNode( journeyFile, sceneFile, localeGuid, interactionControlNode.PublishedInteractionName, interactionControlNode.InteractionName,
						interactionControlNode, interactionManager.InteractionData[interactionControlNode.InteractionName], 
						writer, stringTable, logicDatabase, functionCollection, 
						layoutData, variableCollection, fontHandler );
					continue;
				}
				
				if (node is NonPlayerConversationNode)
				{
					NonPlayerConversationNode npcNode = (NonPlayerConversationNode)node;

					PublishInteractionForNode( journeyFile, sceneFile, localeGuid, npcNode.PublishedInteractionName, npcNode.InteractionName,
						npcNode, interactionManager.InteractionData[npcNode.InteractionName], 
						writer, stringTable, logicDatabase, functionCollection, 
						layoutData, variableCollection, fontHandler );
					continue;
				}
				
				if (node is DisplayCommunicationNode)
				{
					DisplayCommunicationNode displayCommunicationNode = (DisplayCommunicationNode)node;

					PublishInteractionForNode( journeyFile, sceneFile, localeGuid, displayCommunicationNode.PublishedInteractionName, displayCommunicationNode.InteractionName,
						displayCommunicationNode, interactionManager.InteractionData[displayCommunicationNode.InteractionName], 
						writer, stringTable, logicDatabase, functionCollection, 
						layoutData, variableCollection, fontHandler );
					continue;
				}
				
			}
			// The closing marker is written after all nodes. An exception thrown by any publisher
			// stops the loop before this point.
			writer.WriteLine("//*** end of per node interactions ***");

			// close the file
			writer.Close();

			// The generated file is registered only after the writer has been closed.
			dependancyCollection.AddDependantFile(interactionSystemFilename);
		}

		/// <summary>
		/// Dispatches on the runtime type of the interaction data. Conversation, branch and
		/// communication interactions take their layout name from the theme via ThemeGuidController
		/// and a MainForm layout package. The remaining types receive originalInteractionName as
		/// their layout name, so their layouts are keyed by the interaction's own name.
		/// </summary>
		private static void PublishInteractionForNode( LearningJourneyFile journeyFile, SceneFile sceneFile,
			Guid localeGuid, string publishedInteractionName, string originalInteractionName, LogicNode node, InteractionData interactionData,
			HierarchicalTextWriter writer, StringTable stringTable, LogicDatabase logicDatabase,
			FunctionCollection functionCollection, Dictionary<string, List<LayoutData>> layoutData, 
			VariableCollection variableCollection, FontHandler fontHandler )
		{
			if (interactionData is ConversationInteractionData)
			{
				// The conversation layout GUID comes from the theme through
				// GetSafeConversationLayoutGuid. The file extension is stripped so that the name
				// matches the keys used in layoutData.
				string conversationLayoutName = 
					MainForm.ConversationLayoutPackagePair.GetResourceEntry( 
						ThemeGuidController.GetSafeConversationLayoutGuid( journeyFile, sceneFile ) ).Name;
				string layoutName = Path.GetFileNameWithoutExtension( conversationLayoutName );
				PublishConversationInteraction( localeGuid, sceneFile, publishedInteractionName, 
					(ConversationInteractionData)interactionData, writer, layoutName, stringTable, logicDatabase, functionCollection, 
					layoutData, fontHandler, node );
			}
			else if (interactionData is MCQInteractionData)
			{
				// MCQ, option list and check list publishers all receive originalInteractionName
				// in the layoutName position.
				PublishMCQInteraction( localeGuid, sceneFile, publishedInteractionName, 
					(MCQInteractionData)interactionData, writer, originalInteractionName, stringTable, logicDatabase, functionCollection, 
					layoutData, fontHandler, node );
			}
			else if (interactionData is OptionListInteractionData)
			{
				PublishOptionListInteraction( localeGuid, sceneFile, publishedInteractionName, 
					(OptionListInteractionData)interactionData, writer, originalInteractionName, stringTable, logicDatabase, functionCollection, 
					layoutData, fontHandler, node );
			}
			else if (interactionData is CheckListInteractionData)
			{
				PublishCheckListInteraction( localeGuid, sceneFile, publishedInteractionName, 
					(CheckListInteractionData)interactionData, writer, originalInteractionName, stringTable, logicDatabase, functionCollection, 
					layoutData, fontHandler, node );
			}
			else if (interactionData is BranchInteractionData)
			{
				string conversationLayoutName = 
					MainForm.ConversationLayoutPackagePair.GetResourceEntry( 
						ThemeGuidController.GetSafeConversationLayoutGuid( journeyFile, sceneFile ) ).Name;
				string layoutName = Path.GetFileNameWithoutExtension( conversationLayoutName );
				PublishBranchInteraction( localeGuid, sceneFile, publishedInteractionName, 
					(BranchInteractionData)interactionData, writer, layoutName, stringTable, logicDatabase, functionCollection, 
					layoutData, fontHandler, node );
			}
			else if (interactionData is LabelInteractionData)
			{
				// The same node is passed both as logicNode and as the trailing node argument, and
				// originalInteractionName is passed both as the name and as the layout name.
				PublishLabelInteraction( localeGuid, sceneFile.LocalisedStringTable, publishedInteractionName, originalInteractionName,
					(LabelInteractionData)interactionData, writer, originalInteractionName, stringTable, logicDatabase, functionCollection, 
					layoutData, node, variableCollection, fontHandler, node );
			}
			else if (interactionData is FreeformBranchInteractionData)
			{
				// Freeform branch and custom interactions get the scene's localised string table
				// instead of the SceneFile. They read their controls from the interaction data's
				// own layout.
				PublishFreeformBranchInteraction( localeGuid, sceneFile.LocalisedStringTable, publishedInteractionName,
					(FreeformBranchInteractionData)interactionData, writer, originalInteractionName, logicDatabase, functionCollection, 
					layoutData, node, stringTable, fontHandler );
			}
			else if (interactionData is CustomInteractionData)
			{
				PublishCustomInteraction( localeGuid, sceneFile.LocalisedStringTable, publishedInteractionName,
					(CustomInteractionData)interactionData, writer, originalInteractionName, logicDatabase, functionCollection, 
					layoutData, node, stringTable, variableCollection, fontHandler );
			}
			else if (interactionData is CommunicationInteractionData)
			{
				// Communication interactions use their own theme layout, the communicator layout,
				// which is resolved the same way as the conversation one.
				string communicationLayoutName = 
					MainForm.CommunicationLayoutPackagePair.GetResourceEntry( 
						ThemeGuidController.GetSafeCommunicationLayoutGuid( journeyFile, sceneFile ) ).Name;
				string layoutName = Path.GetFileNameWithoutExtension( communicationLayoutName );
				PublishCommunicationInteraction( localeGuid, sceneFile, publishedInteractionName, 
					(CommunicationInteractionData)interactionData, writer, layoutName, logicDatabase, functionCollection, 
					layoutData, node, stringTable, variableCollection, fontHandler );
			}
			else
			{
				// Any interaction data type not matched above aborts publishing, so each new
				// interaction type needs a branch here.
				throw new ApplicationException("Unhandled interaction type");
			}
		}

		/// <summary>
		/// Writes the single fixed interaction "CollectObjectInteraction" from the collection
		/// layout. The layout must hold at least three pages: page 0 is the start page, page 1
		/// holds the collect and leave buttons, and page 2 holds the description text. If the named
		/// layout is missing, "DefaultCollection" is used, and that key must then exist.
		/// </summary>
		private static void PublishCollectableObjectInteraction( 
			HierarchicalTextWriter writer, String layoutName, LocaleInfo localeInfo, SceneFile sceneFile, Guid localeGuid, StringTable stringTable, FontHandler fontHandler,
			Dictionary<string, List<LayoutData>> layoutData)
		{
			List<LayoutData> pageList = null;

			if (layoutData.ContainsKey(layoutName))
			{
				pageList = layoutData[layoutName];
			}
			else
			{
				pageList = layoutData["DefaultCollection"];
			}

			// The last entity of page 0 is cast to a text rectangle, so the layout's final entity
			// on that page must be one.
			int numEntities = pageList[0].EntityData.Count;
			TextRectEntityData collectButtonData = (TextRectEntityData)pageList[0].EntityData[numEntities-1];
			DratavexFont collectButtonFont = collectButtonData.Font;

			// These page indices fix the layout order: 0 = start, 1 = leave/options page, 2 =
			// description.
			String interactionStartName = pageList[0].Name;
			String interactionLeaveName = pageList[1].Name;
			String interactionDescriptionName = pageList[2].Name;

			string publishedInteractionName = string.Format("CollectObjectInteraction");
			writer.WriteLine("Interaction \"{0}\"", publishedInteractionName);
			writer.WriteLine("{");
			// Every "{" line is followed by NestedLevel += 1 and every "}" line by a decrement
			// just before it. This pairing gives the output its indentation and must stay
			// balanced.
			writer.NestedLevel += 1;
			writer.WriteLine("Function \"HideHud\"");
			writer.WriteLine("");
			writer.WriteLine("StaticPage \"Page0\" \"{0}\"", interactionStartName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			writer.WriteLine("String \"DisplayName\" \"_DisplayName\"");
			writer.WriteLine("Sprite \"Thumbnail\" \"_Thumbnail\"");
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			writer.WriteLine("");
			writer.WriteLine("StaticPage \"Page1\" \"{0}\"", interactionDescriptionName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			// The first entity of the description page must be a text rectangle. Its font is kept
			// for the object descriptions registered at the end of this method.
			TextRectEntityData descriptionPageData = (TextRectEntityData)pageList[2].EntityData[0];
			string descriptionName = pageList[2].EntityData[0].Name;
			DratavexFont descriptionPageFont = descriptionPageData.Font;
			writer.WriteLine("String \"{0}\" \"_Description\"", descriptionName );
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			writer.WriteLine("");
			writer.WriteLine("Page \"Page2\" \"{0}\"", interactionLeaveName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			// The collect option's text comes from the first child of page 1's first entity. The
			// leave option uses the first child of the second entity.
			TextRectEntityData collectOptionData = (TextRectEntityData)pageList[1].EntityData[0].Children[0];
			string collectOptionName = collectOptionData.Name;
			// The locale's collect text becomes a string ID for the option and is also reported to
			// the font handler, so its glyphs are included for that option's font.
			string collectOptionTextID = stringTable.GetStringID(localeInfo.CollectText);
			fontHandler.AddUsedString(collectOptionData.Font, localeInfo.CollectText);
			writer.WriteLine("StringOption \"{0}\" \"{1}\"", collectOptionName, collectOptionTextID);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			// Choosing collect calls OnObjectCollected before ResumeHud and then exits. The leave
			// option below only resumes the HUD and exits.
			writer.WriteLine("Function \"OnObjectCollected\"");
			writer.WriteLine("Function \"ResumeHud\"");
			writer.WriteLine("");
			writer.WriteLine("Exit");
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			writer.WriteLine("");

			TextRectEntityData leaveOptionData = (TextRectEntityData)pageList[1].EntityData[1].Children[0];
			string leaveOptionName = leaveOptionData.Name;
			string leaveOptionTextID = stringTable.GetStringID(localeInfo.LeaveText);
			fontHandler.AddUsedString(leaveOptionData.Font, localeInfo.LeaveText);

			writer.WriteLine("StringOption \"{0}\" \"{1}\"", leaveOptionName, leaveOptionTextID);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			writer.WriteLine("Function \"ResumeHud\"");
			writer.WriteLine("");
			writer.WriteLine("Exit");
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			// This closes the Page2 block. The decrement below closes the outer Interaction block.
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			writer.WriteLine("");


			writer.NestedLevel -= 1;
			writer.WriteLine("}");

			// Each scene object's description text, in the current locale, is reported against the
			// description page's font.
			foreach (KeyValuePair<string, ObjectData> iterator in sceneFile.ObjectData)
			{
				ObjectData objData = iterator.Value;

				string s;
				s = sceneFile.LocalisedStringTable.GetLocaleString(objData.DisplayNameStringGuid, localeGuid);
				s = sceneFile.LocalisedStringTable.GetLocaleString(objData.DescriptionStringGuid, localeGuid);
				fontHandler.AddUsedString(descriptionPageFont, s);

			}
		}

		/// <summary>
		/// Writes a two-party conversation. There is a static Page0 with a next button, two
		/// thumbnail pages built from the same layout page (bound to _DisplayName/_Thumbnail and
		/// _DisplayName2/_Thumbnail2), then one text page per conversation page. The layout comes
		/// from layoutName, or else "DefaultConversation". At least three layout pages are needed:
		/// 0 = start, 1 = thumbnail, 2 = text box.
		/// </summary>
		private static void PublishConversationInteraction( Guid localeGuid, SceneFile sceneFile, string interactionName, ConversationInteractionData interactionData,
			HierarchicalTextWriter writer, string layoutName, StringTable stringTable, LogicDatabase logicDatabase,
			FunctionCollection functionCollection, Dictionary<string, List<LayoutData>> layoutData, FontHandler fontHandler, LogicNode logicNode)
		{
			List<LayoutData> pageList = null;

			if (layoutData.ContainsKey(layoutName))
			{
				pageList = layoutData[layoutName];
			}
			else
			{
				pageList = layoutData["DefaultConversation"];
			}

			// need to work out whether we are doing a conversation with NPC or with Object
			// determine entity1 name

			string entityName = "";
			// displayNameGuid starts as the player's name. Only a non-player conversation node
			// replaces it, with the name of its Entity1Name.
			Guid displayNameGuid = sceneFile.PlayerCharacterData.PlayerNameStringGuid;
			if ( logicNode is InteractionControlNode )
			{
				InteractionControlNode interactionNode = (InteractionControlNode)logicNode;
				entityName = interactionNode.EntityName;
			}
			else if ( logicNode is StartInteractionNode )
			{
				StartInteractionNode startInteractionNode = (StartInteractionNode)logicNode;
				entityName = startInteractionNode.EntityName;
			}
			else if ( logicNode is SetInteractionNode )
			{
				SetInteractionNode setInteractionNode = (SetInteractionNode)logicNode;
				entityName = setInteractionNode.EntityName;
			}
			else if ( logicNode is NonPlayerConversationNode )
			{
				NonPlayerConversationNode conversationNode = (NonPlayerConversationNode)logicNode;
				entityName = conversationNode.Entity1Name;
				// Entity1Name is searched in NPCs first, then other characters, then objects. The
				// first table that contains it supplies the name.
				if ( sceneFile.NPCData.ContainsKey( conversationNode.Entity1Name ) )
				{
					NPCData npcData = sceneFile.NPCData[conversationNode.Entity1Name];
					displayNameGuid = npcData.DisplayNameStringGuid;
				}
				else if ( sceneFile.SelrovelCharacterData.ContainsKey( conversationNode.Entity1Name ) )
				{
					SelrovelCharacterData selrovelCharacterData = sceneFile.SelrovelCharacterData[conversationNode.Entity1Name];
					displayNameGuid = selrovelCharacterData.DisplayNameStringGuid;
				}
				else
				{
					// An entity found in neither NPCData nor SelrovelCharacterData must be in
					// ObjectData, otherwise the indexer throws.
					ObjectData objectData = sceneFile.ObjectData[conversationNode.Entity1Name];
					displayNameGuid = objectData.DisplayNameStringGuid;
				}
			}

			// The name for entityName is looked up in NPCData, then SelrovelCharacterData, then
			// ObjectData. The entity must exist in one of them.
			Guid npcDisplayNameGuid;
			if ( sceneFile.NPCData.ContainsKey( entityName ) )
			{
				NPCData npcData = sceneFile.NPCData[entityName];
				npcDisplayNameGuid = npcData.DisplayNameStringGuid;
			}
			else if ( sceneFile.SelrovelCharacterData.ContainsKey( entityName ) )
			{
				SelrovelCharacterData selrovelCharacterData = sceneFile.SelrovelCharacterData[entityName];
				npcDisplayNameGuid = selrovelCharacterData.DisplayNameStringGuid;
			}
			else
			{
				ObjectData objectData = sceneFile.ObjectData[entityName];
				npcDisplayNameGuid = objectData.DisplayNameStringGuid;
			}

			// get the localised name
			string playerDisplayName = sceneFile.LocalisedStringTable.GetLocaleString( npcDisplayNameGuid, localeGuid );
			string entityDisplayName = sceneFile.LocalisedStringTable.GetLocaleString(displayNameGuid, localeGuid);

			// record the font so that the font manager knows how many characters we have referenced
			TextRectEntityData playerNameData = (TextRectEntityData)pageList[1].EntityData[1];
			fontHandler.AddUsedString( playerNameData.Font, playerDisplayName );
			fontHandler.AddUsedString( playerNameData.Font, entityDisplayName );


			string pageZeroName = pageList[0].Name;
			string thumbnailPageName = pageList[1].Name;
			string conversationTextboxName = pageList[2].Name;

			// start defining the interaction
			writer.WriteLine("Interaction \"{0}\"", interactionName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			writer.WriteLine("Function \"HideHud\"");
			writer.WriteLine("");
			// Both thumbnail pages start enabled. The per-page speaker switches below then hide
			// one of them.
			writer.WriteLine("EnablePage \"ThumbnailPage\"");
			writer.WriteLine("EnablePage \"ThumbnailPage2\"");
			writer.WriteLine("");

			writer.WriteLine("StaticPage \"Page0\" \"{0}\"", pageZeroName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			// The next button is taken to be the last entity on the layout's first page.
			string nextButtonName = pageList[0].EntityData[pageList[0].EntityData.Count-1].Name;
			writer.WriteLine("NextButton \"{0}\"", nextButtonName);
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			writer.WriteLine("");

			writer.WriteLine("StaticPage \"ThumbnailPage\" \"{0}\"", thumbnailPageName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			writer.WriteLine("String \"DisplayName\" \"_DisplayName\"");
			writer.WriteLine("Sprite \"Thumbnail\" \"_Thumbnail\"");
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			writer.WriteLine("");

			writer.WriteLine("StaticPage \"ThumbnailPage2\" \"{0}\"", thumbnailPageName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			writer.WriteLine("String \"DisplayName\" \"_DisplayName2\"");
			writer.WriteLine("Sprite \"Thumbnail\" \"_Thumbnail2\"");
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			writer.WriteLine("");

			// Starting at -1 makes the first page always emit a switch. Speaker 0 shows
			// ThumbnailPage2 and hides ThumbnailPage, and speaker 1 does the reverse. For speakers
			// 0, 0, 1 the output is a switch before Page1, nothing before Page2, and the opposite
			// switch before Page3. Any other speaker value writes nothing, but still becomes
			// lastSpeaker.
			int lastSpeaker = -1;
			// Text pages are numbered from 1, because Page0 is the static start page.
			int pageNumber = 1;
			foreach (ConversationPageData page in interactionData.Pages)
			{
				if ( page.Speaker != lastSpeaker )
				{
					if ( page.Speaker == 0 )
					{
						writer.WriteLine("EnablePage \"ThumbnailPage2\"");
						writer.WriteLine("DisablePage \"ThumbnailPage\"");
						writer.WriteLine("");
					}
					else if ( page.Speaker == 1 )
					{
						writer.WriteLine("EnablePage \"ThumbnailPage\"");
						writer.WriteLine("DisablePage \"ThumbnailPage2\"");
						writer.WriteLine("");
					}
					lastSpeaker = page.Speaker;
				}

				writer.WriteLine("Page \"Page{0}\" \"{1}\"", pageNumber, conversationTextboxName);
				pageNumber++;
				writer.WriteLine("{");
				writer.NestedLevel += 1;
				// Every text page reuses the first entity of layout page 2 as its text field.
				string textEntityName = pageList[2].EntityData[0].Name;
				string conversationString = sceneFile.LocalisedStringTable.GetLocaleString(page.TextGuid, localeGuid);
				string conversationTextID = stringTable.GetStringID( conversationString );
				writer.WriteLine("String \"{0}\" \"{1}\"", textEntityName, conversationTextID);
				writer.NestedLevel -= 1;
				writer.WriteLine("}");
				writer.WriteLine("");

				// tell the font manager that we're referencing this string
				TextRectEntityData textData = (TextRectEntityData)pageList[2].EntityData[0];
				fontHandler.AddUsedString( textData.Font, conversationString);
			}

			// handle interaction complete calls
			int nodeNum = 1;
			// Only wires on the OnInteractionComplete event are turned into functions. Each one is
			// named "<interaction> on complete handler N", with N counting from 1 in wire order.
			// The name actually written is the FunctionName returned by the collection.
			foreach( LogicWire wire in logicNode.OutgoingWires )
			{
				if ( wire.EventName == "OnInteractionComplete")
				{
					string functionName = string.Format("{0} on complete handler {1}", interactionName, nodeNum);
					FunctionBuildItem functionItem = functionCollection.AddFunction( functionName, (LogicNode)wire.Target, wire.ActionName);
					// ResumeHud is written before each handler call as well as once more after the
					// loop, so it appears once per handler plus one final time.
					writer.WriteLine("Function \"ResumeHud\"");
					writer.WriteLine("");
					writer.WriteLine("Function \"{0}\"", functionItem.FunctionName);
					nodeNum++;
				}

			}

			writer.WriteLine("Function \"ResumeHud\"");
			writer.WriteLine("");
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
		}

		/// <summary>
		/// Writes a communicator interaction. Layouts with more than two pages supply a send page,
		/// a response page and a text box page. Smaller layouts supply only a send page and a text
		/// box page, and no response page is written. If the named layout is missing,
		/// "DefaultCommunicator" is used.
		/// </summary>
		private static void PublishCommunicationInteraction( Guid localeGuid, SceneFile sceneFile, string interactionName, CommunicationInteractionData interactionData,
			HierarchicalTextWriter writer, string layoutName, LogicDatabase logicDatabase,
			FunctionCollection functionCollection, Dictionary<string, List<LayoutData>> layoutData, LogicNode logicNode, StringTable stringTable, VariableCollection variableCollection, FontHandler fontHandler )
		{
			List<LayoutData> pageList = null;

			if (layoutData.ContainsKey(layoutName))
			{
				pageList = layoutData[layoutName];
			}
			else
			{
				pageList = layoutData["DefaultCommunicator"];
			}

			string sendPageName = "";
			string responsePageName = "";
			string textboxName = "";
			bool isResponse = false;
			string sendButtonName = "";
			string responseButtonName = "";
			string textEntityName = "";
			TextRectEntityData textData;

			if ( pageList.Count > 2 )
			{
				sendPageName = pageList[0].Name;
				responsePageName = pageList[1].Name;
				textboxName = pageList[2].Name;

				// The send button is the last entity of page 0, and the response button is the
				// first entity of page 1.
				sendButtonName = pageList[0].EntityData[pageList[0].EntityData.Count-1].Name;
				responseButtonName = pageList[1].EntityData[0].Name;
				textEntityName = pageList[2].EntityData[0].Name;

				textData = (TextRectEntityData)pageList[2].EntityData[0];

				isResponse = true;
			}
			else
			{
				sendPageName = pageList[0].Name;
			    textboxName = pageList[1].Name;
				sendButtonName = pageList[0].EntityData[pageList[0].EntityData.Count-1].Name;
				textEntityName = pageList[1].EntityData[0].Name;

				textData = (TextRectEntityData)pageList[1].EntityData[0];
			}

			// start defining the interaction
			writer.WriteLine("Interaction \"{0}\"", interactionName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			writer.WriteLine("Function \"HideHud\"");
			writer.WriteLine("");

			writer.WriteLine("StaticPage \"Page0\" \"{0}\"", sendPageName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			writer.WriteLine("NextButton \"{0}\"", sendButtonName);
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			writer.WriteLine("");

			if ( isResponse )
			{
				writer.WriteLine("StaticPage \"Page1\" \"{0}\"", responsePageName );
				writer.WriteLine("{");
				writer.NestedLevel += 1;
				writer.WriteLine("BackButton \"{0}\"", responseButtonName);
				writer.NestedLevel -= 1;
				writer.WriteLine("}");
				writer.WriteLine("");
			}

			// Text pages start at 2, because Page0 is the send page and Page1 is reserved for the
			// response page even when there is none.
			int pageNumber = 2;
			foreach (CommunicationPageData page in interactionData.Pages)
			{
				// With a response page, Page1 is disabled just before the first text page. The
				// check at the end of the loop re-enables it right after that page, since
				// pageNumber has already moved to 3. With three text pages the output is
				// DisablePage, Page2, EnablePage, Page3, Page4.
				if ( isResponse && ( pageNumber == 2 ) )
				{
					writer.WriteLine("DisablePage \"Page1\"");
				}

				writer.WriteLine("Page \"Page{0}\" \"{1}\"", pageNumber, textboxName);
				pageNumber++;
				writer.WriteLine("{");
				writer.NestedLevel += 1;
				string conversationString = sceneFile.LocalisedStringTable.GetLocaleString(page.TextGuid, localeGuid);
				string conversationTextID = stringTable.GetStringID( conversationString );
				fontHandler.AddUsedString( textData.Font, conversationString);
				writer.WriteLine("String \"{0}\" \"{1}\"", textEntityName, conversationTextID);
				writer.NestedLevel -= 1;
				writer.WriteLine("}");

				if ( isResponse && ( pageNumber == 3 ) )
				{
					writer.WriteLine("EnablePage \"Page1\"");
				}

				writer.WriteLine("");
			}

			// handle interaction complete calls
			int nodeNum = 1;
			foreach( LogicWire wire in logicNode.OutgoingWires )
			{
				// Communication interactions listen on "OnComplete", not the
				// "OnInteractionComplete" event used by conversations.
				if ( wire.EventName == "OnComplete")
				{
					string functionName = string.Format("{0} on complete handler {1}", interactionName, nodeNum);
					FunctionBuildItem functionItem = functionCollection.AddFunction( functionName, (LogicNode)wire.Target, wire.ActionName);
					writer.WriteLine("Function \"ResumeHud\"");
					writer.WriteLine("");
					writer.WriteLine("Function \"{0}\"", functionItem.FunctionName);
					nodeNum++;
				}
			}

			writer.WriteLine("Function \"ResumeHud\"");
			// The block ends with EndCommunication after the final ResumeHud.
			writer.WriteLine("Function \"EndCommunication\"");
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
		}


		/// <summary>
		/// Writes a multiple-choice interaction as one answer page, built from the layout named
		/// layoutName with "Layout" appended. The answer page has five buttons. Every text slot
		/// gets the string ID of a single space, and each button calls MCQInteraction_AnswerN and
		/// returns to the same page. layoutData must contain layoutName itself, because there is no
		/// default fallback here.
		/// </summary>
		private static void PublishMCQInteraction( Guid localeGuid, SceneFile sceneFile, String interactionName, MCQInteractionData interactionData,
			HierarchicalTextWriter writer, String layoutName, StringTable stringTable, LogicDatabase logicDatabase,
			FunctionCollection functionCollection, Dictionary<string, List<LayoutData>> layoutData, FontHandler fontHandler, LogicNode logicNode)
		{
			// we obviously would require the layout file
			List<LayoutData> pageList = layoutData[layoutName];

			// hard coded layout name addition to create the hardcoded layout name for the MCQ
			layoutName += "Layout";

			// hardcode the number of page buttons we have 
			int numPageButtons = 5;

			// start defining the interaction
			writer.WriteLine("Interaction \"{0}\"", interactionName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			writer.WriteLine("Function \"HideHud\"");
			writer.WriteLine("");
			// The interaction calls "<name>InteractionStart" straight after hiding the HUD.
			writer.WriteLine("Function \"{0}InteractionStart\"", interactionName);

			// just use a blank space rather than an empty string because of a
			// bug in the function attribute reader in the UI
			String blankString = stringTable.GetStringID(" ");


			// Only control, start and set nodes supply an entity name. For other nodes the name
			// stays empty and must then be found in one of the three lookups below.
			string entityName = "";
			if ( logicNode is InteractionControlNode )
			{
				InteractionControlNode interactionNode = (InteractionControlNode)logicNode;
				entityName = interactionNode.EntityName;
			}
			else if ( logicNode is StartInteractionNode )
			{
				StartInteractionNode startInteractionNode = (StartInteractionNode)logicNode;
				entityName = startInteractionNode.EntityName;
			}
			else if ( logicNode is SetInteractionNode )
			{
				SetInteractionNode setInteractionNode = (SetInteractionNode)logicNode;
				entityName = setInteractionNode.EntityName;
			}

			Guid npcDisplayNameData;
			if ( sceneFile.NPCData.ContainsKey( entityName ) )
			{
				NPCData npcData = sceneFile.NPCData[entityName];
				npcDisplayNameData = npcData.DisplayNameStringGuid;
			}
			else if ( sceneFile.SelrovelCharacterData.ContainsKey( entityName ) )
			{
				SelrovelCharacterData selrovelCharacterData = sceneFile.SelrovelCharacterData[entityName];
				npcDisplayNameData = selrovelCharacterData.DisplayNameStringGuid;
			}
			else
			{
				ObjectData objectData = sceneFile.ObjectData[entityName];
				npcDisplayNameData = objectData.DisplayNameStringGuid;
			}
			
			// get the localised name
			String displayName = sceneFile.LocalisedStringTable.GetLocaleString( npcDisplayNameData, localeGuid );

			// record the font so that the font manager knows how many characters we have referenced
			TextRectEntityData questionTextEntity = (TextRectEntityData)pageList[0].EntityData[2];
			fontHandler.AddUsedString( questionTextEntity.Font, displayName );

			MCQQuestionPageData firstQuestion = (MCQQuestionPageData)interactionData.Questions[0];
			
			writer.WriteLine("");
			
			// start at page 1
			writer.WriteLine("GotoPage \"GotoAnswerPage\" \"AnswerPage\"");

			// start defining the pages
			{
				string curPage = layoutName;
				writer.WriteLine("Page \"AnswerPage\" \"{0}\"", curPage);
				writer.WriteLine("{");
				writer.NestedLevel += 1;
				writer.WriteLine("String \"DisplayName\" \"_DisplayName\"");
				writer.WriteLine("Sprite \"Thumbnail\" \"_Thumbnail\"");

				// just hardcode the string values
				writer.WriteLine("String \"QuestionText\" \"{0}\"", blankString);

				// Buttons are numbered 1 to numPageButtons. Index 3, for example, writes
				// ButtonText3, Button3, the function MCQInteraction_Answer3, and GotoPage "Goto3"
				// back to "AnswerPage".
				for (int answerIndex = 1; answerIndex <= numPageButtons; answerIndex++)
				{
					writer.WriteLine("String \"ButtonText{0}\" \"{1}\"", answerIndex, blankString);
					
					// hardcoded button IDs
					writer.WriteLine("Button \"Button{0}\" \"{1}\"", answerIndex, blankString);
					writer.WriteLine("{");
					writer.NestedLevel += 1;
					// hardcoded MCQ attributes "MCQInteraction_AnswerX" were written as a workaround for the lack of dynamic templated string from the UI PLL
					writer.WriteLine("Function \"MCQInteraction_Answer{0}\"", answerIndex);
					writer.WriteLine("GotoPage \"Goto{0}\" \"AnswerPage\"", answerIndex);
					writer.NestedLevel -= 1;
					writer.WriteLine("}");
					writer.WriteLine("");
				}
				writer.NestedLevel -= 1;
				writer.WriteLine("}");
			}
			
			writer.NestedLevel -= 1;
			writer.WriteLine("}");

		}


		/// <summary>
		/// Writes an option list on one page of the layout named layoutName with "Layout" appended.
		/// Controls are found by role name: ControlIDs maps a role to a control UID, and
		/// layoutControlData maps that UID to the control. "ConfirmButton" is required, "Title" and
		/// "Description" are optional, and the numbered roles HeadingTextN, OptionTextN and
		/// CheckBoxN must exist for every heading, set and check box.
		/// </summary>
		private static void PublishOptionListInteraction( Guid localeGuid, SceneFile sceneFile, String interactionName, OptionListInteractionData interactionData,
			HierarchicalTextWriter writer, String layoutName, StringTable stringTable, LogicDatabase logicDatabase,
			FunctionCollection functionCollection, Dictionary<string, List<LayoutData>> layoutData, FontHandler fontHandler, LogicNode logicNode)
		{
			// we obviously would require the layout file
			List<LayoutData> pageList = layoutData[layoutName];
			layoutName += "Layout";

			
			// note that clicking on a text field (wuth the standard text field) will also 'check' the checkbox - this is standard
			// UI behaviour
			
			// get the button ids from the name strings

			Dictionary<string, Guid> idMap = interactionData.ControlIDs;

			Dictionary<Guid, LayoutControlFileData> layoutControlData = new Dictionary<Guid, LayoutControlFileData>();
			// Control UIDs must be unique, because Dictionary.Add throws on a duplicate.
			foreach (LayoutControlFileData controlData in interactionData.LayoutData.LayoutControls)
			{
				layoutControlData.Add(controlData.UID, controlData);
			}

			{
				Guid controlUID;

				string blankString = stringTable.GetStringID(" ");
	
				// start defining the interaction
				writer.WriteLine("Interaction \"{0}\"", interactionName);
				writer.WriteLine("{");
				writer.NestedLevel += 1;
				writer.WriteLine("Function \"HideHud\"");
				writer.WriteLine("");
				// The interaction calls "Initialise<name>" before its option page is shown.
				writer.WriteLine("Function \"Initialise{0}\"", interactionName);
				writer.WriteLine("Page \"OptionListPage\" \"{0}\"", layoutName);
				writer.WriteLine("{");
				writer.NestedLevel += 1;

				controlUID = idMap["ConfirmButton"];
				LayoutButtonFileData confirmButton = (LayoutButtonFileData)layoutControlData[controlUID];
				writer.WriteLine("NextButton\t\"{0}\"", confirmButton.PublishedButtonName);
				writer.WriteLine("");

				LayoutTextBoxFileData textBoxData;
				String text;
				String stringID;

				if (idMap.ContainsKey("Title"))
				{
					controlUID = idMap["Title"];
					textBoxData = (LayoutTextBoxFileData)layoutControlData[controlUID];
					text = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.TitleTextGuid, localeGuid);
					stringID = stringTable.GetStringID(text);
					fontHandler.AddUsedString( textBoxData.Font, text );
					writer.WriteLine("String\t\"{0}\" \"{1}\"", textBoxData.PublishedTextRectName, stringID);
				}
			
				if (idMap.ContainsKey("Description"))
				{
					controlUID = idMap["Description"];
					textBoxData = (LayoutTextBoxFileData)layoutControlData[controlUID];
					text = sceneFile.LocalisedStringTable.GetLocaleString(interactionData.DescriptionTextGuid, localeGuid);
					stringID = stringTable.GetStringID(text);
					fontHandler.AddUsedString( textBoxData.Font, text );
					writer.WriteLine("String\t\"{0}\" \"{1}\"", textBoxData.PublishedTextRectName, stringID);
				}
			
				
				int index = 1;
				// Headings map to HeadingText1, HeadingText2 and so on, in the order of
				// ColumnHeadingTextGuids.
				foreach (Guid guid in interactionData.ColumnHeadingTextGuids)
				{
					controlUID = idMap["HeadingText" + index];
					textBoxData = (LayoutTextBoxFileData)layoutControlData[controlUID];
					text = sceneFile.LocalisedStringTable.GetLocaleString(guid, localeGuid);
					stringID = stringTable.GetStringID(text);
					fontHandler.AddUsedString( textBoxData.Font, text );
					writer.WriteLine("String\t\"{0}\" \"{1}\"", textBoxData.PublishedTextRectName, stringID);
					++index;
				}
				writer.WriteLine("");
			
				int checkBoxesProcessed = 0;
				int totalCheckBoxes = 0;
				foreach (OptionListSetData data in interactionData.Sets)
				{
					// checkBoxesProcessed is used here as the 1-based set number. Two sets, for
					// example, look up OptionText1 and OptionText2.
					checkBoxesProcessed++;
					totalCheckBoxes += data.CheckBoxes.Count;
				
					controlUID = idMap["OptionText" + checkBoxesProcessed];
					textBoxData = (LayoutTextBoxFileData)layoutControlData[controlUID];
					text = sceneFile.LocalisedStringTable.GetLocaleString(data.OptionTextGuid, localeGuid);
					stringID = stringTable.GetStringID(text);
					fontHandler.AddUsedString( textBoxData.Font, text );
					writer.WriteLine("String\t\"{0}\"\t\"{1}\"", textBoxData.PublishedTextRectName, stringID);
				}
				writer.WriteLine("");
			
				int checkBoxIndex = 1;
				List<LayoutCheckBoxFileData> sets = new List<LayoutCheckBoxFileData>();
				LayoutCheckBoxFileData checkBoxData;
				// Layout controls are scanned only to count check boxes, in layout order. The Nth
				// check box found writes the sprite of whichever control ControlIDs maps to
				// "CheckBoxN", which need not be the control being scanned.
				foreach (LayoutControlFileData layoutControl in interactionData.LayoutData.LayoutControls)
				{
					if (layoutControl is LayoutCheckBoxFileData)
					{
						controlUID = idMap["CheckBox" + checkBoxIndex];
						checkBoxData = (LayoutCheckBoxFileData)layoutControlData[controlUID];
						writer.WriteLine("Sprite\t\"CheckBoxSelect{0}\"\t\"{1}\"", checkBoxIndex, checkBoxData.PublishedSpriteName);
					
						// Each check box also gets a blank-text option whose selection calls the
						// function "CheckBoxN".
						writer.WriteLine("StringOption \"CheckBox{0}String\" \"{1}\"", checkBoxIndex, blankString);
						writer.WriteLine("{");
						writer.NestedLevel += 1;
						writer.WriteLine("Function \"CheckBox{0}\"", checkBoxIndex);
						writer.NestedLevel -= 1;
						writer.WriteLine("}");
						writer.WriteLine("");

						++checkBoxIndex;
					}
				}
			
				checkBoxesProcessed = 0;
				writer.NestedLevel -= 1;
				writer.WriteLine("}");
				writer.WriteLine("Function \"ResumeHud\"");
				writer.WriteLine("");
				// After the page block, closing the list calls ResumeHud and then OptionListClose.
				writer.WriteLine("Function\t\"OptionListClose\"");
				writer.NestedLevel -= 1;
				writer.WriteLine("}");
			}

		}

		/// <summary>
		/// Writes a branch with two, three or four answers. A static start page and a thumbnail
		/// page come from the conversation layout, or from "DefaultConversation". The answers go on
		/// a fixed answer layout chosen by item count. With any other count the answer layout name
		/// stays empty.
		/// </summary>
		private static void PublishBranchInteraction( Guid localeGuid, SceneFile sceneFile, string interactionName, BranchInteractionData interactionData,
			HierarchicalTextWriter writer, string layoutName, StringTable stringTable, LogicDatabase logicDatabase,
			FunctionCollection functionCollection, Dictionary<string, List<LayoutData>> layoutData, FontHandler fontHandler, LogicNode logicNode)
		{
			string answerLayoutName = "";
			if (interactionData.ItemData.Count == 2)
			{
				answerLayoutName = "TwoOptionsNoVisited";
			}
			else if (interactionData.ItemData.Count == 3)
			{
				answerLayoutName = "ThreeOptionsNoVisited";
			}
			else if (interactionData.ItemData.Count == 4)
			{
				answerLayoutName = "FourOptionsNoVisited";
			}

			// Player name and answer texts are all reported against a fixed Arial 12 font, not a
			// font taken from the layout.
			DratavexFont font = new DratavexFont( DratavexFont.Type.Arial12 );
			string playerDisplayName = sceneFile.LocalisedStringTable.GetLocaleString( sceneFile.PlayerCharacterData.PlayerNameStringGuid, localeGuid );
			fontHandler.AddUsedString( font, playerDisplayName );

			// note that we need to support multiple functions on a single event
			// this mapping keeps track
			Dictionary<int, List<FunctionBuildItem>> answerOutputFunctionMap = new Dictionary<int,List<FunctionBuildItem>>();

			// setup the mapping
			for (int i = 0; i < interactionData.ItemData.Count; i++)
			{
				// One empty list is pre-made per answer index from 0 to Count-1, so an answer with
				// no wires still gets its option written below.
				answerOutputFunctionMap[i] = new List<FunctionBuildItem>();
			}


			// build up the mapping from answer index to target function
			foreach( LogicWire wire in logicNode.OutgoingWires )
			{
				// The position of the wire's event in the node's Events list is used as the
				// 0-based answer index, so the events must line up with ItemData. A second wire on
				// answer 0 of "Branch1" would be named "Branch1 option 1 function 2".
				int answerIndex = logicNode.Events.IndexOf( wire.EventName );

				string functionName = string.Format("{0} option {1} function {2}", interactionName, answerIndex+1, answerOutputFunctionMap[answerIndex].Count+1);
				FunctionBuildItem functionItem = functionCollection.AddFunction( functionName, (LogicNode)wire.Target, wire.ActionName);
				
				answerOutputFunctionMap[answerIndex].Add( functionItem );
			}


			// we obviously would require the layout file
			List<LayoutData> pageList = null;

			if (layoutData.ContainsKey(layoutName))
			{
				pageList = layoutData[layoutName];
			}
			else
			{
				pageList = layoutData["DefaultConversation"];
			}


			String defaultPage = pageList[0].Name;
			String thumbnailPage = pageList[1].Name;

			List<String> answerTexts = new List<string>();

			foreach (BranchInteractionItemData item in interactionData.ItemData)
			{
				String answerString = sceneFile.LocalisedStringTable.GetLocaleString(item.TextGuid, localeGuid);
				answerTexts.Add( stringTable.GetStringID( answerString ) );
				fontHandler.AddUsedString( font, answerString );
			}

			writer.WriteLine("Interaction \"{0}\"", interactionName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
				writer.WriteLine("Function \"HideHud\"");
				writer.WriteLine("");

				writer.WriteLine("StaticPage \"Page0\" \"{0}\"", defaultPage);
				writer.WriteLine("{");
				writer.NestedLevel += 1;
					writer.WriteLine("NextButton \"NextButton\"");
				writer.NestedLevel -= 1;
				writer.WriteLine("}");
				writer.WriteLine("");

				writer.WriteLine("StaticPage \"ThumbnailPage\" \"{0}\"", thumbnailPage);
				writer.WriteLine("{");
				writer.NestedLevel += 1;
					writer.WriteLine("String \"DisplayName\" \"_DisplayName2\"");
					writer.WriteLine("Sprite \"Thumbnail\" \"_Thumbnail2\"");
				writer.NestedLevel -= 1;
				writer.WriteLine("}");
				writer.WriteLine("");

				// Once the static pages are in place, the start page's NextButton control is
				// removed before the answer page is written.
				writer.WriteLine("RemoveControl \"Page0\" \"NextButton\"");
				writer.WriteLine("");
				writer.WriteLine("Page \"AnswerPage\" \"{0}\"", answerLayoutName);
				writer.WriteLine("{");
				writer.NestedLevel += 1;
					// Option strings are numbered from 1. Each one calls its answer's functions in
					// wire order, then ResumeHud, then Exit.
					for(int i = 0; i < interactionData.ItemData.Count; i++)
					{
						writer.WriteLine("StringOption \"OptionString{0}\" \"{1}\"", (i + 1), answerTexts[i]);
						writer.WriteLine("{");
						writer.NestedLevel += 1;
						foreach (FunctionBuildItem functionItem in answerOutputFunctionMap[i])
						{
							writer.WriteLine("Function \"{0}\"", functionItem.FunctionName);
						}
						writer.WriteLine("Function \"ResumeHud\"");
						writer.WriteLine("");
						writer.WriteLine("Exit");
						writer.NestedLevel -= 1;
						writer.WriteLine("}");
					}
				writer.NestedLevel -= 1;
				writer.WriteLine("}");
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
		}

		/// <summary>
		/// A label interaction is a drag-and-drop page. Item sprites are dropped into slots, and
		/// the end handler scores where each item landed. The order of steps is needed: the result
		/// map is built first, because the generated end-handler code calls the functions it
		/// creates. Both handlers are then registered as function definitions, and their returned
		/// names are what the interaction block calls.
		/// </summary>
		private static void PublishLabelInteraction( Guid localeGuid, LocalisedStringTable localisedStringTable, String interactionName, string originalInteractionName, LabelInteractionData interactionData,
			HierarchicalTextWriter writer, String layoutName, StringTable stringTable, LogicDatabase logicDatabase,
			FunctionCollection functionCollection, Dictionary<string, List<LayoutData>> layoutData, LogicNode logicNode, VariableCollection variableCollection, FontHandler fontHandler, LogicNode node)
		{
			List<LayoutLabelItemFileData> labelItems = new List<LayoutLabelItemFileData>();
			List<LayoutLabelSlotFileData> labelSlots = new List<LayoutLabelSlotFileData>();
			List<LayoutLocalisedTextBoxFileData> textBoxes = new List<LayoutLocalisedTextBoxFileData>();

			SeparateLabelSlotAndItemData( interactionData.LayoutData.LayoutControls, labelItems, labelSlots, textBoxes );

			// build up the mapping from result index to target function
			string startHandlerName = string.Format("{0} Start Handler", interactionName);
			string endHandlerName = string.Format("{0} End Handler", interactionName);

      		Dictionary<string, List<FunctionBuildItem>> resultOutputFunctionMap = new Dictionary<string, List<FunctionBuildItem>>();
			// Wires on events other than OnPass, OnFail and OnInteractionComplete make
			// BuildResultFunctionMap throw.
			BuildResultFunctionMap( interactionName, logicNode.OutgoingWires, functionCollection, resultOutputFunctionMap );


			string startOfInteractionHandler = BuildLabelInteractionStartHandler( interactionName );
			FunctionDefinitionItem startOfInteractionHandlerFunctionDef = functionCollection.AddFunction( startHandlerName, startOfInteractionHandler );
  
			string endOfInteractionHandler = BuildLabelInteractionEndHandler( interactionName, labelItems, labelSlots, resultOutputFunctionMap, variableCollection, node );
			FunctionDefinitionItem endOfInteractionHandlerFunctionDef = functionCollection.AddFunction(endHandlerName, endOfInteractionHandler);

			WriteCoreLabelInteractionData( localeGuid, localisedStringTable, interactionName, layoutName, 
				startOfInteractionHandlerFunctionDef.FunctionName, endOfInteractionHandlerFunctionDef.FunctionName, 
				writer, labelItems, labelSlots, textBoxes, stringTable, fontHandler );
		}

		/// <summary>
		/// Writes a page of localised text boxes and option buttons, in the order of the
		/// interaction's layout controls. Buttons are numbered from 1 in the order they appear.
		/// Button N listens for the event "On Option N (&lt;control name&gt;)", so button 2 named
		/// "Yes" matches wires on "On Option 2 (Yes)". Each matching wire becomes a function
		/// "&lt;interaction&gt; option 2 function K", with K counting from 1.
		/// </summary>
		private static void PublishFreeformBranchInteraction( Guid localeGuid, LocalisedStringTable localisedStringTable, String interactionName, FreeformBranchInteractionData interactionData,
			HierarchicalTextWriter writer, String layoutName, LogicDatabase logicDatabase,
			FunctionCollection functionCollection, Dictionary<string, List<LayoutData>> layoutData, LogicNode logicNode, StringTable stringTable, FontHandler fontHandler )
		{
			writer.WriteLine("Interaction \"{0}\"", interactionName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			writer.WriteLine("Function \"HideHud\"");
			writer.WriteLine("");

			writer.WriteLine("Page \"Page0\" \"{0}\"", layoutName );
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			int buttonIndex = 0;
			foreach( LayoutControlFileData layoutControl in interactionData.LayoutData.LayoutControls )
			{
				if ( layoutControl is LayoutLocalisedTextBoxFileData )
				{
					LayoutLocalisedTextBoxFileData textBox = (LayoutLocalisedTextBoxFileData)layoutControl;
					string localString = localisedStringTable.GetLocaleString( textBox.TextGuid, localeGuid );
					string stringID = stringTable.GetStringID( localString );
					fontHandler.AddUsedString( textBox.Font, localString );
					writer.WriteLine( "String \"{0}\" \"{1}\"", textBox.PublishedTextRectName, stringID );
					writer.WriteLine( "" );
				}
				else if ( layoutControl is LayoutButtonFileData )
				{
					buttonIndex++;

					// The sprite's engine name is "OptionButtonN". This assumes the layout
					// publishes its buttons under that naming scheme.
					writer.WriteLine( "Sprite \"FreefromBranchButton{0}\" \"OptionButton{0}\"", buttonIndex );

					String blankString = stringTable.GetStringID( " " );
					
					writer.WriteLine( "StringOption \"OptionString{0}\" \"{1}\"", buttonIndex, blankString );
					writer.WriteLine( "{" );
					writer.NestedLevel += 1;

					int targetFunctionIndex = 1;
					String nodeEventName = string.Format("On Option {0} ({1})", buttonIndex, layoutControl.Name );
					foreach( LogicWire wire in logicNode.OutgoingWires )
					{
						if ( wire.EventName == nodeEventName )
						{
							string functionName = string.Format("{0} option {1} function {2}", interactionName, buttonIndex, targetFunctionIndex);
							FunctionBuildItem functionItem = functionCollection.AddFunction( functionName, (LogicNode)wire.Target, wire.ActionName);
							writer.WriteLine( "Function \"{0}\"", functionItem.FunctionName );
							targetFunctionIndex++;
						}
					}

					// Every option ends by resuming the HUD and calling InteractionStop, after any
					// wired functions.
					writer.WriteLine( "Function \"ResumeHud\"" );
					writer.WriteLine( "" );
					writer.WriteLine( "Function \"InteractionStop\"" );
					writer.NestedLevel -= 1;
					writer.WriteLine( "}" );
					writer.WriteLine( "" );
				}
			}
			writer.NestedLevel -= 1;
			writer.WriteLine( "}" );

			writer.NestedLevel -= 1;
			writer.WriteLine( "}" );
		}


		/// <summary>
		/// Writes a custom page in two passes over the layout controls. The first pass writes each
		/// text input and builds a getter function that copies and validates its text into a logic
		/// variable. The second pass writes text boxes, progress bars and buttons, and every button
		/// calls all the getters before its own wired functions. The getters therefore run on each
		/// button press, before the button's wired functions.
		/// </summary>
		private static void PublishCustomInteraction( Guid localeGuid, LocalisedStringTable localisedStringTable, String interactionName, CustomInteractionData interactionData,
			HierarchicalTextWriter writer, String layoutName, LogicDatabase logicDatabase,
			FunctionCollection functionCollection, Dictionary<string, List<LayoutData>> layoutData, LogicNode logicNode, StringTable stringTable, VariableCollection variableCollection, FontHandler fontHandler )
		{
			writer.WriteLine("Interaction \"{0}\"", interactionName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			writer.WriteLine("Function \"HideHud\"");
			writer.WriteLine("");

			writer.WriteLine("Page \"Page0\" \"{0}\"", layoutName );
			writer.WriteLine("{");
			writer.NestedLevel += 1;

			Dictionary<string, LogicVariableData> logicNameToVariableMap = new Dictionary<string, LogicVariableData>();

			// Journey and scene variables share one name map. Dictionary.Add throws if a scene
			// variable repeats a journey variable's name, or if any name appears twice.
			foreach (LogicVariableData variable in MainForm.CurrentJourneyFile.LogicVariables)
			{
				logicNameToVariableMap.Add( variable.Name, variable );
			}

			foreach (LogicVariableData variable in MainForm.CurrentSceneFile.LogicVariables)
			{
				logicNameToVariableMap.Add( variable.Name, variable );
			}

			// take this opportunity to build all our validation functions
			int buttonIndex = 0;
			List<FunctionDefinitionItem> inputVariableGetters = new List<FunctionDefinitionItem>();
			foreach( LayoutControlFileData layoutControl in interactionData.LayoutData.LayoutControls )
			{
				if ( layoutControl is LayoutTextInputFileData )
				{
					LayoutTextInputFileData textInput = (LayoutTextInputFileData)layoutControl;
					writer.WriteLine("TextInput \"{0}\" \"{1}\"", textInput.PublishedTextInputName, textInput.VariableName );
					writer.WriteLine("");

					// build the function to gather the variables
					HierarchicalStringBuilder getterSource = new HierarchicalStringBuilder();

					// if we have a target variable, then add the initialisation and update
					if ( logicNameToVariableMap.ContainsKey( textInput.VariableName ) )
					{
						LogicVariableData targetVariable = logicNameToVariableMap[textInput.VariableName];
						
						// if we have an error flag, then we need to init it to 0
						LogicVariableData errorFlagVariable = null;
						if ( logicNameToVariableMap.ContainsKey( textInput.ErrorFlagName ) )
						{
							errorFlagVariable = logicNameToVariableMap[textInput.ErrorFlagName];
						}

						Variable tempVariableData = variableCollection.GetTempStringVariable();
						if (errorFlagVariable != null)
						{
							// The error flag is reset to 0 first, so a failed conversion on an
							// earlier press does not linger.
							getterSource.AddLine( "{0}LogicVariableValue := 0", errorFlagVariable.Name );
						}
						getterSource.AddLine( "integer entity := GetInteractionControlEntity2D( interaction, \"Page0\", \"{0}\" )", textInput.PublishedTextInputName );
						getterSource.AddLine( "{0} := GetTextEntity2DText( entity )", tempVariableData.Name );

						// Text variables take the raw text. Whole-number and decimal variables are
						// converted only when IsStringAnInteger or IsStringAFloat returns 1.
						// Otherwise the error flag, if there is one, is set to 1 and the variable
						// keeps its old value. Any other variable type gets no assignment. For a
						// whole-number variable "Age", the generated line is
						// "AgeLogicVariableValue := StringToNumber( <temp> )".
						switch (targetVariable.Type)
						{
							case LogicVariableData.VariableType.Text:
								getterSource.AddLine( "{0}LogicVariableValue := {1}", targetVariable.Name, tempVariableData.Name );
								break;
								
							case LogicVariableData.VariableType.WholeNumber:
								getterSource.AddLine( "integer result := IsStringAnInteger( {0} )", tempVariableData.Name );
								getterSource.AddLine( "if( result = 1 )" );
								getterSource.AddLine( "{" );
								getterSource.IncreaseIndent();
								getterSource.AddLine( "{0}LogicVariableValue := StringToNumber( {1} )", targetVariable.Name, tempVariableData.Name );
								getterSource.DecreaseIndent();
								getterSource.AddLine( "}" );
								
								if ( errorFlagVariable != null )
								{
									getterSource.AddLine( "else" );
									getterSource.AddLine( "{" );
									getterSource.IncreaseIndent();
									getterSource.AddLine( "{0}LogicVariableValue := 1", errorFlagVariable.Name );
									getterSource.DecreaseIndent();
									getterSource.AddLine( "}" );
								}
								break;
								
							case LogicVariableData.VariableType.DecimalNumber:
								getterSource.AddLine( "integer result := IsStringAFloat( {0} )", tempVariableData.Name );
								getterSource.AddLine( "if( result = 1 )" );
								getterSource.AddLine( "{" );
								getterSource.IncreaseIndent();
								getterSource.AddLine( "{0}LogicVariableValue := StringToNumber( {1} )", targetVariable.Name, tempVariableData.Name );
								getterSource.DecreaseIndent();
								getterSource.AddLine( "}" );
								
								if ( errorFlagVariable != null )
								{
									getterSource.AddLine( "else" );
									getterSource.AddLine( "{" );
									getterSource.IncreaseIndent();
									getterSource.AddLine( "{0}LogicVariableValue := 1", errorFlagVariable.Name );
									getterSource.DecreaseIndent();
									getterSource.AddLine( "}" );
								}
								break;
						}
					}
					
					FunctionDefinitionItem functionDef = functionCollection.AddFunction( "Function used to retrieve text input and validate it", getterSource.String );
					inputVariableGetters.Add( functionDef );
				}
			}

			foreach( LayoutControlFileData layoutControl in interactionData.LayoutData.LayoutControls )
			{
				if ( layoutControl is LayoutLocalisedTextBoxFileData )
				{
					LayoutLocalisedTextBoxFileData textBox = (LayoutLocalisedTextBoxFileData)layoutControl;
					string localString = localisedStringTable.GetLocaleString( textBox.TextGuid, localeGuid );
					string stringID = stringTable.GetStringID( localString );
					fontHandler.AddUsedString( textBox.Font, localString );
					writer.WriteLine( "String \"{0}\" \"{1}\"", textBox.PublishedTextRectName, stringID );
					writer.WriteLine( "" );
				}
				else if ( layoutControl is LayoutButtonFileData )
				{
					buttonIndex++;

					writer.WriteLine( "Sprite \"CustomButton{0}\" \"OptionButton{0}\"", buttonIndex );

					String blankString = stringTable.GetStringID( " " );
					
					writer.WriteLine( "StringOption \"OptionString{0}\" \"{1}\"", buttonIndex, blankString );
					writer.WriteLine( "{" );
					writer.NestedLevel += 1;

					// always call the function which does the variable update
					foreach( FunctionDefinitionItem function in inputVariableGetters )
					{
						writer.WriteLine( "Function \"{0}\"", function.FunctionName );
					}

					int targetFunctionIndex = 1;
					// each layout control has an matching event
					String nodeEventName = "On" + layoutControl.Name + "Button";
					foreach( LogicWire wire in logicNode.OutgoingWires )
					{
						if ( wire.EventName == nodeEventName )
						{
							string functionName = string.Format("{0} {1} function {2}", interactionName, wire.EventName, targetFunctionIndex);
							FunctionBuildItem functionItem = functionCollection.AddFunction( functionName, (LogicNode)wire.Target, wire.ActionName);
							writer.WriteLine( "Function \"{0}\"", functionItem.FunctionName );
							targetFunctionIndex++;
						}
					}

					writer.WriteLine( "Function \"ResumeHud\"" );
					writer.WriteLine( "" );
					writer.WriteLine( "Function \"InteractionStop\"" );
					writer.NestedLevel -= 1;
					writer.WriteLine( "}" );
					writer.WriteLine( "" );
				}
				else if ( layoutControl is LayoutProgressBarFileData )
				{
					LayoutProgressBarFileData progressBarFileData = (LayoutProgressBarFileData)layoutControl;

					// The progress bar is bound to the engine name that the variable collection
					// returns for the logic variable, not to the variable's display name.
					String variableName = variableCollection.GetLogicVariable( progressBarFileData.VariableName ).Name;

					writer.WriteLine( "ProgressBar \"{0}\" \"{1}\"", progressBarFileData.PublishedName, variableName );
					writer.WriteLine( "" );
				}
			}

			writer.NestedLevel -= 1;
			writer.WriteLine( "}" );

			writer.NestedLevel -= 1;
			writer.WriteLine( "}" );
		}

		/// <summary>
		/// Sorts controls into the three lists while keeping layout order, which the label
		/// publishers rely on for item and slot numbering. Controls of any other type are dropped.
		/// </summary>
		private static void SeparateLabelSlotAndItemData( List<LayoutControlFileData> controls, List<LayoutLabelItemFileData> labelItems, List<LayoutLabelSlotFileData> labelSlots, List<LayoutLocalisedTextBoxFileData> textBoxes )
		{
			foreach (LayoutControlFileData control in controls)
			{
				if (control is LayoutLabelItemFileData)
				{
					labelItems.Add((LayoutLabelItemFileData)control);
				}
				else if (control is LayoutLabelSlotFileData)
				{
					labelSlots.Add((LayoutLabelSlotFileData)control);
				}
				else if ( control is LayoutLocalisedTextBoxFileData )
				{
					textBoxes.Add((LayoutLocalisedTextBoxFileData)control);
				}
			}
		}

		/// <summary>
		/// Creates all three result keys up front, so the end handler can read them even when no
		/// wire uses them. The wires are then sorted by event, with a separate 1-based counter per
		/// event: the first two OnPass wires of "Label1" become "Label1 on pass1" and "Label1 on
		/// pass2".
		/// </summary>
		private static void BuildResultFunctionMap( String interactionName, IEnumerable<TalraTec.Wire> outgoingWires, FunctionCollection functionCollection, Dictionary<string, List<FunctionBuildItem>> resultFunctionMap )
		{

			// note that we need to support multiple functions on a single event
			// this mapping keeps track

			// setup the mapping
			resultFunctionMap["OnPass"] = new List<FunctionBuildItem>();
			resultFunctionMap["OnFail"] = new List<FunctionBuildItem>();
			resultFunctionMap["OnInteractionComplete"] = new List<FunctionBuildItem>();

			int onPassCount = 1;
			int onFailCount = 1;
			int onInteractionCount = 1;

			// build up the mapping from result index to target function
			foreach (LogicWire wire in outgoingWires)
			{
				string functionName;
				
				if ( wire.EventName == "OnPass" )
				{
					functionName = string.Format("{0} on pass{1}", interactionName, onPassCount++);
				}
				else if ( wire.EventName == "OnFail" )
				{
					functionName = string.Format("{0}on fail{1}", interactionName, onFailCount++);
				}
				else if ( wire.EventName == "OnInteractionComplete" )
				{
					functionName = string.Format("{0} on complete{1}", interactionName, onInteractionCount++);
				}
				else
				{
					// Label interactions accept only these three events. Any other wire stops
					// publishing.
					throw new ApplicationException( "Unknown label interaction event" );
				}
				
				FunctionBuildItem functionItem = functionCollection.AddFunction(functionName, (LogicNode)wire.Target, wire.ActionName);
				resultFunctionMap[wire.EventName].Add(functionItem);
			}

		}


		/// <summary>
		/// Writes the label interaction block. The start handler is called on entry. Page0 holds
		/// the localised text boxes, one SpriteSlot per item box and per target slot, a
		/// SpriteSlotItem for each item's sprite and image placed in its own box, and a
		/// ConfirmButton. On exit the block resumes the HUD and then calls the end handler.
		/// </summary>
		private static void WriteCoreLabelInteractionData( Guid localeGuid, LocalisedStringTable localisedStringTable, String interactionName, String layoutName, 
			String startOfInteractionHandlerFunctionName, String endOfInteractionHandlerFunctionName,
			HierarchicalTextWriter writer, List<LayoutLabelItemFileData> labelItems, 
			List<LayoutLabelSlotFileData> labelSlots, List<LayoutLocalisedTextBoxFileData> textBoxes, StringTable stringTable, FontHandler fontHandler )
		{

			// start defining the interaction
			writer.WriteLine("Interaction \"{0}\"", interactionName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			writer.WriteLine("Function \"HideHud\"");
			writer.WriteLine("Function \"{0}\"", startOfInteractionHandlerFunctionName);
			writer.WriteLine("");

			writer.WriteLine("Page \"Page0\" \"{0}\"", layoutName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;
			
			// write out all the text boxes
			foreach (LayoutLocalisedTextBoxFileData textBox in textBoxes)
			{
				string localString = localisedStringTable.GetLocaleString( textBox.TextGuid, localeGuid );
				string stringID = stringTable.GetStringID( localString );
				fontHandler.AddUsedString( textBox.Font, localString );
				writer.WriteLine("String \"{0}\" \"{1}\"", textBox.PublishedTextRectName, stringID );
				writer.WriteLine("");
			}
			writer.WriteLine("");

			// write out all the boxes for the item slots
			foreach (LayoutLabelItemFileData labelItem in labelItems)
			{
				writer.WriteLine("SpriteSlot \"{0}\"", labelItem.PublishedDialogBoxName);
			}
			writer.WriteLine("");

			// and write out the boxes for target slots
			foreach (LayoutLabelSlotFileData labelSlot in labelSlots)
			{
				writer.WriteLine("SpriteSlot \"{0}\"", labelSlot.PublishedDialogBoxName);
			}
			writer.WriteLine("");

			StringBank itemNameBank = new StringBank();

			// and now link the items to the slots
			foreach (LayoutLabelItemFileData labelItem in labelItems)
			{
				// Each item starts in its own dialog box. The player then moves the item sprites
				// into the target slots.
				writer.WriteLine("SpriteSlotItem \"{0}\" \"{1}\" \"{2}\"", labelItem.PublishedSpriteName, labelItem.PublishedImageName, labelItem.PublishedDialogBoxName);
			}
			writer.WriteLine("");

			writer.WriteLine("NextButton \"ConfirmButton\"");
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			writer.WriteLine("");

			// write out the end of interaction handler
			writer.WriteLine("Function \"ResumeHud\"");
			writer.WriteLine("");
			writer.WriteLine("Function \"{0}\"", endOfInteractionHandlerFunctionName);
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
		}

		private static string BuildLabelInteractionStartHandler( String interactionName )
		{
			// Records the start time. The end handler's Time output subtracts this from
			// g_timeElapsed.
			string interactionCodeStart = 
				"g_interactionStartTime := g_timeElapsed";

			return interactionCodeStart;
		}

		/// <summary>
		/// Generates the script that scores a label interaction. It builds slot name arrays, reads
		/// the item held in each slot, works out a validity flag per item and counts correct items.
		/// It then writes the node's Correct, Incorrect, Time and per-slot output variables, calls
		/// the complete functions, and finally calls either the pass or the fail functions. node
		/// must be an InteractionControlNode, because its Properties are read through a cast.
		/// </summary>
		private static string BuildLabelInteractionEndHandler(String interactionName, List<LayoutLabelItemFileData> labelItems, List<LayoutLabelSlotFileData> labelSlots, 
            Dictionary<string, List<FunctionBuildItem>> resultFunctionMap, VariableCollection variableCollection, LogicNode node)
		{
			int numSlots = 0;

			StringBuilder interactionCode = new StringBuilder();

			// if we have any slots, then write out the slot tool names
			if (labelSlots.Count > 0)
			{
				interactionCode.AppendLine( string.Format("string labelSlotEngineNames[ {0} ]", labelSlots.Count ) );
				for (int i = 0; i < labelSlots.Count; i++)
				{
					interactionCode.AppendLine( string.Format("labelSlotEngineNames[ {0} ] := \"{1}\"", i, labelSlots[i].PublishedDialogBoxName ) );
				}
				interactionCode.AppendLine();

				// and now their names in the tools
				interactionCode.AppendLine( string.Format("string labelSlotToolNames[ {0} ]", labelSlots.Count ) );
				for (int i = 0; i < labelSlots.Count; i++)
				{
					interactionCode.AppendLine( string.Format("labelSlotToolNames[ {0} ] := \"{1}\"", i, labelSlots[i].Name) );
				}
				interactionCode.AppendLine();
			}
			
			// if we have any items, then we need a mapping of items to slots
			if (labelItems.Count > 0)
			{
				// Each item's slot index starts at -1, meaning it is in no slot. The runtime loop
				// later overwrites it.
				interactionCode.AppendLine( string.Format("integer labelItemSlotIndices[ {0} ]", labelItems.Count ) );
				for (int i = 0; i < labelItems.Count; i++)
				{
					interactionCode.AppendLine( string.Format("labelItemSlotIndices[ {0} ] := -1", i) );
				}
				interactionCode.AppendLine();
			}

			// first up - work out what slot each of the items has been placed in
			for (int s = 0; s < labelSlots.Count; s++)
			{
				// slotN holds whatever item is currently in slot N, read through the interaction's
				// "<name>_InteractionID".
				interactionCode.AppendLine( string.Format("constant_string slot{0} := GetInteractionPageSlotItem( {1}_InteractionID, \"Page0\", \"{2}\" )", s, interactionName, labelSlots[s].PublishedDialogBoxName) );
			}
			interactionCode.AppendLine();

			interactionCode.AppendLine( "integer numCorrect := 0" );
			
			for (int i = 0; i < labelItems.Count; i++)
			{
				List<int> validSlotIndices = new List<int>();
				// Empty UIDs are skipped. The remaining UIDs are turned into slot indices by
				// matching the slot controls' UIDs.
				foreach (Guid uid in labelItems[i].ValidSlotUIDs)
				{
					if( uid != Guid.Empty )
					{
						for (int j = 0; j < labelSlots.Count; j++)
						{
							if (((LayoutControlFileData)labelSlots[j]).UID == uid)
							{
								validSlotIndices.Add( j );
							}
						}
					}
				}
				
				// An item with no valid slot is correct only if it sits in no slot, so the
				// comparisons are joined with "and". It is not added to numCorrect. With two slots
				// and item "B", the output is "item1valid := ICompareString( slot0, "B") != 0 and
				// ICompareString( slot1, "B") != 0".
				if (validSlotIndices.Count == 0)
				{
					// we handle this case as a special case because the ICompareString runs for every item -
					// this means that the 'result' is the result for the *last* slot compared, rather than the first one where match occurs
					if (labelSlots.Count > 0)
					{
						interactionCode.Append( string.Format("constant_integer item{0}valid := ", i) );
						for (int j = 0; j < labelSlots.Count; j++)
						{
							interactionCode.Append( string.Format("ICompareString( slot{0}, \"{1}\") != 0", j, labelItems[i].PublishedSpriteName) );
							if (j < (labelSlots.Count - 1))
							{
								interactionCode.Append(" and ");
							}
							else
							{
								interactionCode.AppendLine();
							}
						}
					}
					else
					{
						interactionCode.AppendLine( string.Format("constant_integer item{0}valid := 1", i) );
					}
				}
				else
				{
					// numSlots counts only the items that have at least one valid slot. It is the
					// total used for Incorrect. Item 0 valid only in slot 1 yields "item0valid :=
					// ICompareString( slot1, "A") = 0" and adds item0valid to numCorrect.
					++numSlots;
					interactionCode.Append( string.Format("constant_integer item{0}valid := ", i) );
					for (int j = 0; j < validSlotIndices.Count; j++)
					{
						interactionCode.Append( string.Format("ICompareString( slot{0}, \"{1}\") = 0", validSlotIndices[j], labelItems[i].PublishedSpriteName) );
						if (j < (validSlotIndices.Count - 1))
						{
							interactionCode.Append(" or ");
						}
						else
						{
							interactionCode.AppendLine();
						}
					}
					
					interactionCode.AppendLine( string.Format("numCorrect := numCorrect + item{0}valid", i) );
				}
			}

			interactionCode.AppendLine();

			if (labelSlots.Count > 0)
			{
				interactionCode.AppendLine("integer i" );
				interactionCode.AppendLine("string thisLabelItemEngineName" );
				interactionCode.AppendLine("string thisSlot" );
				// A runtime loop is written for each item, scanning every slot and storing the
				// slot index where the item's sprite is found. If more than one slot matched, the
				// last one would win.
				for (int j = 0; j < labelItems.Count; j++)
				{
					interactionCode.AppendLine( string.Format("// item {0}", j+1) );
					interactionCode.AppendLine( string.Format("for i from 0 to {0}", labelSlots.Count-1) );
					interactionCode.AppendLine( "{" );
					interactionCode.AppendLine( "\tthisLabelItemEngineName := labelSlotEngineNames[ i ]" );
					interactionCode.AppendLine( string.Format("\tthisSlot := GetInteractionPageSlotItem( {0}_InteractionID, \"Page0\", thisLabelItemEngineName )", interactionName ) );
					interactionCode.AppendLine( string.Format("\tif ICompareString( thisSlot, \"{0}\") = 0", labelItems[j].PublishedSpriteName));
					interactionCode.AppendLine( "\t{" );
					interactionCode.AppendLine( string.Format("\t\tlabelItemSlotIndices[ {0} ] := i", j ) ); 
					interactionCode.AppendLine( "\t}" );
					interactionCode.AppendLine( "}" );
					interactionCode.AppendLine();
				}
				// Slot indices are turned into tool names, and an item in no slot gets an empty
				// string.
				interactionCode.AppendLine( string.Format("string labelItemSlotNames[ {0} ]", labelItems.Count ) );
				interactionCode.AppendLine( string.Format("for i from 0 to {0}", labelItems.Count-1 ) );
				interactionCode.AppendLine( "{" );
				interactionCode.AppendLine( "\tinteger thisSlotIndex := labelItemSlotIndices[ i ]" );
				interactionCode.AppendLine( "\tif( thisSlotIndex = -1 )" );
				interactionCode.AppendLine( "\t{" );
				interactionCode.AppendLine( "\t\tlabelItemSlotNames[ i ] := \"\"" );
				interactionCode.AppendLine( "\t}" );
				interactionCode.AppendLine( "\telse" );
				interactionCode.AppendLine( "\t{" );
				interactionCode.AppendLine( "\t\tlabelItemSlotNames[ i ] := labelSlotToolNames[ thisSlotIndex ]" );
				interactionCode.AppendLine( "\t}" );
				interactionCode.AppendLine( "}" );
			}

			string firstPart = "if ";
			// With no items the test becomes "if 1", so the pass branch is always taken. With two
			// items it is "if item0valid and item1valid".
			if ( labelItems.Count == 0 )
			{
				firstPart = firstPart + "1\r\n";
			}
			for (int i = 0; i < labelItems.Count; i++)
			{
				firstPart = firstPart + string.Format("item{0}valid", i );
				if (i < (labelItems.Count - 1))
				{
					firstPart = firstPart + " and ";
				}
				else
				{
					firstPart = firstPart + "\r\n";
				}
			}

			string passPart = "";
			foreach (FunctionBuildItem functionBuildItem in resultFunctionMap["OnPass"])
			{
				passPart = passPart + string.Format("{0}()\r\n", functionBuildItem.FunctionName);
			}

			string failPart = "";
			foreach (FunctionBuildItem functionBuildItem in resultFunctionMap["OnFail"])
			{
				failPart = failPart + string.Format("{0}()\r\n", functionBuildItem.FunctionName);
			}

			string completePart = "";
			if (resultFunctionMap.ContainsKey("OnInteractionComplete"))
			{
				foreach (FunctionBuildItem functionBuildItem in resultFunctionMap["OnInteractionComplete"])
				{
					completePart = completePart + string.Format("{0}()\r\n", functionBuildItem.FunctionName);
				}
			}

			string numCorrectVarName = "";
			string numIncorrectVarName = "";
			string timeVarName = "";
			List<string> itemNameVarName = new List<string>();
			// Only VariableProperty entries count. "Correct", "Incorrect" and "Time" pick single
			// outputs. Any name ending in "Slot" is added in property order, so the Kth such
			// property receives labelItemSlotNames[ K-1 ].
			foreach (NodeProperty property in ((InteractionControlNode)node).Properties)
			{
				if (property is VariableProperty)
				{
					VariableProperty variableProperty = (VariableProperty)property;
					if (property.Name == "Correct")
					{
						numCorrectVarName = variableCollection.GetLogicVariable( variableProperty.VariableName ).Name;
					}
					else if (property.Name == "Incorrect")
					{
						numIncorrectVarName = variableCollection.GetLogicVariable( variableProperty.VariableName ).Name;
					}
					else if (property.Name == "Time")
					{
						timeVarName = variableCollection.GetLogicVariable( variableProperty.VariableName ).Name;
					}
					else if (property.Name.EndsWith("Slot") )
					{
						itemNameVarName.Add( variableCollection.GetLogicVariable( variableProperty.VariableName ).Name );
					}
				}
			}

			if ( numCorrectVarName != "" )
			{
				interactionCode.AppendLine( string.Format( "{0} := numCorrect", numCorrectVarName ) );
			}

			if ( numIncorrectVarName != "" )
			{
				// Incorrect is the number of items that have a valid slot minus numCorrect. With
				// three such items and two correct, it is 1.
				interactionCode.AppendLine( string.Format( "{0} := {1} - numCorrect", numIncorrectVarName, numSlots ) );
			}

			if ( timeVarName != "" )
			{
				interactionCode.AppendLine( string.Format( "{0} := g_timeElapsed - g_interactionStartTime", timeVarName ) );
			}

			for (int i = 0; i < itemNameVarName.Count; i++)
			{
				interactionCode.AppendLine( string.Format( "{0} := labelItemSlotNames[ {1} ]", itemNameVarName[i], i ) );
			}

			// Complete functions run before the pass/fail test, so they see the output variables
			// already updated.
			interactionCode.Append( completePart );

			interactionCode.Append( firstPart );
			interactionCode.AppendLine( "\t{" );
			interactionCode.Append( passPart );
			interactionCode.AppendLine( "\t}" );
			interactionCode.AppendLine( "\telse" );
			interactionCode.AppendLine( "\t{" );
			interactionCode.Append( failPart );
			interactionCode.AppendLine( "\t}" );

			return interactionCode.ToString();
		}

		/// <summary>
		/// Publishes a check list by converting it into an option list and reusing
		/// PublishOptionListInteraction. The check list's layout and control IDs are handed over
		/// unchanged, so they must provide the option-list roles: ConfirmButton, HeadingText1,
		/// OptionTextN and CheckBoxN.
		/// </summary>
		private static void PublishCheckListInteraction( Guid localeGuid, SceneFile sceneFile, String interactionName, CheckListInteractionData interactionData,
			HierarchicalTextWriter writer, String layoutName, StringTable stringTable, LogicDatabase logicDatabase,
			FunctionCollection functionCollection, Dictionary<string, List<LayoutData>> layoutData, FontHandler fontHandler, LogicNode logicNode)
		{
			OptionListInteractionData optionListInteractionData = new OptionListInteractionData();

			int optionIndex = 0;
			foreach (CheckListItemData item in interactionData.ItemData)
			{
				// The correct option is the item's position in the whole list when the item is
				// marked correct, and -1 otherwise. For example, a correct third item stores 2.
				int correctOption = -1;
				if (item.Correct)
				{
					correctOption = optionIndex;
				}
				
				OptionListSetData setData = new OptionListSetData(item.TextGuid, correctOption, 1);
				CheckBoxData checkBox = new CheckBoxData( false );
				// The set's check boxes are cleared and replaced with a single unchecked box, so
				// each item becomes a set with exactly one check box.
				setData.CheckBoxes.Clear();
				setData.CheckBoxes.Add( checkBox );
				optionListInteractionData.Sets.Add( setData );

				optionIndex++;
			}

			// A check list has a single heading, which maps to HeadingText1 in the option-list
			// publisher.
			optionListInteractionData.ColumnHeadingTextGuids.Add( interactionData.HeadingTextGuid );
			optionListInteractionData.NumberAllowedWrong = interactionData.IncorrectAnswersAllowed;
			optionListInteractionData.AllowUncheck = true;

			optionListInteractionData.TitleTextGuid = interactionData.TitleTextGuid;
			optionListInteractionData.DescriptionTextGuid = interactionData.DescriptionTextGuid;

			optionListInteractionData.LayoutData = interactionData.LayoutData;
			optionListInteractionData.ControlIDs = interactionData.ControlIDs;

			// Called with the same layoutName, which the option-list publisher turns into
			// "<layoutName>Layout" for the page.
			PublishOptionListInteraction( localeGuid, sceneFile, interactionName, optionListInteractionData, writer, layoutName, stringTable, logicDatabase, functionCollection, layoutData, fontHandler, logicNode );

		}

	}
}
