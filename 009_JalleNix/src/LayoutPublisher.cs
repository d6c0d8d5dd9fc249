/*
 * Publishes per-scene layout text files: a hard-wired file generated from a shared template, a
 * hand-written file that gets a header once and is then left alone, and an authored file built
 * from theme and interaction layouts. For the authored file, the three theme layout resources are
 * extracted and loaded, and every interaction reached from the logic database is built into one
 * dictionary of layout groups. The three theme layouts are added to that dictionary, their fonts
 * are recorded, and each group is written as nested text blocks. The builders share
 * definition2DData, the string bank and the dependency collection, and they write generated names
 * back onto the source controls.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

using Dratavex.IO;

namespace JalleNix
{
	/// <summary>
	/// Only static methods live here. The three Create methods are the entry points, and each one
	/// writes a file under Layouts/&lt;journey&gt; in the application's startup folder and
	/// registers that file as a dependency.
	/// </summary>
	class LayoutPublisher
	{
        /// <summary>
        /// Fills the shared Layouts.txt template into a per-scene file named
        /// &lt;scene&gt;Layouts.txt. The only substitution added here is the location of the option
        /// button font.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateHardWiredLayoutFile(string learningJourneyName, SceneFile sceneFile, FontHandler fontHandler, DependencyCollection dependancyCollection)
        {
            // Every scene reads the same template, but each scene writes its own output under its
            // learning journey's folder.
            String perScenePathName = Path.Combine(Application.StartupPath, "AuthoringToolData", "Layouts", "Layouts.txt");
            String layoutPathName = Path.Combine(Application.StartupPath, "Layouts", learningJourneyName, sceneFile.Name + "Layouts.txt");

            Dictionary<string, string> substitutions = new Dictionary<string, string>();

            // Arial14 is registered with the font handler before its location is read, so the font
            // the template points at is also one the font handler publishes.
            DratavexFont f = new DratavexFont(DratavexFont.Type.Arial14);
            fontHandler.AddFont(f);
            // Backslashes become forward slashes, so a location such as a\b\c is substituted as
            // a/b/c wherever <OptionButtonFont> appears in the template.
            string optionButtonFontLocation = f.Location.Replace("\\", "/");
            substitutions.Add("<OptionButtonFont>", optionButtonFontLocation);

            GameMediaFileTemplator.CreateFileFromTemplate(perScenePathName, layoutPathName, learningJourneyName, sceneFile.Name, substitutions);
            dependancyCollection.AddDependantFile(layoutPathName);
        }

        /// <summary>
        /// Makes sure &lt;scene&gt;HandWrittenLayouts.txt exists and is registered as a dependency,
        /// and writes a header into it only when the file is first created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateHandWrittenLayoutFile(string learningJourneyName, SceneFile sceneFile, DependencyCollection dependancyCollection)
        {
            String targetPathName = Path.Combine(Application.StartupPath, "Layouts", learningJourneyName, sceneFile.Name + "HandWrittenLayouts.txt");
            String finalFileContents = "";

            // An existing file is never rewritten. It is only registered, so any content already
            // in it survives every publish.
            if (File.Exists(targetPathName))
            {
                dependancyCollection.AddDependantFile(targetPathName);
                return;
            }

            // The new file holds only three comment lines, each ending in CRLF.
            finalFileContents += "//--------------------------------------------------------------------------\r\n";
            finalFileContents += "// Hand written Layouts\r\n";
            finalFileContents += "//--------------------------------------------------------------------------\r\n";

            // Create new file in proper directory structure
            Directory.CreateDirectory(Path.GetDirectoryName(targetPathName));
            // The directory chain for Layouts/<journey> was created on the line above.
            // Directory.CreateDirectory does nothing for folders that already exist.
            Dratavex.Utils.FileName.MakeFileWritable(targetPathName);
            // The using block disposes the writer even if Write throws. The file is registered as
            // a dependency only after the write has finished.
            using (StreamWriter streamWriter = Dratavex.Utils.WinLatinFile.CreateText(targetPathName))
            {
                streamWriter.Write(finalFileContents);
            }
            dependancyCollection.AddDependantFile(targetPathName);
        }

		/// <summary>
		/// Builds and writes &lt;scene&gt;AuthoredLayouts.txt. It extracts the theme layouts,
		/// builds the interaction layouts and then the theme layouts into layoutData, registers
		/// fonts from both sources, and writes every group. definition2DData and
		/// dependancyCollection are filled as a side effect for the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CreateAuthoredLayoutFile( LearningJourneyFile journeyFile, string learningJourneyName, SceneFile sceneFile, Dictionary<string, List<LayoutData>> layoutData,
			Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, LogicDatabase logicDatabase,
			InteractionManager interactionManager, DependencyCollection dependancyCollection, FontHandler fontHandler )
		{
			// Theme layout resources are unpacked into this folder beside the application.
			// CreateDirectory is a no-op when the folder already exists.
			string untrackedThemeDir = Path.Combine( Application.StartupPath, "Theme data" );
			Directory.CreateDirectory( untrackedThemeDir );

			// This dictionary is keyed by resource guid, so Dictionary.Add throws if two of the
			// three theme guids returned for this scene are equal.
			Dictionary<Guid, LayoutFile> themeLayoutFiles = new Dictionary<Guid,LayoutFile>();
			ExtractAndAddThemeLayout( MainForm.CollectionLayoutPackagePair, untrackedThemeDir, ThemeGuidController.GetSafeCollectionLayoutGuid( journeyFile, sceneFile ), themeLayoutFiles );
			ExtractAndAddThemeLayout( MainForm.CommunicationLayoutPackagePair, untrackedThemeDir, ThemeGuidController.GetSafeCommunicationLayoutGuid( journeyFile, sceneFile ), themeLayoutFiles );
			ExtractAndAddThemeLayout( MainForm.ConversationLayoutPackagePair, untrackedThemeDir, ThemeGuidController.GetSafeConversationLayoutGuid( journeyFile, sceneFile ), themeLayoutFiles );

			// Interaction layouts go into layoutData first, through indexer assignment. The theme
			// builders then use Dictionary.Add with the resource names, so a theme layout name
			// that matches an interaction name already present makes that Add throw.
			string targetPathName = Path.Combine(Application.StartupPath, "Layouts", learningJourneyName, sceneFile.Name + "AuthoredLayouts.txt");

			// Add the interaction specific layouts
			BuildInteractionSpecificLayoutData(learningJourneyName, logicDatabase, interactionManager, layoutData, definition2DData, stringBank, dependancyCollection);

			// Add in the theme specific layouts
			BuildThemeLayoutData(journeyFile, sceneFile, themeLayoutFiles, layoutData, definition2DData, stringBank, dependancyCollection);

			// Record any fonts
			foreach (KeyValuePair<Guid, LayoutFile> layoutFileEntry in themeLayoutFiles)
			{
				// Among the theme controls, only text boxes and thumbnail names carry a font here.
				// Other control types are passed over.
				LayoutFile layoutFile = layoutFileEntry.Value;
				foreach (LayoutControlFileData controlData in layoutFile.Data.LayoutControls)
				{
					if (controlData is LayoutTextBoxFileData)
					{
						LayoutTextBoxFileData textBoxData = (LayoutTextBoxFileData)controlData;
						fontHandler.AddFont(textBoxData.Font);
					}
					else if (controlData is LayoutThumbnailNameFileData)
					{
						LayoutThumbnailNameFileData thumbnailNameData = (LayoutThumbnailNameFileData)controlData;
						fontHandler.AddFont(thumbnailNameData.Font);
					}
				}
			}

			// Record any interaction fonts
			foreach (KeyValuePair<string, List<LayoutData>> layoutDataPair in layoutData)
			{
				// This walk covers every layout group, interaction and theme alike. It checks each
				// entity directly in a layout's EntityData for the three text entity types that
				// carry a font.
				foreach (LayoutData layoutDataEntry in layoutDataPair.Value)
				{
					foreach (LayoutEntityData entityData in layoutDataEntry.EntityData)
					{
						if (entityData is TextEntityData)
						{
							TextEntityData textEntityData = (TextEntityData)entityData;
							fontHandler.AddFont(textEntityData.Font);
						}
						else if (entityData is TextRectEntityData)
						{
							TextRectEntityData textRectEntityData = (TextRectEntityData)entityData;
							fontHandler.AddFont(textRectEntityData.Font);
						}
                        else if (entityData is TextInputEntityData)
                        {
                            TextInputEntityData textInputEntityData = (TextInputEntityData)entityData;
                            fontHandler.AddFont(textInputEntityData.Font);
                        }
					}
				}
			}

			// Write the layout data
			WriteLayoutData( layoutData, targetPathName );

			// The file is registered only after WriteLayoutData has returned, so an exception
			// during writing leaves it unregistered.
			dependancyCollection.AddDependantFile( targetPathName );
		}

        /// <summary>
        /// Unpacks a theme layout resource to "&lt;guid&gt;.layout" in the theme data folder, using
        /// the guid's default string form, and loads it into the map. A guid the package pair
        /// doesn't report is skipped silently. BuildThemeLayoutData's indexer lookup then throws
        /// KeyNotFoundException for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExtractAndAddThemeLayout(Dratavex.Resource.ResourcePackagePair packagePair, string themeDataDirectory, Guid resourceGuid, Dictionary<Guid, LayoutFile> themeLayoutFiles)
        {
            if (packagePair.ResourceExists(resourceGuid))
            {
                string layoutPathName = Path.Combine(themeDataDirectory, resourceGuid + ".layout");
                packagePair.ExtractResource(resourceGuid, layoutPathName, true);

                themeLayoutFiles.Add(resourceGuid, LayoutFile.Load(layoutPathName));
            }
        }

        /// <summary>
        /// Adds one layout group per theme kind, in the order collection, communication,
        /// conversation. It obtains each guid through the same ThemeGuidController calls used
        /// during extraction, so the lookups into layoutFiles line up with the entries that were
        /// added there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private static void BuildThemeLayoutData( LearningJourneyFile journeyFile, SceneFile sceneFile, Dictionary<Guid, LayoutFile> layoutFiles, Dictionary<string, List<LayoutData>> layoutData,
			Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			Guid collectionLayoutGuid = ThemeGuidController.GetSafeCollectionLayoutGuid( journeyFile, sceneFile );
			LayoutFile collectionLayoutFile = layoutFiles[collectionLayoutGuid];
            // The group key is the resource entry's name without its extension, so an entry named
            // Panel.layout becomes the key Panel.
            string collectionLayoutName = Path.GetFileNameWithoutExtension(MainForm.CollectionLayoutPackagePair.GetResourceEntry(collectionLayoutGuid).Name);
			List<LayoutData> collectionLayoutData = new List<LayoutData>();
			// The empty list is added to the dictionary before it is filled. The builder appends
			// to that same list object, so the dictionary sees the result.
			layoutData.Add( collectionLayoutName, collectionLayoutData);
			BuildCollectionLayoutData( collectionLayoutFile.Data, collectionLayoutData, definition2DData, stringBank, dependancyCollection );

			Guid communicationLayoutGuid = ThemeGuidController.GetSafeCommunicationLayoutGuid( journeyFile, sceneFile );
			LayoutFile communicationLayoutFile = layoutFiles[communicationLayoutGuid];
            string communicationLayoutName = Path.GetFileNameWithoutExtension(MainForm.CommunicationLayoutPackagePair.GetResourceEntry(communicationLayoutGuid).Name);
			List<LayoutData> communicationLayoutData = new List<LayoutData>();
			layoutData.Add( communicationLayoutName, communicationLayoutData );
			BuildCommunicationLayoutData( sceneFile, communicationLayoutFile.Data, communicationLayoutData, definition2DData, stringBank, dependancyCollection );

			Guid conversationLayoutGuid = ThemeGuidController.GetSafeConversationLayoutGuid( journeyFile, sceneFile );
			LayoutFile conversationLayoutFile = layoutFiles[conversationLayoutGuid];
            string conversationLayoutName = Path.GetFileNameWithoutExtension(MainForm.ConversationLayoutPackagePair.GetResourceEntry(conversationLayoutGuid).Name);
			List<LayoutData> conversationLayoutData = new List<LayoutData>();
            layoutData.Add(conversationLayoutName, conversationLayoutData);
            BuildConversationLayoutData(conversationLayoutFile.Data, conversationLayoutData, definition2DData, stringBank, dependancyCollection);
		}

        /// <summary>
        /// Builds one layout group per interaction referenced by a connected logic node. It
        /// dispatches on the type of the interaction's data, and data types not listed here produce
        /// no layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildInteractionSpecificLayoutData( string learningJourneyName, LogicDatabase logicDatabase, InteractionManager interactionManager, Dictionary<string, List<LayoutData>> layoutData,
			Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			// Build the interaction layouts
			foreach( LogicNode node in logicDatabase.ConnectedNodes )
			{
				// These defaults stay empty for any node that is not one of the three interaction
				// node types, and the Length check below then skips that node.
				string interactionName = "";
				string publishedInteractionName = "";
				if( node is SetInteractionNode )
				{
					SetInteractionNode setNode = (SetInteractionNode)node;
					interactionName = setNode.InteractionName;
					publishedInteractionName = setNode.PublishedInteractionName;
				}
				else if( node is StartInteractionNode )
				{
					StartInteractionNode startNode = (StartInteractionNode)node;
					interactionName = startNode.InteractionName;
					publishedInteractionName = startNode.PublishedInteractionName;
				}
				else if( node is InteractionControlNode )
				{
					InteractionControlNode controlNode = (InteractionControlNode)node;
					interactionName = controlNode.InteractionName;
					publishedInteractionName = controlNode.PublishedInteractionName;
				}

				if( interactionName.Length != 0 )
				{
					InteractionData dataFromName = interactionManager.InteractionData[interactionName];
					if( dataFromName is OptionListInteractionData )
					{
						OptionListInteractionData data = (OptionListInteractionData)dataFromName;
						// Several nodes can name the same interaction. The ContainsKey guard means
						// its layout is built only for the first of them.
						if( !layoutData.ContainsKey( interactionName ) )
						{
							BuildOptionListLayoutData( interactionName, data, learningJourneyName, layoutData, definition2DData, stringBank, dependancyCollection );
						}
					}
					else if( dataFromName is CheckListInteractionData )
					{
						CheckListInteractionData data = (CheckListInteractionData)dataFromName;
						if( !layoutData.ContainsKey( interactionName ) )
						{
							BuildCheckListLayoutData( interactionName, data, learningJourneyName, layoutData, definition2DData, stringBank, dependancyCollection );
						}
					}
					else if( dataFromName is LabelInteractionData )
					{
						LabelInteractionData data = (LabelInteractionData)dataFromName;
						if( !layoutData.ContainsKey( interactionName ) )
						{
							BuildLabelLayoutData( interactionName, data, learningJourneyName, layoutData, definition2DData, stringBank, dependancyCollection );
						}
					}
					else if( dataFromName is FreeformBranchInteractionData )
					{
						FreeformBranchInteractionData data = (FreeformBranchInteractionData)dataFromName;
						if( !layoutData.ContainsKey( interactionName ) )
						{
							BuildFreeformBranchLayoutData( interactionName, data, learningJourneyName, layoutData, definition2DData, stringBank, dependancyCollection );
						}
					}
					else if( dataFromName is MCQInteractionData )
					{
						MCQInteractionData data = (MCQInteractionData)dataFromName;
						if( !layoutData.ContainsKey( interactionName ) )
						{
							BuildMCQLayoutData( interactionName, data, learningJourneyName, layoutData, definition2DData, stringBank, dependancyCollection );
						}
					}
					else if( dataFromName is CustomInteractionData )
					{
						CustomInteractionData data = (CustomInteractionData)dataFromName;
						if( !layoutData.ContainsKey( interactionName ) )
						{
							BuildCustomLayoutData( interactionName, data, learningJourneyName, layoutData, definition2DData, stringBank, dependancyCollection );
						}
					}
				}
			}
		}

        /// <summary>
        /// Builds a single layout named &lt;interaction&gt;Layout from the interaction's layout
        /// controls. Controls of types not handled here are ignored without error, unlike the
        /// label, freeform and custom builders, which throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildOptionListLayoutData( string interactionName, OptionListInteractionData data, string learningJourneyName, Dictionary<string, List<LayoutData>> layoutData,
			Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			// Indexer assignment replaces any group already stored under this name, instead of
			// throwing as Add would.
			layoutData[interactionName] = new List<LayoutData>();
			LayoutData newLayoutDataEntry = new LayoutData();
			layoutData[interactionName].Add( newLayoutDataEntry );

			// For an interaction named Quiz1, the layout is written as Quiz1Layout.
			newLayoutDataEntry.Name = interactionName + "Layout";
			Dictionary<string, Guid> IDList = data.ControlIDs;
			List<LayoutControlFileData> controlData = data.LayoutData.LayoutControls;
			foreach( LayoutControlFileData control in controlData )
			{
				if( control is LayoutImageFileData )
				{
					LayoutImageFileData imageData = (LayoutImageFileData)control;
					// An image with an empty path produces no entity and adds no definition or
					// dependency.
					if( imageData.ImagePathName != "" )
					{
						DialogBoxEntityData dialogData = BuildDialogBoxDataFromImage( imageData, definition2DData, stringBank, dependancyCollection );
						// ContainsValue scans every guid in the control ID map. An image
						// registered there is renamed Background after it is built, and its
						// definition name stays as generated.
						if( IDList.ContainsValue( imageData.UID ) )
						{
							dialogData.Name = "Background";
						}
						else
						{
							// Only an image that is not in the control ID map, and whose name from
							// the string bank starts with CheckBox, is given a UserImage name.
							if( dialogData.Name.StartsWith( "CheckBox" ) )
							{
								dialogData.Name = stringBank.GetUniqueString( "UserImage" );
							}
						}
						newLayoutDataEntry.EntityData.Add( dialogData );
					}
				}
				else if( control is LayoutButtonFileData )
				{
					LayoutButtonFileData buttonData = (LayoutButtonFileData)control;
					if( buttonData.ImagePathName != "" )
					{
						newLayoutDataEntry.EntityData.Add( BuildDialogBoxDataFromButton( buttonData, definition2DData, stringBank, dependancyCollection ) );
					}
				}
				else if( control is LayoutCheckBoxFileData )
				{
					LayoutCheckBoxFileData checkBoxData = (LayoutCheckBoxFileData)control;
					if( checkBoxData.ImagePathName != "" )
					{
						// Register the actual check box
						DialogBoxEntityData checkBoxDialogData = BuildDialogBoxDataFromCheckBox( checkBoxData, definition2DData, stringBank, dependancyCollection );
						newLayoutDataEntry.EntityData.Add( checkBoxDialogData );

						// Register the interaction with any attached strings
						TextEntityData newStringData = new TextEntityData( checkBoxData.Name + "String", new Point( 0, 0 ), checkBoxDialogData.Size, new DratavexFont( DratavexFont.Type.Arial14 ), Color.White,
																		   false, Alignment.Type.Left, Alignment.Type.Top, Justification.Type.Left );
						// The text child takes the raw control name plus String, so CheckBox2 gets
						// CheckBox2String. It sits at (0,0) inside the box, uses the box's size,
						// and is drawn in white Arial14 aligned left and top.
						checkBoxDialogData.Children.Add( newStringData );
					}
				}
				else if( control is LayoutTextBoxFileData )
				{
					LayoutTextBoxFileData textData = (LayoutTextBoxFileData)control;
					// Text boxes are added whether or not anything else in the layout has an
					// image.
					newLayoutDataEntry.EntityData.Add( BuildTextRectDataFromTextBox( textData, definition2DData, stringBank, dependancyCollection ) );
				}
			}
		}

        /// <summary>
        /// Turns a check list into option list data with one set per item and one checkbox per set,
        /// then builds it with the option list builder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildCheckListLayoutData( string interactionName, CheckListInteractionData data, string learningJourneyName, Dictionary<string, List<LayoutData>> layoutData,
			Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			OptionListInteractionData optionListData = new OptionListInteractionData();
			int index = 0;
			foreach( CheckListItemData itemData in data.ItemData )
			{
				// Each set's correct index is the item's own position when the item is correct and
				// -1 otherwise. For items wrong, right, right the indices are -1, 1, 2.
				int correctAnswerIndex = -1;
				if( itemData.Correct )
				{
					correctAnswerIndex = index;
				}

				OptionListSetData setData = new OptionListSetData( itemData.TextGuid, correctAnswerIndex, 1 );
				CheckBoxData checkboxData = new CheckBoxData( false );
				// Any checkboxes the set constructor created are cleared, so each set ends up with
				// exactly one unchecked box.
				setData.CheckBoxes.Clear();
				setData.CheckBoxes.Add( checkboxData );
				optionListData.Sets.Add( setData );

				index++;
			}

			// A check list has one heading, so it becomes the single column heading of the option
			// list.
			optionListData.ColumnHeadingTextGuids.Add( data.HeadingTextGuid );
			optionListData.NumberAllowedWrong = data.IncorrectAnswersAllowed;
			optionListData.AllowUncheck = true;
			optionListData.TitleTextGuid = data.TitleTextGuid;
			optionListData.DescriptionTextGuid = data.DescriptionTextGuid;
			// The layout data and control IDs are the check list's own objects, so the Published
			// names written during the build are set on the check list's controls.
			optionListData.LayoutData = data.LayoutData;
			optionListData.ControlIDs = data.ControlIDs;
			BuildOptionListLayoutData( interactionName, optionListData, learningJourneyName, layoutData, definition2DData, stringBank, dependancyCollection );
		}

        /// <summary>
        /// Builds a layout named exactly after the interaction. Every control must be an image,
        /// button, label item, label slot or localised text box. Any other type throws and stops
        /// the publish.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildLabelLayoutData( string interactionName, LabelInteractionData data, string learningJourneyName, Dictionary<string, List<LayoutData>> layoutData,
			Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			layoutData[interactionName] = new List<LayoutData>();
			LayoutData newLayoutDataEntry = new LayoutData();
			layoutData[interactionName].Add( newLayoutDataEntry );

			newLayoutDataEntry.Name = interactionName;
			foreach( LayoutControlFileData control in data.LayoutData.LayoutControls )
			{
				if( control is LayoutImageFileData )
				{
					LayoutImageFileData imageData = (LayoutImageFileData)control;
					if( imageData.ImagePathName != "" )
					{
						newLayoutDataEntry.EntityData.Add( BuildDialogBoxDataFromImage( imageData, definition2DData, stringBank, dependancyCollection ) );
					}
				}
				else if( control is LayoutButtonFileData )
				{
					LayoutButtonFileData buttonData = (LayoutButtonFileData)control;
					if( buttonData.ImagePathName != "" )
					{
						// The button named ConfirmButton is always scaled to its bounds, whatever
						// its StretchToFit setting. Other buttons go through
						// BuildDialogBoxDataFromButton.
						if( buttonData.Name == "ConfirmButton" )
						{
							DialogBoxEntityData confirmDialogBox = new DialogBoxEntityData( buttonData.Name, buttonData.Bounds.Location, buttonData.Bounds.Size, stringBank.GetUniqueString( "ButtonImage" ) );
							// The DDS header gives the image size, and the scale is bounds divided
							// by image size. Bounds of 128x32 over a 256x64 image give 0.5 and
							// 0.5.
							Dratavex.Textures.DDSurfaceDesc2 testImageHeader = Dratavex.Textures.DDSFile.LoadHeader( Application.StartupPath + Path.DirectorySeparatorChar + buttonData.ImagePathName );
							float imageHeight = (float)testImageHeader.Height;
							float imageWidth = (float)testImageHeader.Width;
							definition2DData.Add( confirmDialogBox.DefinitionName, new DialogBoxDefinitionData( confirmDialogBox.DefinitionName, buttonData.ImagePathName, buttonData.HighlightImagePathName,
																												confirmDialogBox.Size.Width / imageWidth, confirmDialogBox.Size.Height / imageHeight ) );
							// Both the normal and the highlight image are registered as
							// dependencies, even when the highlight path is empty.
							dependancyCollection.AddDependantFile( Application.StartupPath + buttonData.ImagePathName );
							dependancyCollection.AddDependantFile( Application.StartupPath + buttonData.HighlightImagePathName );
							newLayoutDataEntry.EntityData.Add( confirmDialogBox );
						} else {
							newLayoutDataEntry.EntityData.Add( BuildDialogBoxDataFromButton( buttonData, definition2DData, stringBank, dependancyCollection ) );
						}
					}
				}
				else if( control is LayoutLabelItemFileData )
				{
					LayoutLabelItemFileData labelItemData = (LayoutLabelItemFileData)control;
					if( labelItemData.ImagePathName != "" )
					{
						newLayoutDataEntry.EntityData.Add( BuildDialogBoxDataFromLabelItem( labelItemData, definition2DData, stringBank, dependancyCollection ) );
					}
				}
				else if( control is LayoutLabelSlotFileData )
				{
					LayoutLabelSlotFileData labelSlotData = (LayoutLabelSlotFileData)control;
					// Label slots are added whatever their image path.
					// BuildDialogBoxDataFromLabelSlot handles both the empty and the non-empty
					// case.
					newLayoutDataEntry.EntityData.Add( BuildDialogBoxDataFromLabelSlot( labelSlotData, definition2DData, stringBank, dependancyCollection ) );
				}
				else if( control is LayoutLocalisedTextBoxFileData )
				{
					LayoutLocalisedTextBoxFileData textData = (LayoutLocalisedTextBoxFileData)control;
					newLayoutDataEntry.EntityData.Add( BuildTextRectDataFromLocalisedTextBox( textData, definition2DData, stringBank, dependancyCollection ) );
				}
				else
				{
					// Groups already stored in layoutData, and definitions already added, stay in
					// place when this throws.
					throw new ApplicationException( "Unrecognised control type during label layout publish" );
				}
			}

			// The second pass places the sprites of all label items after every dialog box, so
			// they are written after them. Each label item with an image therefore yields two
			// entities.
			foreach( LayoutControlFileData control in data.LayoutData.LayoutControls )
			{
				if( control is LayoutLabelItemFileData )
				{
					LayoutLabelItemFileData labelItemData = (LayoutLabelItemFileData)control;
					if( labelItemData.ImagePathName != "" )
					{
						newLayoutDataEntry.EntityData.Add( BuildSpriteDataFromLabelItem( labelItemData, stringBank, dependancyCollection ) );
					}
				}
			}
		}

        /// <summary>
        /// Builds a layout named after the interaction from images, localised text boxes and
        /// buttons. Every button with an image gets a numbered OptionString text child. Any other
        /// control type throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildFreeformBranchLayoutData( string interactionName, FreeformBranchInteractionData data, string learningJourneyName, Dictionary<string, List<LayoutData>> layoutData,
			Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			layoutData[interactionName] = new List<LayoutData>();
			LayoutData newLayoutDataEntry = new LayoutData();
			layoutData[interactionName].Add( newLayoutDataEntry );

			newLayoutDataEntry.Name = interactionName;
			int optionNumber = 0;
			foreach( LayoutControlFileData control in data.LayoutData.LayoutControls )
			{
				if( control is LayoutImageFileData )
				{
					LayoutImageFileData imageData = (LayoutImageFileData)control;
					if( imageData.ImagePathName != "" )
					{
						// An unnamed image, or one named like an option string, is replaced by a
						// copy named Image, so the entity name no longer starts with OptionString.
						if( imageData.Name == "" || imageData.Name.StartsWith( "OptionString" ) )
                        {
                            imageData = new LayoutImageFileData(imageData.UID, "Image", imageData.Mandatory, imageData.Bounds, imageData.ImagePathName);
                        }
						newLayoutDataEntry.EntityData.Add( BuildDialogBoxDataFromImage( imageData, definition2DData, stringBank, dependancyCollection ) );
					}
				}
				else if( control is LayoutLocalisedTextBoxFileData )
				{
					LayoutLocalisedTextBoxFileData textData = (LayoutLocalisedTextBoxFileData)control;
					newLayoutDataEntry.EntityData.Add( BuildTextRectDataFromLocalisedTextBox( textData, definition2DData, stringBank, dependancyCollection ) );
				}
				else if( control is LayoutButtonFileData )
				{
					LayoutButtonFileData buttonData = (LayoutButtonFileData)control;
					if( buttonData.ImagePathName != "" )
					{
                        if (buttonData.Name == "" || buttonData.Name.StartsWith("OptionString"))
                        {
							// The renamed copy receives the PublishedButtonName written by
							// BuildDialogBoxDataFromButton, and the original control in the
							// interaction data does not.
							buttonData = new LayoutButtonFileData( buttonData.UID, "OptionButton", buttonData.Mandatory, buttonData.Bounds, buttonData.ImagePathName,
																   buttonData.HighlightImagePathName, buttonData.StretchToFit );
                        }
						// The pre-increment starts numbering at 1. Three buttons with images get
						// OptionString1, OptionString2 and OptionString3, and buttons without an
						// image don't consume a number.
						TextEntityData textData = new TextEntityData( "OptionString" + ++optionNumber, new Point( 0, 0 ), new Size( 0, 0 ), new DratavexFont( DratavexFont.Type.Arial14 ), Color.White, false,
																	  Alignment.Type.Left, Alignment.Type.Top, Justification.Type.Centre );
						DialogBoxEntityData dialogBoxData = BuildDialogBoxDataFromButton( buttonData, definition2DData, stringBank, dependancyCollection );
						dialogBoxData.Children.Add( textData );
						newLayoutDataEntry.EntityData.Add( dialogBoxData );
					}
				}
				else
				{
					throw new ApplicationException( "Unrecognised control type during freeform branch layout publish" );
				}
			}
		}

        /// <summary>
        /// Like the freeform builder, but it accepts advanced images, text inputs and progress
        /// bars, and it keeps button names unchanged. Any other control type throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildCustomLayoutData( string interactionName, CustomInteractionData data, string learningJourneyName, Dictionary<string, List<LayoutData>> layoutData,
			Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			layoutData[interactionName] = new List<LayoutData>();
			LayoutData newLayoutDataEntry = new LayoutData();
			layoutData[interactionName].Add( newLayoutDataEntry );

			newLayoutDataEntry.Name = interactionName;
			int optionNumber = 0;
			foreach( LayoutControlFileData control in data.LayoutData.LayoutControls )
			{
				if( control is LayoutImageFileData )
				{
					LayoutImageFileData imageData = (LayoutImageFileData)control;
					if( imageData.ImagePathName != "" )
					{
						newLayoutDataEntry.EntityData.Add( BuildDialogBoxDataFromImage( imageData, definition2DData, stringBank, dependancyCollection ) );
					}
				}
				else if( control is LayoutAdvancedImageFileData )
				{
					LayoutAdvancedImageFileData imageData = (LayoutAdvancedImageFileData)control;
					if( imageData.ImagePathName != "" )
					{
						newLayoutDataEntry.EntityData.Add( BuildDialogBoxDataFromAdvancedImage( imageData, definition2DData, stringBank, dependancyCollection ) );
					}
				}
				else if( control is LayoutLocalisedTextBoxFileData )
				{
					LayoutLocalisedTextBoxFileData textData = (LayoutLocalisedTextBoxFileData)control;
					newLayoutDataEntry.EntityData.Add( BuildTextRectDataFromLocalisedTextBox( textData, definition2DData, stringBank, dependancyCollection ) );
				}
				else if( control is LayoutTextInputFileData )
				{
					LayoutTextInputFileData textInputData = (LayoutTextInputFileData)control;
					newLayoutDataEntry.EntityData.Add( BuildTextInputDataFromTextInput( textInputData, definition2DData, stringBank, dependancyCollection ) );
				}
				else if( control is LayoutButtonFileData )
				{
					LayoutButtonFileData buttonData = (LayoutButtonFileData)control;
					if( buttonData.ImagePathName != "" )
					{
						// Numbering runs only over buttons that have an image. The first such
						// button's child is OptionString1.
						TextEntityData textData = new TextEntityData( "OptionString" + ++optionNumber, new Point( 0, 0 ), new Size( 0, 0 ), new DratavexFont( DratavexFont.Type.Arial14 ), Color.White, false,
																	  Alignment.Type.Left, Alignment.Type.Top, Justification.Type.Centre );
						DialogBoxEntityData dialogBoxData = BuildDialogBoxDataFromButton( buttonData, definition2DData, stringBank, dependancyCollection );
						dialogBoxData.Children.Add( textData );
						newLayoutDataEntry.EntityData.Add( dialogBoxData );
					}
				}
				else if( control is LayoutProgressBarFileData )
				{
					LayoutProgressBarFileData progressBarData = (LayoutProgressBarFileData)control;
					// Progress bars are added whatever their image path, and the path is
					// registered as a dependency as it stands.
					ProgressBarEntityData progressBarEntity = BuildEntityFromProgressBarData( progressBarData, stringBank, dependancyCollection );
					newLayoutDataEntry.EntityData.Add( progressBarEntity );
				}
				else
				{
					// Groups already stored in layoutData, and definitions already added, stay in
					// place when this throws.
					throw new ApplicationException( "Unrecognised control type during custom layout publish" );
				}
			}
		}

        /// <summary>
        /// Builds a single layout named &lt;interaction&gt;Layout. Buttons become button entities
        /// rather than dialog boxes. The thumbnail and display name are kept only when they are the
        /// controls listed in the ID map.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildMCQLayoutData( string interactionName, MCQInteractionData data, string learningJourneyName, Dictionary<string, List<LayoutData>> layoutData,
			Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			layoutData[interactionName] = new List<LayoutData>();
			LayoutData newLayoutDataEntry = new LayoutData();
			layoutData[interactionName].Add( newLayoutDataEntry );

			newLayoutDataEntry.Name = interactionName + "Layout";

			// Add common per-control visuals
			Dictionary<string, Guid> IDList = data.ControlIDs;
			List<LayoutControlFileData> controlData = data.LayoutData.LayoutControls;
			foreach( LayoutControlFileData control in controlData )
			{
				if( control is LayoutImageFileData )
				{
					LayoutImageFileData imageData = (LayoutImageFileData)control;
					if( imageData.ImagePathName != "" )
					{
						DialogBoxEntityData dialogData = BuildDialogBoxDataFromImage( imageData, definition2DData, stringBank, dependancyCollection );
						if( IDList.ContainsValue( imageData.UID ) )
						{
							dialogData.Name = "Background";
						}
						else
						{
							// Unlike the option list builder, every image that is not in the
							// control ID map is renamed to a UserImage name, whatever it was
							// called before.
							dialogData.Name = stringBank.GetUniqueString( "UserImage" );
						}
						newLayoutDataEntry.EntityData.Add( dialogData );
					}
				}
				else if( control is LayoutThumbnailFileData )
				{
					LayoutThumbnailFileData thumbnailData = (LayoutThumbnailFileData)control;
					// The Dictionary indexer throws KeyNotFoundException if the ID map has no
					// Thumbnail entry. A thumbnail whose UID differs from that entry is dropped.
					if( IDList["Thumbnail"] == thumbnailData.UID )
					{
						SpriteEntityData spriteData = BuildSpriteDataFromThumbnail( thumbnailData, definition2DData, stringBank );
						newLayoutDataEntry.EntityData.Add( spriteData );
					}
				}
				else if( control is LayoutThumbnailNameFileData )
				{
					LayoutThumbnailNameFileData thumbnailNameData = (LayoutThumbnailNameFileData)control;
					if( IDList["DisplayName"] == thumbnailNameData.UID )
					{
						newLayoutDataEntry.EntityData.Add( BuildTextDataFromThumbnailName( thumbnailNameData, definition2DData, stringBank ) );
					}
				}
				else if( control is LayoutButtonFileData )
				{
					LayoutButtonFileData buttonData = (LayoutButtonFileData)control;
					// Buttons are added without checking for an image path. The entity's name is
					// overwritten with the raw control name after it is listed, and the control's
					// PublishedButtonName keeps the name from the string bank.
					ButtonEntityData buttonEntity = BuildButtonEntityFromLayoutButton( buttonData, stringBank, dependancyCollection );
					newLayoutDataEntry.EntityData.Add( buttonEntity );
					buttonEntity.Name = buttonData.Name;
				}
				else if( control is LayoutTextBoxFileData )
				{
					LayoutTextBoxFileData textData = (LayoutTextBoxFileData)control;
					// As with buttons, the written entity uses the raw control name, while
					// PublishedTextRectName on the control keeps the string-bank name.
					TextRectEntityData textEntity = BuildTextRectDataFromTextBox( textData, definition2DData, stringBank, dependancyCollection );
					newLayoutDataEntry.EntityData.Add( textEntity );
					textEntity.Name = textData.Name;
				}
			}
		}

        /// <summary>
        /// Returns the first control whose Name equals the given string and throws if none does.
        /// Callers cast the result, so a control of the wrong type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static LayoutControlFileData GetNamedLayoutControl( string controlFileData, LayoutFileData layoutFileData )
		{
			foreach( LayoutControlFileData layoutControlFileData in layoutFileData.LayoutControls )
			{
				if( layoutControlFileData.Name == controlFileData )
				{
					return layoutControlFileData;
				}
			}

			throw new ApplicationException( "Unrecognised control name" );
		}

        /// <summary>
        /// Produces up to three layouts, in this order: the panel, the back button when shown, then
        /// the text. Non-mandatory controls fill the panel. Mandatory controls are placed only when
        /// they are looked up by name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildCommunicationLayoutData( SceneFile sceneFile, LayoutFileData layoutFileData, List<LayoutData> layoutData, Dictionary<string, Definition2DData> definition2DData,
			StringBank stringBank, DependencyCollection dependancyCollection )
		{
			LayoutData commPanelLayout = new LayoutData();
			commPanelLayout.Name = stringBank.GetUniqueString( "CommsPanel" );
			foreach( LayoutControlFileData control in layoutFileData.LayoutControls )
			{
				if( !control.Mandatory )
				{
					BuildLayoutEntityDataFromControl( control, definition2DData, stringBank, dependancyCollection, commPanelLayout.EntityData );
				}
			}

			// The next button is fetched by name, so it is added even though it is mandatory and
			// was skipped in the loop above.
			LayoutButtonFileData nextButtonData = (LayoutButtonFileData)GetNamedLayoutControl( "NextButton", layoutFileData );
			commPanelLayout.EntityData.Add( BuildDialogBoxDataFromButton( nextButtonData, definition2DData, stringBank, dependancyCollection ) );

			bool showBackButton = false;
			// The back button is shown only if a mandatory control named BackButton exists and the
			// scene asks for it. Either condition alone is not enough.
			foreach( LayoutControlFileData control in layoutFileData.LayoutControls )
			{
				if( control.Mandatory && control.Name == "BackButton" )
				{
					showBackButton = true;
				}
			}
			showBackButton = showBackButton && sceneFile.ShowCommunicationBackButton;

			// It stays null when the button isn't shown. The same flag guards the add below, so a
			// null is never listed.
			LayoutData commBackButtonLayout = null;
			if( showBackButton )
			{
				commBackButtonLayout = new LayoutData();
				commBackButtonLayout.Name = stringBank.GetUniqueString( "CommsBackButton" );

				LayoutButtonFileData backButtonData = (LayoutButtonFileData)GetNamedLayoutControl( "BackButton", layoutFileData );
				commBackButtonLayout.EntityData.Add( BuildDialogBoxDataFromButton( backButtonData, definition2DData, stringBank, dependancyCollection ) );
			}

			LayoutData commTextLayout = new LayoutData();
			commTextLayout.Name = stringBank.GetUniqueString( "CommsText" );
			LayoutTextBoxFileData textBoxData = (LayoutTextBoxFileData)GetNamedLayoutControl( "CommunicationText", layoutFileData );
			commTextLayout.EntityData.Add( BuildTextRectDataFromTextBox( textBoxData, definition2DData, stringBank, dependancyCollection ) );

			layoutData.Add( commPanelLayout );
			if( showBackButton )
			{
				layoutData.Add( commBackButtonLayout );
			}
			layoutData.Add( commTextLayout );
		}

        /// <summary>
        /// Produces three layouts in order: the panel with its non-mandatory controls and next
        /// button, the thumbnail with its display name, and the text. The controls named
        /// NextButton, Thumbnail, DisplayName and Text must exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildConversationLayoutData( LayoutFileData layoutFileData, List<LayoutData> layoutData, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank,
			DependencyCollection dependancyCollection )
		{
			LayoutData convPanelLayout = new LayoutData();
			convPanelLayout.Name = stringBank.GetUniqueString( "ConversationPanel" );
			foreach( LayoutControlFileData control in layoutFileData.LayoutControls )
			{
				if( !control.Mandatory )
				{
					BuildLayoutEntityDataFromControl( control, definition2DData, stringBank, dependancyCollection, convPanelLayout.EntityData );
				}
			}

			LayoutButtonFileData nextButtonData = (LayoutButtonFileData)GetNamedLayoutControl( "NextButton", layoutFileData );
			convPanelLayout.EntityData.Add( BuildDialogBoxDataFromButton( nextButtonData, definition2DData, stringBank, dependancyCollection ) );

			LayoutData thumbnailTextLayout = new LayoutData();
			thumbnailTextLayout.Name = stringBank.GetUniqueString( "ThumbnailText" );
			LayoutThumbnailFileData thumbnailData = (LayoutThumbnailFileData)GetNamedLayoutControl( "Thumbnail", layoutFileData );
			thumbnailTextLayout.EntityData.Add( BuildSpriteDataFromThumbnail( thumbnailData, definition2DData, stringBank ) );
			LayoutThumbnailNameFileData thumbnailNameData = (LayoutThumbnailNameFileData)GetNamedLayoutControl( "DisplayName", layoutFileData );
			thumbnailTextLayout.EntityData.Add( BuildTextDataFromThumbnailName( thumbnailNameData, definition2DData, stringBank ) );

			LayoutData convTextLayout = new LayoutData();
			convTextLayout.Name = stringBank.GetUniqueString( "ConversationText" );
			LayoutTextBoxFileData textBoxData = (LayoutTextBoxFileData)GetNamedLayoutControl( "Text", layoutFileData );
			convTextLayout.EntityData.Add( BuildTextRectDataFromTextBox( textBoxData, definition2DData, stringBank, dependancyCollection ) );

			layoutData.Add( convPanelLayout );
			layoutData.Add( thumbnailTextLayout );
			layoutData.Add( convTextLayout );
		}

        /// <summary>
        /// Produces the panel, an option button layout and a description text layout. The panel
        /// also holds the next button, thumbnail and display name. The controls named
        /// OptionButton1, OptionButton2 and their Text partners must exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildCollectionLayoutData( LayoutFileData layoutFileData, List<LayoutData> layoutData, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank,
			DependencyCollection dependancyCollection )
		{
			LayoutData collPanelLayout = new LayoutData();
			collPanelLayout.Name = stringBank.GetUniqueString( "CollectionPanel" );
			foreach( LayoutControlFileData control in layoutFileData.LayoutControls )
			{
				if( !control.Mandatory )
				{
					BuildLayoutEntityDataFromControl( control, definition2DData, stringBank, dependancyCollection, collPanelLayout.EntityData );
				}
			}

			LayoutButtonFileData nextButtonData = (LayoutButtonFileData)GetNamedLayoutControl( "NextButton", layoutFileData );
			collPanelLayout.EntityData.Add( BuildDialogBoxDataFromButton( nextButtonData, definition2DData, stringBank, dependancyCollection ) );

			LayoutThumbnailFileData thumbnailData = (LayoutThumbnailFileData)GetNamedLayoutControl( "Thumbnail", layoutFileData );
			collPanelLayout.EntityData.Add( BuildSpriteDataFromThumbnail( thumbnailData, definition2DData, stringBank ) );
			LayoutThumbnailNameFileData thumbnailNameData = (LayoutThumbnailNameFileData)GetNamedLayoutControl( "DisplayName", layoutFileData );
			collPanelLayout.EntityData.Add( BuildTextDataFromThumbnailName( thumbnailNameData, definition2DData, stringBank ) );

			LayoutData collButtonLayout = new LayoutData();
			collButtonLayout.Name = stringBank.GetUniqueString( "CollectionButtons" );
			LayoutButtonFileData button1Data = (LayoutButtonFileData)GetNamedLayoutControl( "OptionButton1", layoutFileData );
			DialogBoxEntityData dialogBox1 = BuildDialogBoxDataFromButton( button1Data, definition2DData, stringBank, dependancyCollection );
			// Both option buttons are marked OptionalParent, and their text children are marked
			// Optional.
			dialogBox1.OptionalParent = true;
			collButtonLayout.EntityData.Add( dialogBox1 );
			LayoutButtonFileData button2Data = (LayoutButtonFileData)GetNamedLayoutControl( "OptionButton2", layoutFileData );
			DialogBoxEntityData dialogBox2 = BuildDialogBoxDataFromButton( button2Data, definition2DData, stringBank, dependancyCollection );
			dialogBox2.OptionalParent = true;
			collButtonLayout.EntityData.Add( dialogBox2 );

			LayoutTextBoxFileData button1TextData = (LayoutTextBoxFileData)GetNamedLayoutControl( "OptionButton1Text", layoutFileData );
			TextRectEntityData option1String = BuildTextRectDataFromTextBox( button1TextData, definition2DData, stringBank, dependancyCollection );
			// Each text child's translation becomes relative to its button. Text at (110,210)
			// under a button at (100,200) becomes (10,10).
			option1String.Translation = new Point( option1String.Translation.X - dialogBox1.Translation.X, option1String.Translation.Y - dialogBox1.Translation.Y );
			option1String.Optional = true;
			dialogBox1.Children.Add( option1String );
			LayoutTextBoxFileData button2TextData = (LayoutTextBoxFileData)GetNamedLayoutControl( "OptionButton2Text", layoutFileData );
			TextRectEntityData option2String = BuildTextRectDataFromTextBox( button2TextData, definition2DData, stringBank, dependancyCollection );
			option2String.Optional = true;
			option2String.Translation = new Point( option2String.Translation.X - dialogBox2.Translation.X, option2String.Translation.Y - dialogBox2.Translation.Y );
			dialogBox2.Children.Add( option2String );

			LayoutData collTextLayout = new LayoutData();
			collTextLayout.Name = stringBank.GetUniqueString( "ObjectDescriptionText" );
			LayoutTextBoxFileData textBoxData = (LayoutTextBoxFileData)GetNamedLayoutControl( "Text", layoutFileData );
			collTextLayout.EntityData.Add( BuildTextRectDataFromTextBox( textBoxData, definition2DData, stringBank, dependancyCollection ) );

			layoutData.Add( collPanelLayout );
			layoutData.Add( collButtonLayout );
			layoutData.Add( collTextLayout );
		}

        /// <summary>
        /// Builds a dialog box for a button and registers its definition and both images. It writes
        /// the generated entity name back to the button as PublishedButtonName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DialogBoxEntityData BuildDialogBoxDataFromButton( LayoutButtonFileData button, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			string specificName = stringBank.GetUniqueString( button.Name );
			DialogBoxEntityData buttonData = new DialogBoxEntityData( specificName, button.Bounds.Location, button.Bounds.Size, stringBank.GetUniqueString( "ButtonImage" ) );
			button.PublishedButtonName = specificName;
			// Stretched buttons get a definition with no scale. Otherwise the DDS header is read
			// to compute the scale.
			if( button.StretchToFit )
			{
				definition2DData.Add(buttonData.DefinitionName, new DialogBoxDefinitionData(buttonData.DefinitionName, button.ImagePathName, button.HighlightImagePathName));
			}
			else
			{
				// The path is StartupPath with ImagePathName appended directly, with no separator
				// added. Bounds of 64x32 over a 128x128 image give scales 0.5 and 0.25. The float
				// casts avoid integer division.
				Dratavex.Textures.DDSurfaceDesc2 buttonImageHeader = Dratavex.Textures.DDSFile.LoadHeader( Application.StartupPath + button.ImagePathName );
				definition2DData.Add(buttonData.DefinitionName, new DialogBoxDefinitionData(buttonData.DefinitionName, button.ImagePathName, button.HighlightImagePathName,
																							(float)button.Bounds.Width / (float)buttonImageHeader.Width,
																							(float)button.Bounds.Height / (float)buttonImageHeader.Height));
			}
			// Both paths are registered even when the highlight path is empty.
			dependancyCollection.AddDependantFile( Application.StartupPath + button.ImagePathName );
			dependancyCollection.AddDependantFile( Application.StartupPath + button.HighlightImagePathName );
			return buttonData;
		}

        /// <summary>
        /// Builds a check box as a dialog box, with an unscaled definition and no highlight, plus a
        /// child sprite for the checked image. It records the box name, the child sprite name and
        /// the sprite definition name on the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DialogBoxEntityData BuildDialogBoxDataFromCheckBox( LayoutCheckBoxFileData checkBox, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			string specificName = stringBank.GetUniqueString( checkBox.Name );
			DialogBoxEntityData buttonData = new DialogBoxEntityData( specificName, checkBox.Bounds.Location, checkBox.Bounds.Size, stringBank.GetUniqueString( "CheckBoxImage" ) );
			checkBox.PublishedCheckBoxName = specificName;
			definition2DData.Add( buttonData.DefinitionName, new DialogBoxDefinitionData( buttonData.DefinitionName, checkBox.ImagePathName, "", 1.0f, 1.0f ) );

			string selectedImageDefinitionName = stringBank.GetUniqueString( "CheckBoxSelectSprite" );
			// Removing CheckBox from the control name gives the child's name, so CheckBox3 yields
			// CheckBoxSelect3.
			string selectedImageName = "CheckBoxSelect" + checkBox.Name.Replace( "CheckBox", "" );
			SpriteEntityData checkBoxSelectedImage = new SpriteEntityData( selectedImageName, new Point( 0, 0 ), buttonData.Size );
			definition2DData.Add( selectedImageDefinitionName, new SpriteDefinitionData( selectedImageDefinitionName, checkBox.CheckedImagePathName ) );
			checkBox.PublishedCheckBoxSelectName = selectedImageName;
			checkBox.PublishedSpriteName = selectedImageDefinitionName;
			// The checked sprite sits at (0,0) and has the box's size, so it covers the box.
			buttonData.Children.Add( checkBoxSelectedImage );

			dependancyCollection.AddDependantFile( Application.StartupPath + checkBox.ImagePathName );
			dependancyCollection.AddDependantFile( Application.StartupPath + checkBox.CheckedImagePathName );

			return buttonData;
		}

        /// <summary>
        /// Builds a dialog box for an image. The definition name comes from the string bank under
        /// Image, and the image file is registered as a dependency.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DialogBoxEntityData BuildDialogBoxDataFromImage( LayoutImageFileData image, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			DialogBoxEntityData imageData = new DialogBoxEntityData( stringBank.GetUniqueString( image.Name ), image.Bounds.Location, image.Bounds.Size, stringBank.GetUniqueString( "Image" ) );
			if( image.StretchImage )
			{
				definition2DData.Add( imageData.DefinitionName, new DialogBoxDefinitionData( imageData.DefinitionName, image.ImagePathName, "" ) );
			}
			else
			{
				Dratavex.Textures.DDSurfaceDesc2 imageHeader = Dratavex.Textures.DDSFile.LoadHeader( Application.StartupPath + image.ImagePathName );
				// The width is cast before dividing, so the scale is a float. A 100-wide entity
				// over a 200-wide image gives 0.5.
				definition2DData.Add( imageData.DefinitionName, new DialogBoxDefinitionData( imageData.DefinitionName, image.ImagePathName, "", (float)imageData.Size.Width/imageHeader.Width, (float)imageData.Size.Height/imageHeader.Height ) );
			}
			dependancyCollection.AddDependantFile( Application.StartupPath + image.ImagePathName );
			return imageData;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DialogBoxEntityData BuildDialogBoxDataFromAdvancedImage( LayoutAdvancedImageFileData image, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			// Texture coordinates, widths and heights come straight from the control. No DDS
			// header is read.
			DialogBoxEntityData imageData = new DialogBoxEntityData( stringBank.GetUniqueString( image.Name ), image.Bounds.Location, image.Bounds.Size, stringBank.GetUniqueString( "Image" ) );
			definition2DData.Add( imageData.DefinitionName, new DialogBoxDefinitionData( imageData.DefinitionName, image.ImagePathName, image.HighlightImagePathName, image.TextureCoords, image.HighLightTextureCoords, image.Widths, image.Heights ) );
			dependancyCollection.AddDependantFile( Application.StartupPath + image.ImagePathName );
			// Unlike buttons, an empty highlight path is not registered.
			if( image.HighlightImagePathName != "" )
			{
				dependancyCollection.AddDependantFile( Application.StartupPath + image.HighlightImagePathName );
			}
			return imageData;
		}

        /// <summary>
        /// Returns a background box at the item's bounds that holds a selection slot child at
        /// (0,0). It also adds a sprite definition for the item's image, under the name stored in
        /// PublishedImageName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DialogBoxEntityData BuildDialogBoxDataFromLabelItem( LayoutLabelItemFileData labelItem, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			labelItem.PublishedImageName = stringBank.GetUniqueString( "LabelItemImage1" );
			labelItem.PublishedDialogBoxName = stringBank.GetUniqueString( "SelectionSlot1" );

			DialogBoxEntityData dragSlotData = new DialogBoxEntityData( labelItem.PublishedDialogBoxName, new Point( 0, 0 ), labelItem.Bounds.Size, "SelectionSlot" );
			string backgroundImageName = stringBank.GetUniqueString( "SelectionSlotBackground1" );
			DialogBoxEntityData backgroundImage = new DialogBoxEntityData( backgroundImageName, labelItem.Bounds.Location, labelItem.Bounds.Size, "SelectionSlotBackground" );
			backgroundImage.Children.Add( dragSlotData );

			// The shared SelectionSlot definition is added once per publish. Its coordinate
			// fractions are 5/16, 6/16 and 5/16, which are 0.3125, 0.375 and 0.3125 and sum to 1.
			if( !definition2DData.ContainsKey( "SelectionSlot" ) )
			{
				float imageWidth = 16;
				float imageHeight = 16;
				float[] textureCoordsX = new float[] { 5 / imageWidth, (imageWidth - 10) / imageWidth, 5 / imageWidth };
				float[] textureCoordsY = new float[] { 5 / imageHeight, (imageHeight - 10) / imageHeight, 5 / imageHeight };
				definition2DData.Add( "SelectionSlot", new DialogBoxDefinitionData( "SelectionSlot", "Common/Label/Blank", "Common/Label/SimpleBlackOutlineHighlight", textureCoordsX, textureCoordsY ) );
				dependancyCollection.AddDependantFile( Application.StartupPath + "/Textures/Common/Label/Blank.dds" );
				dependancyCollection.AddDependantFile( Application.StartupPath + "/Textures/Common/Label/SimpleBlackOutlineHighlight.dds" );
			}

			// The shared background definition uses the same fractions, has no highlight and is
			// also added only once.
			if( !definition2DData.ContainsKey( "SelectionSlotBackground" ) )
			{
				float imageWidth = 16;
				float imageHeight = 16;
				float[] textureCoordsX = new float[] { 5 / imageWidth, (imageWidth - 10) / imageWidth, 5 / imageWidth };
				float[] textureCoordsY = new float[] { 5 / imageHeight, (imageHeight - 10) / imageHeight, 5 / imageHeight };
				definition2DData.Add( "SelectionSlotBackground", new DialogBoxDefinitionData( "SelectionSlotBackground", "Common/Label/SimpleBlack", @"", textureCoordsX, textureCoordsY ) );
				dependancyCollection.AddDependantFile( Application.StartupPath + "/Textures/Common/Label/SimpleBlack.dds" );
			}

			// Dictionary.Add throws if the name stored in PublishedImageName is already a
			// definition key.
			definition2DData.Add( labelItem.PublishedImageName, new SpriteDefinitionData( labelItem.PublishedImageName, labelItem.ImagePathName ) );
			dependancyCollection.AddDependantFile( Application.StartupPath + labelItem.ImagePathName );
			return backgroundImage;
		}

        /// <summary>
        /// Returns the slot alone at the control's location when there is no image. Otherwise it
        /// returns a background box at that location, holding the slot at (0,0).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DialogBoxEntityData BuildDialogBoxDataFromLabelSlot( LayoutLabelSlotFileData labelSlot, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			Point labelSlotPosition = Point.Empty;
			Point labelSlotBackgroundPosition = Point.Empty;
			// With an empty path the slot takes the bounds location, and the background position
			// stays at Point.Empty unused. With a path, the two positions swap roles.
			if( labelSlot.ImagePathName == "" )
			{
				labelSlotPosition = labelSlot.Bounds.Location;
			}
			else
			{
				labelSlotBackgroundPosition = labelSlot.Bounds.Location;
			}

			labelSlot.PublishedDialogBoxName = stringBank.GetUniqueString( "LabelSlot1" );
			DialogBoxEntityData dragSlotData = new DialogBoxEntityData( labelSlot.PublishedDialogBoxName, labelSlotPosition, labelSlot.Bounds.Size, "LabelSlot" );

			// As with the selection slot, the shared LabelSlot definition is added only the first
			// time and reuses the same 5/16, 6/16, 5/16 fractions.
			if( !definition2DData.ContainsKey( "LabelSlot" ) )
			{
				float imageWidth = 16;
				float imageHeight = 16;
				float[] textureCoordsX = new float[] { 5 / imageWidth, (imageWidth - 10) / imageWidth, 5 / imageWidth };
				float[] textureCoordsY = new float[] { 5 / imageHeight, (imageHeight - 10) / imageHeight, 5 / imageHeight };
				definition2DData.Add( "LabelSlot", new DialogBoxDefinitionData( "LabelSlot", "Common/Label/Blank", "Common/Label/SimpleBlackOutlineHighlight", textureCoordsX, textureCoordsY ) );
				dependancyCollection.AddDependantFile( Application.StartupPath + "/Textures/Common/Label/Blank.dds" );
				dependancyCollection.AddDependantFile( Application.StartupPath + "/Textures/Common/Label/SimpleBlackOutlineHighlight.dds" );
			}

			if( labelSlot.ImagePathName != "" )
			{
				DialogBoxEntityData backgroundImage = new DialogBoxEntityData( stringBank.GetUniqueString( labelSlot.Name + "Background" ), labelSlotBackgroundPosition, labelSlot.Bounds.Size, stringBank.GetUniqueString( "LabelSlotBackground" ) );
				definition2DData.Add( backgroundImage.DefinitionName, new DialogBoxDefinitionData( backgroundImage.DefinitionName, labelSlot.ImagePathName, "", 1.0f, 1.0f ) );
				dependancyCollection.AddDependantFile( Application.StartupPath + labelSlot.ImagePathName );
				backgroundImage.Children.Add( dragSlotData );
				// The background now holds the slot, so the returned entity is the outer box.
				dragSlotData = backgroundImage;
			}

			return dragSlotData;
		}

        /// <summary>
        /// Copies the text box's bounds, font, colour, shadow, alignment and justification into a
        /// text rect. It records the new name on the control and adds no definition or dependency.
        /// The font is registered later by CreateAuthoredLayoutFile's walk over layoutData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static TextRectEntityData BuildTextRectDataFromTextBox( LayoutTextBoxFileData textBox, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			textBox.PublishedTextRectName = stringBank.GetUniqueString( "TextRect1" );
			TextRectEntityData textData = new TextRectEntityData( textBox.PublishedTextRectName, textBox.Bounds.Location, textBox.Bounds.Size,
																  textBox.Font, textBox.Color, textBox.Shadow,
																  textBox.XAlignment, textBox.YAlignment, textBox.TextJustification );
			return textData;
		}

        /// <summary>
        /// Same as the plain text box builder, applied to a localised text box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static TextRectEntityData BuildTextRectDataFromLocalisedTextBox( LayoutLocalisedTextBoxFileData textBox, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			textBox.PublishedTextRectName = stringBank.GetUniqueString( "TextRect1" );
			TextRectEntityData textData = new TextRectEntityData( textBox.PublishedTextRectName, textBox.Bounds.Location, textBox.Bounds.Size, textBox.Font, textBox.Color, textBox.Shadow,
																  textBox.XAlignment, textBox.YAlignment, textBox.TextJustification );
			return textData;
		}

        /// <summary>
        /// Adds the maximum length and cursor flash frequency to the text settings. The name is
        /// recorded on the control as PublishedTextInputName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static TextInputEntityData BuildTextInputDataFromTextInput( LayoutTextInputFileData textInput, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
            textInput.PublishedTextInputName = stringBank.GetUniqueString("TextInput1");
            TextInputEntityData textInputData = new TextInputEntityData(textInput.PublishedTextInputName, textInput.Bounds.Location, textInput.Bounds.Size, textInput.Font, textInput.Color, textInput.Shadow, textInput.XAlignment, textInput.YAlignment, textInput.MaxLength, textInput.CursorFlashFrequency);
			return textInputData;
		}

        /// <summary>
        /// Passes the image path, orientation and value range straight to the entity, and registers
        /// the image as a dependency.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ProgressBarEntityData BuildEntityFromProgressBarData(LayoutProgressBarFileData data, StringBank stringBank, DependencyCollection dependancyCollection)
		{
			data.PublishedName = stringBank.GetUniqueString(data.Name);

			ProgressBarEntityData entity = new ProgressBarEntityData(data.PublishedName, data.Bounds.Location, data.Bounds.Size, data.ImagePathName, data.Orientation, data.Minimum, data.Maximum);
			dependancyCollection.AddDependantFile(Application.StartupPath + data.ImagePathName);
			return entity;
		}

        /// <summary>
        /// Records the new name on the control and registers both images. Unlike the dialog box
        /// path, no definition entry or scale is created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ButtonEntityData BuildButtonEntityFromLayoutButton(LayoutButtonFileData data, StringBank stringBank, DependencyCollection dependancyCollection)
		{
			data.PublishedButtonName = stringBank.GetUniqueString(data.Name);
			ButtonEntityData buttonEntity = new ButtonEntityData(data.PublishedButtonName, data.Bounds.Location, data.Bounds.Size, data.ImagePathName, data.HighlightImagePathName);
			dependancyCollection.AddDependantFile(Application.StartupPath + data.ImagePathName);
			dependancyCollection.AddDependantFile(Application.StartupPath + data.HighlightImagePathName);
			return buttonEntity;
		}

        /// <summary>
        /// Uses the control's raw name rather than one from the string bank, and registers no
        /// definition or dependency.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SpriteEntityData BuildSpriteDataFromThumbnail( LayoutThumbnailFileData thumbnail, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank )
		{
			SpriteEntityData spriteData = new SpriteEntityData( thumbnail.Name, thumbnail.Bounds.Location, thumbnail.Bounds.Size );
			return spriteData;
		}

        /// <summary>
        /// The sprite is created from its name alone, with no position or size. The name is
        /// recorded on the label item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SpriteEntityData BuildSpriteDataFromLabelItem( LayoutLabelItemFileData labelItem, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			labelItem.PublishedSpriteName = stringBank.GetUniqueString( "LabelSprite1" );
			SpriteEntityData spriteData = new SpriteEntityData( labelItem.PublishedSpriteName );
			return spriteData;
		}

        /// <summary>
        /// Alignment is always centred horizontally and bottom aligned vertically, whatever the
        /// control specifies, and the raw control name is kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static TextRectEntityData BuildTextDataFromThumbnailName( LayoutThumbnailNameFileData thumbnailName, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank )
		{
			TextRectEntityData textData = new TextRectEntityData( thumbnailName.Name, thumbnailName.Bounds.Location, thumbnailName.Bounds.Size, thumbnailName.Font, thumbnailName.Color,
																  thumbnailName.Shadow, Alignment.Type.Centre, Alignment.Type.Bottom, thumbnailName.TextJustification );
			return textData;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BuildLayoutEntityDataFromControl( LayoutControlFileData control, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection, List<LayoutEntityData> layoutEntityData )
		{
			// The result is appended only when the other overload returns an entity.
			LayoutEntityData entityData = BuildLayoutEntityDataFromControl( control, definition2DData, stringBank, dependancyCollection );
			if( entityData != null )
			{
				layoutEntityData.Add( entityData );
			}
		}

        /// <summary>
        /// Maps one theme control to an entity. It throws for types it doesn't handle, and it
        /// returns null for a button, image or advanced image with no image path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LayoutEntityData BuildLayoutEntityDataFromControl( LayoutControlFileData control, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
		{
			if( control is LayoutButtonFileData )
			{
				LayoutButtonFileData button = (LayoutButtonFileData)control;
				if( button.ImagePathName != "" )
				{
					return BuildDialogBoxDataFromButton( button, definition2DData, stringBank, dependancyCollection );
				}
			}
			else if( control is LayoutImageFileData )
			{
				LayoutImageFileData image = (LayoutImageFileData)control;
				if( image.ImagePathName != "" )
				{
					return BuildDialogBoxDataFromImage( image, definition2DData, stringBank, dependancyCollection );
				}
			}
			else if( control is LayoutThumbnailFileData )
			{
				// A thumbnail becomes an empty dialog box with a Thumbnail definition name, and no
				// definition entry is added for it here.
				return new DialogBoxEntityData( stringBank.GetUniqueString( control.Name ), control.Bounds.Location, control.Bounds.Size, stringBank.GetUniqueString( "Thumbnail" ) );
			}
			else if( control is LayoutAdvancedImageFileData )
			{
				LayoutAdvancedImageFileData image = (LayoutAdvancedImageFileData)control;
				if( image.ImagePathName != "" )
				{
					return BuildDialogBoxDataFromAdvancedImage( image, definition2DData, stringBank, dependancyCollection );
				}
			}
			else if( control is LayoutTextBoxFileData )
			{
				return BuildTextRectDataFromTextBox( (LayoutTextBoxFileData)control, definition2DData, stringBank, dependancyCollection );
			}
			else if( control is LayoutLocalisedTextBoxFileData )
			{
				return BuildTextRectDataFromLocalisedTextBox( (LayoutLocalisedTextBoxFileData)control, definition2DData, stringBank, dependancyCollection );
			}
			else
			{
				throw new ApplicationException( "Unrecognised control type" );
			}
			// This is reached when a button, image or advanced image has an empty image path. The
			// list overload above skips that null.
			return null;
		}

        /// <summary>
        /// Writes every layout of every group to the target file. Groups follow the dictionary's
        /// enumeration, and layouts within a group follow their list order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private static void WriteLayoutData( Dictionary<string, List<LayoutData>> layoutData, string targetPathName )
		{
			// The file is created through WinLatinFile, wrapped in the hierarchical writer, and
			// closed once after the loops.
			Dratavex.Utils.HierarchicalTextWriter layoutWriter = new Dratavex.Utils.HierarchicalTextWriter( Dratavex.Utils.WinLatinFile.CreateText( targetPathName ) );
			foreach( KeyValuePair<string, List<LayoutData>> layoutDataPair in layoutData )
			{
				foreach( LayoutData layoutDataEntry in layoutDataPair.Value )
				{
					WriteLayoutDataEntry( layoutDataEntry, layoutWriter );
				}
			}

			layoutWriter.Close();
		}

        /// <summary>
        /// Writes one block: Layout "Quiz1Layout" on its own line, an opening brace, each entity's
        /// own output one nesting level deeper, the closing brace and a blank line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private static void WriteLayoutDataEntry( LayoutData layoutDataEntry, Dratavex.Utils.HierarchicalTextWriter writer )
		{
			writer.WriteLine( "Layout \"{0}\"", layoutDataEntry.Name );
			writer.WriteLine( "{" );
			// NestedLevel is raised only for the entity writes and restored before the closing
			// brace, so blocks don't drift deeper.
			writer.NestedLevel += 1;

			foreach( LayoutEntityData entityData in layoutDataEntry.EntityData )
			{
				entityData.WriteData( writer );
			}

			writer.NestedLevel--;
			writer.WriteLine( "}" );
			writer.WriteLine( "" );
		}
	}
}
