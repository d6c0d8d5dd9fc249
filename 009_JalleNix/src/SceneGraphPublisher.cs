/*
 * Publishes one scene as text scene-graph files in Application.StartupPath\SceneGraphs\<journey>:
 * a 2D HUD graph, a mandatory-HUD-button layout file, an inventory graph, a 3D entity graph and a
 * hand-written placeholder. The public Create methods open a writer on their target file and pass
 * it to private helpers, which append brace-delimited blocks and raise NestedLevel inside each
 * pair. Along the way the helpers fill collections the caller passes in: definition2DData collects
 * dialog-box definitions by name, variableCollection collects runtime variables named after each
 * entity, and dependancyCollection collects the source files the output refers to. HUD and
 * inventory layouts are first extracted from MainForm's package pairs to disk and then loaded from
 * there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Dratavex.Engine;
using Dratavex.Utils;
using Dratavex.Maths;
using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Resource;
using Dratavex.Text;

namespace JalleNix
{
    /// <summary>
    /// Has only static members and no fields, so it keeps no state between calls; everything moves
    /// through parameters, the file system and MainForm's package pairs.
    /// </summary>
    class SceneGraphPublisher
    {
        #region HUDpublishing
        /// <summary>
        /// Writes &lt;journey&gt;\&lt;scene&gt;AuthoredSceneGraph2D.txt in two passes over the HUD
        /// names. The first pass places the non-mandatory controls of every HUD inside one
        /// SceneGraph2D "CustomHudScenegraph" block, and for the first HUD only it also writes the
        /// mandatory button layout to &lt;scene&gt;HUD.txt. The second pass runs after that block
        /// is closed and appends one top-level Scenegraph2D for each control whose name contains
        /// "ActionButton". Problems go to report, which is shown at the end of a normal run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CreateHUDSceneGraphFile(LearningJourneyFile journeyFile, string learningJourneyName, SceneFile sceneFile, Guid localeGuid, Dictionary<string, List<LayoutData>> layoutData, Dictionary<string, Definition2DData> definition2DData, DependencyCollection dependancyCollection, VariableCollection variableCollection, StringTable stringBank, FontHandler fontHandler, LogicDatabase logicDatabase, Dratavex.Error.IReport report)
        {
            //Create the File
            string destination = Path.Combine(Application.StartupPath, "SceneGraphs", MainForm.CurrentJourneyFile.Name, sceneFile.Name);
            // Plain concatenation with no separator, so the scene name becomes a file-name prefix.
            // For example, ...\SceneGraphs\J\Lobby + "AuthoredSceneGraph2D.txt" gives
            // ...\SceneGraphs\J\LobbyAuthoredSceneGraph2D.txt in folder J.
            string destinationFile = destination + "AuthoredSceneGraph2D.txt";

            // Removes the previous run's output before a writer is opened on the same path.
            if (System.IO.File.Exists(destinationFile))
            {
                System.IO.File.Delete(destinationFile);
            }
	
		    // This writer stays open through both passes below, and all BuildHudData and
		    // BuildActionButtonData output goes into it.
		    HierarchicalTextWriter writer = new HierarchicalTextWriter(WinLatinFile.CreateText(destinationFile));

		    // Opens the outer block that the first pass fills. It is closed by the brace written
		    // after that loop.
		    writer.WriteLine("SceneGraph2D \"CustomHudScenegraph\"");
		    writer.WriteLine( "{" );
		    writer.NestedLevel += 1;

            // Set true only for the first HUD that reaches BuildHudData. That call alone builds
            // the mandatory button data and writes HUD.txt.
            bool firstFile = true;
            // Keeps HUD names in order of first appearance with no repeats. It drives both passes,
            // so they visit HUDs in the same order.
            List<string> huds = new List<string>();

            // Seeded first so the default HUD is always processed first and becomes the one that
            // receives the mandatory data.
            huds.Add("DefaultHUD");

            List<LogicNode> nodeList = new List<LogicNode>();
            // Fills nodeList through the ref parameter with every CustomHUDControlNode found in
            // the logic database, at any depth.
            logicDatabase.GetNodesOfTypeRecursive( typeof( CustomHUDControlNode ), ref nodeList );

            // The foreach casts each collected node to CustomHUDControlNode. Only its HudProperty
            // entries are used, to learn which custom HUDs the logic refers to.
            foreach (CustomHUDControlNode node in nodeList)
            {
                foreach (NodeProperty prop in node.Properties)
                {
                    if (prop is HudProperty)
                    {
                        HudProperty hudProp = (HudProperty)prop;
                        // Removes repeats. For example, three nodes that all name "Combat" give
                        // one "Combat" entry after "DefaultHUD".
                        if (!huds.Contains(hudProp.HudName))
                        {
                            huds.Add(hudProp.HudName);
                        }
                    }
                }
            }
		
		    // First pass: resolve, extract and load each HUD, check its control names, register
		    // fonts, then write its controls into the outer block.
		    foreach( string hName in huds )
		    {
                string targetPathName = Path.Combine(Application.StartupPath, "Resources");

                Guid hudID;

                // The default HUD is looked up among system resources by a fixed file name. Every
                // other name is looked up among user resources with ".hud" appended, so "Combat"
                // is looked up as "Combat.hud".
                if (hName == "DefaultHUD")
                {
                    hudID = MainForm.HUDPackagePair.LookupSystemResourceGuid( "DefaultHUD.hud" );
                }
                else
                {
                    hudID = MainForm.HUDPackagePair.LookupUserResourceGuid( hName + ".hud" );
                }

                // The extracted copy is named after the resource GUID, for example
                // Resources\<guid>.hud, so two HUDs with different names never share a file.
                targetPathName = Path.Combine( targetPathName, hudID + ".hud" );

                // Writes the packaged resource to targetPathName so that HUDFile.Load can read it
                // from disk on the next line.
                MainForm.HUDPackagePair.ExtractResource( hudID,  targetPathName, true );

                HUDFile hudFile = HUDFile.Load(targetPathName);

                // This path does not depend on hName. Every HUD in the loop shares it, so the
                // AuthoringTemp test below either admits every HUD or none.
                string targetScenegraphPathName = Path.Combine(Application.StartupPath, "SceneGraphs", learningJourneyName, sceneFile.Name + "HUD.txt");

                //block for authoring tool data migrate
                if (!targetScenegraphPathName.Contains(@"AuthoringTemp"))
                {
                    // Records every control name already seen in this HUD, including mandatory
                    // ones. A repeated name is an error only when the later control is
                    // non-mandatory. For example, mandatory "ActionButton" followed by a
                    // non-mandatory "ActionButton" fails, but two mandatory controls with the same
                    // name pass.
                    List<string> overlappingControls = new List<string>();

                    foreach (LayoutControlFileData control in hudFile.Data.LayoutControls)
                    {
                        if (overlappingControls.Contains(control.Name) && control.Mandatory == false)
                        {
                            // The message names both the HUD and the repeated control, so it can
                            // be found in the authoring tool.
                            report.AddError(string.Format("The HUD file \"{0}\" contains more than one control with the name \"{1}\".Please rename controls as necessary.", hName, control.Name));
                            // Stops at the first repeated name. The writer is closed with the
                            // outer block still open, and the remaining HUDs, the second pass and
                            // report.ShowIfNotEmpty are all skipped.
                            writer.Close();
                            return;   
                        }
                        overlappingControls.Add(control.Name);
                        // Fonts are registered before BuildHudData runs, because it then records
                        // the strings each text box shows against those fonts. Thumbnail-name
                        // controls only get their font registered here, because BuildHudData
                        // writes no entity for them.
                        if (control is LayoutHudTextBoxFileData)
                        {
                            LayoutHudTextBoxFileData textbox = (LayoutHudTextBoxFileData)control;
                            fontHandler.AddFont(textbox.Font);
                        }
                        else if (control is LayoutThumbnailNameFileData)
                        {
                            LayoutThumbnailNameFileData textbox = (LayoutThumbnailNameFileData)control;
                            fontHandler.AddFont(textbox.Font);
                        }
                    }

                    //create the necessary data
                    Dictionary<string, List<LayoutData>> layoutDataPartial = new Dictionary<string, List<LayoutData>>();

                    // firstFile doubles as buildMandatory. layoutDataPartial is new for each HUD,
                    // because BuildHudData adds a key for hudFile.Name, and Dictionary.Add throws
                    // ArgumentException on a key that already exists.
                    BuildHudData(firstFile, writer, hudFile, layoutDataPartial, definition2DData, stringBank, dependancyCollection, targetScenegraphPathName, variableCollection, journeyFile, sceneFile, localeGuid, fontHandler, report);

                    // Only the first HUD's mandatory layout is saved. Later HUDs share the same
                    // HUD.txt path, so writing theirs would overwrite it. Their partial layout
                    // data is simply discarded.
                    if (firstFile)
                    {
                        WriteHudScenegraphData(layoutDataPartial, targetScenegraphPathName);
                        dependancyCollection.AddDependantFile(targetScenegraphPathName);
                        firstFile = false;
                    }
                }
		    }
		
		    // Closes the outer SceneGraph2D. The action-button graphs from the second pass follow
		    // it at top level.
		    writer.NestedLevel -= 1;

		    writer.WriteLine( "}" );

            //Write out document info.
            foreach (string hName in huds)
            {
                // The second pass repeats the same lookup, extraction and load for each HUD,
                // because the first pass kept no HUDFile objects.
                string targetPathName = Path.Combine(Application.StartupPath, "Resources");

                Guid hudID;

                if (hName == "DefaultHUD")
                {
                    hudID = MainForm.HUDPackagePair.LookupSystemResourceGuid("DefaultHUD.hud");
                }
                else
                {
                    hudID = MainForm.HUDPackagePair.LookupUserResourceGuid(hName + ".hud");
                }

                targetPathName = Path.Combine(targetPathName, hudID + ".hud");

                MainForm.HUDPackagePair.ExtractResource(hudID, targetPathName, true);

                HUDFile hudFile = HUDFile.Load(targetPathName);

                string targetScenegraphPathName = Path.Combine(Application.StartupPath, "SceneGraphs", learningJourneyName, sceneFile.Name + "HUD.txt");
              
                //create the necessary data
                Dictionary<string, List<LayoutData>> layoutDataPartial = new Dictionary<string, List<LayoutData>>();

                // Appends action-button graphs to the same writer, after the closed outer block.
                BuildActionButtonData(writer, hudFile, layoutDataPartial, definition2DData, stringBank, dependancyCollection, targetScenegraphPathName, variableCollection, journeyFile, sceneFile, localeGuid, fontHandler, report);    
            }

            // Closing here finishes the file for a normal run. The early return above closes it
            // separately.
            writer.Close();

            report.ShowIfNotEmpty();
        }

        /// <summary>
        /// Loads each HUD path into hudFiles, keyed by the path. Any exception is swallowed,
        /// whether it comes from HUDFile.Load or from Add on a repeated path. Such paths are
        /// therefore left out silently: { "a.hud", "a.hud" } yields one entry, and an unreadable
        /// file yields none.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void LoadHudFiles( string[] layoutPathNames, Dictionary<string, HUDFile> hudFiles )
        {
            foreach( string pathName in layoutPathNames )
            {
                try
                {
                    HUDFile layoutFile = HUDFile.Load( pathName );

                    hudFiles.Add( pathName, layoutFile );
                }
                catch { }
            }
        }

        /// <summary>
        /// Writes one entity block into writer for each non-mandatory control, and adds its
        /// definition, variables and dependencies. For mandatory controls, HUDs other than
        /// "DefaultHud" get an inventory button entity and image dependencies. When buildMandatory
        /// is true it also builds two LayoutData entries, for the inventory and action buttons, in
        /// the list registered under hudFile.Name. The caller writes that list to HUD.txt.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BuildHudData(bool buildMandatory, HierarchicalTextWriter writer, HUDFile hudFile, Dictionary<string, List<LayoutData>> layoutData, Dictionary<string, Definition2DData> definition2DData, StringTable stringBank, DependencyCollection dependancyCollection, string targetPathName, VariableCollection variableCollection, LearningJourneyFile journeyFile, SceneFile sceneFile, Guid localeGuid, FontHandler fontHandler, IReport report)
        {
            List<LayoutData> hudLayoutData = new List<LayoutData>();
            // The list is registered before it is filled, so the entries added to hudLayoutData at
            // the end are visible through layoutData. This Add throws if hudFile.Name is already a
            // key, which is why the caller passes a new dictionary each time.
            layoutData.Add( hudFile.Name, hudLayoutData );

            // A bank local to this call. Only the mandatory block uses it, to give the two
            // LayoutData entries and their definitions unique names.
            StringBank hudDefinitionsStringBank = new StringBank();

            foreach (LayoutControlFileData control in hudFile.Data.LayoutControls)
            {
                // Non-mandatory controls are dispatched by runtime type through the nested else
                // chain below. The first matching test wins, and a control of any other type
                // writes nothing.
                if (!control.Mandatory)
                {
                    if (control is LayoutHudImageFileData)
                    {
                        LayoutHudImageFileData image = (LayoutHudImageFileData)control;
                        string pathName = image.ImagePathName;

                        // The entity and the definition share this name. For HUD "Combat" and
                        // image "Logo" it is "CombatHUDImageLogo".
                        string guiDefName = hudFile.Name + @"HUDImage" + image.Name;

                        DialogBoxDefinitionData definition;
                        // A stretched image gets a definition with an empty highlight path and no
                        // scale. Otherwise the definition records how the on-screen bounds compare
                        // with the texture's own size.
                        if (image.StretchImage)
                        {
                            definition = new DialogBoxDefinitionData(guiDefName, pathName, "");
                        }
                        else
                        {
                            // Reads only the DDS header to get the texture size. The path is
                            // StartupPath with ImagePathName appended directly, with no separator
                            // inserted.
                            Dratavex.Textures.DDSurfaceDesc2 desc = Dratavex.Textures.DDSFile.LoadHeader(Application.StartupPath + image.ImagePathName);

                            // The scale factors are bounds divided by texture size. Bounds of
                            // 128x64 over a 256x256 texture give 0.5 and 0.25. Float division
                            // means a zero size in the header yields Infinity rather than an
                            // exception.
                            definition = new DialogBoxDefinitionData
                            (
                                guiDefName,
                                pathName,
                                pathName,
                                (float)image.Bounds.Width / (float)desc.Width,
                                (float)image.Bounds.Height / (float)desc.Height
                            );
                        }

                        // The first definition stored under a name wins. A later control producing
                        // the same name reuses it, and no duplicate-key exception is raised.
                        if (!definition2DData.ContainsKey(guiDefName))
                        {
                            definition2DData.Add(guiDefName, definition);
                        }

                        // The entity block places the image at its bounds' top-left corner and
                        // size, and refers to the definition by name.
                        writer.WriteLine("DialogBoxEntity2D \"{0}\"", guiDefName);
                        writer.WriteLine("{");
                        writer.NestedLevel += 1;
                        writer.WriteLine("Translation {0} {1}", image.Bounds.X, image.Bounds.Y);
                        writer.WriteLine("Size {0} {1}", image.Bounds.Width, image.Bounds.Height);
                        writer.WriteLine("Definition \"{0}\"", guiDefName);
                        writer.NestedLevel -= 1;
                        writer.WriteLine("}");
                        //Now set up the variables
                        variableCollection.AddIntVariable(guiDefName + "_Entity2DID", 0);
                        variableCollection.AddIntVariable(guiDefName + "Render", 1);
                        variableCollection.AddIntVariable(guiDefName + "ShowControl", 1);
                        // HDI is the inverse of HideDuringInteraction: 0 when the control hides
                        // during interaction, 1 when it stays visible.
                        if (image.HideDuringInteraction)
                        {
                            variableCollection.AddIntVariable(guiDefName + "HDI", 0);
                        }
                        else
                        {
                            variableCollection.AddIntVariable(guiDefName + "HDI", 1);
                        }

                        //Make sure our files know about the dependancy
                        dependancyCollection.AddDependantFile(Application.StartupPath + pathName);
                    }
                    else
                    {
                        // A plain layout image follows the same steps as the HUD image above. The
                        // one difference is that HDI is always 1, because this type's
                        // HideDuringInteraction is never read.
                        if (control is LayoutImageFileData)
                        {
                            LayoutImageFileData image = (LayoutImageFileData)control;
                            string pathName = image.ImagePathName;

                            // Uses the same "HUDImage" infix as HUD images, so a HUD image and a
                            // plain image with the same control name would share one name and one
                            // definition.
                            string definitionName = hudFile.Name + @"HUDImage" + image.Name;

                            DialogBoxDefinitionData definition;
                            if (image.StretchImage)
                            {
                                definition = new DialogBoxDefinitionData(definitionName, pathName, "");
                            }
                            else
                            {
                                // Header read for the unstretched case, to scale bounds against
                                // the texture size exactly as in the HUD image branch.
                                Dratavex.Textures.DDSurfaceDesc2 desc = Dratavex.Textures.DDSFile.LoadHeader(Application.StartupPath + image.ImagePathName);
                                definition = new DialogBoxDefinitionData
                                (
                                    definitionName,
                                    pathName,
                                    pathName,
                                    (float)image.Bounds.Width / (float)desc.Width,
                                    (float)image.Bounds.Height / (float)desc.Height
                                );
                            }

                            // Keeps the first definition registered under this name.
                            if (!definition2DData.ContainsKey(definitionName))
                            {
                                definition2DData.Add(definitionName, definition);
                            }

                            writer.WriteLine("DialogBoxEntity2D \"{0}\"", definitionName);
                            writer.WriteLine("{");
                            
                            writer.NestedLevel += 1;
                            writer.WriteLine("Translation {0} {1}", image.Bounds.X, image.Bounds.Y); 
                            writer.WriteLine("Size {0} {1}", image.Bounds.Width, image.Bounds.Height);
                            writer.WriteLine("Definition \"{0}\"", definitionName); 
                            writer.NestedLevel -= 1;
                            writer.WriteLine("}"); 

                            // Same variable set as a HUD image, but HDI is fixed at 1.
                            variableCollection.AddIntVariable(definitionName + "_Entity2DID", 0);
                            variableCollection.AddIntVariable(definitionName + "Render", 1);
                            variableCollection.AddIntVariable(definitionName + "ShowControl", 1);
                            variableCollection.AddIntVariable(definitionName + "HDI", 1);
                            //Make sure our files know about the dependancy
                            dependancyCollection.AddDependantFile(Application.StartupPath + pathName);
                        }
                        else
                        {
                            // Text boxes write no definition and no dependency. Instead the
                            // display text goes to the font handler and the string bank, and the
                            // entity becomes a TextRectEntity2D.
                            if (control is LayoutHudTextBoxFileData)
                            {
                                LayoutHudTextBoxFileData textbox = (LayoutHudTextBoxFileData)control;
                                // Records that this font must be able to show the display text.
                                // The font itself was registered by the caller before this call.
                                fontHandler.AddUsedString(textbox.Font, textbox.DisplayName);
                                // For HUD "Combat" and text box "Score" the name is
                                // "CombatHUDTextScore". The same name is used as the string-bank
                                // key and as the variable prefix.
                                String entityName = hudFile.Name+"HUDText"+textbox.Name;

                                // The display text is stored under the entity name.
                                stringBank.StringMap.Add(entityName, textbox.DisplayName);

                                // Besides the common variables, text entities get a Position
                                // vector taken from the bounds and an empty TextToDisplay string.
                                variableCollection.AddIntVariable(entityName + "_Entity2DID", 0);
                                variableCollection.AddVector2Variable(entityName + "Position", textbox.Bounds.X, textbox.Bounds.Y);
                                variableCollection.AddIntVariable(entityName + "Render", 1);
                                variableCollection.AddIntVariable(entityName + "ShowControl", 1);
                                variableCollection.AddStringVariable(entityName + "TextToDisplay", "");

                                // HDI follows the same inverse rule as HUD images: 0 when
                                // HideDuringInteraction is set, 1 otherwise.
                                if (textbox.HideDuringInteraction)
                                {
                                    variableCollection.AddIntVariable(entityName + "HDI", 0);
                                }
                                else
                                {
                                    variableCollection.AddIntVariable(entityName + "HDI", 1);
                                }

                                writer.WriteLine("TextRectEntity2D \"{0}\"", entityName);
                                writer.WriteLine("{");
                                writer.NestedLevel += 1;
                                writer.WriteLine("Translation {0} {1}", textbox.Bounds.X, textbox.Bounds.Y); 
                                writer.WriteLine("Size {0} {1}", textbox.Bounds.Width, textbox.Bounds.Height); 
                                // Each colour byte is scaled to the 0 to 1 range, and alpha is
                                // always written as 1. For example, R=255, G=128, B=0 becomes 1,
                                // 0.5019608, 0.
                                writer.WriteLine("Colour {0} {1} {2} 1", textbox.Color.R / 255f, textbox.Color.G / 255f, textbox.Color.B / 255f);
                                // Backslashes become forward slashes, so a font location of
                                // Fonts\a.fnt is written as Fonts/a.fnt.
                                writer.WriteLine("Font \"{0}\"", textbox.Font.Location.Replace(@"\", @"/"));
                                // Only HUD text boxes write a Justification line. The plain text
                                // box branch below omits it.
                                writer.WriteLine("Justification {0}", textbox.TextJustification);
                                // Shadow is a bare flag line, written only when set.
                                if (textbox.Shadow)
                                {
                                    writer.WriteLine("Shadow");
                                }
                                writer.NestedLevel -= 1;
                                writer.WriteLine("}");
                            }
                            else
                            {
                                // A plain layout text box follows the HUD text box steps, except
                                // that it writes no Justification and its HDI is fixed at 1.
                                if (control is LayoutTextBoxFileData)
                                {
                                    LayoutTextBoxFileData textbox = (LayoutTextBoxFileData)control;
                                    // Records the display text against the box's font, as the HUD
                                    // text box branch does.
                                    fontHandler.AddUsedString(textbox.Font, textbox.DisplayName);
                                    String entityName = hudFile.Name + "HUDText" + textbox.Name;

                                    // Same string-bank key scheme as HUD text boxes, so the two
                                    // text types share one name space.
                                    stringBank.StringMap.Add(entityName, textbox.DisplayName);

                                    variableCollection.AddIntVariable(entityName + "_Entity2DID", 0);
                                    variableCollection.AddVector2Variable(entityName + "Position", textbox.Bounds.X, textbox.Bounds.Y);
                                    variableCollection.AddIntVariable(entityName + "Render", 1);
                                    variableCollection.AddIntVariable(entityName + "ShowControl", 1);
                                    variableCollection.AddStringVariable(entityName + "TextToDisplay", "");
                                    variableCollection.AddIntVariable(entityName + "HDI", 1);

                                    // Same TextRectEntity2D layout as above, without the
                                    // Justification line.
                                    writer.WriteLine("TextRectEntity2D \"{0}\"", entityName);
                                    writer.WriteLine("{");
                                    writer.NestedLevel += 1;
                                    writer.WriteLine("Translation {0} {1}", textbox.Bounds.X, textbox.Bounds.Y);
                                    writer.WriteLine("Size {0} {1}", textbox.Bounds.Width, textbox.Bounds.Height);
                                    // Colour bytes are scaled by 255 in the same way, with alpha
                                    // fixed at 1.
                                    writer.WriteLine("Colour {0} {1} {2} 1", textbox.Color.R / 255f, textbox.Color.G / 255f, textbox.Color.B / 255f);
                                    writer.WriteLine("Font \"{0}\"", textbox.Font.Location.Replace(@"\", @"/"));
                                    if (textbox.Shadow)
                                    {
                                        writer.WriteLine("Shadow");
                                    }
                                    writer.NestedLevel -= 1;
                                    writer.WriteLine("}");
                                }
                                else
                                {
                                    // Buttons get a definition carrying both the normal and the
                                    // highlight image. They get an _Enabled variable starting at 0
                                    // and no HDI variable.
                                    if (control is LayoutButtonFileData)
                                    {
                                        LayoutButtonFileData button = (LayoutButtonFileData)control;

                                        // For HUD "Combat" and button "Ok" the name is
                                        // "CombatHUDButtonOk".
                                        string entityName = hudFile.Name + @"HUDButton" + button.Name;

                                        string pathName = button.ImagePathName;
                                        string highlightPathName = button.HighlightImagePathName;

                                        DialogBoxDefinitionData definition;
                                        // A stretched button keeps both images but no scale.
                                        // Otherwise the scale is taken from the normal image's
                                        // header only, and the highlight image is assumed to have
                                        // the same size.
                                        if (button.StretchToFit)
                                        {
                                            definition = new DialogBoxDefinitionData(entityName, pathName, highlightPathName);
                                        }
                                        else
                                        {
                                            // Reads only the normal image's header, with
                                            // StartupPath prepended directly.
                                            Dratavex.Textures.DDSurfaceDesc2 desc = Dratavex.Textures.DDSFile.LoadHeader(Application.StartupPath + button.ImagePathName);

                                            definition = new DialogBoxDefinitionData
                                            (
                                                entityName,
                                                pathName,
                                                highlightPathName,
                                                (float)button.Bounds.Width / (float)desc.Width,
                                                (float)button.Bounds.Height / (float)desc.Height
                                            );
                                        }

                                        // Keeps the first definition registered under this name.
                                        if (!definition2DData.ContainsKey(entityName))
                                        {
                                            definition2DData.Add(entityName, definition);
                                        }

                                        // The button entity has the same layout as an image
                                        // entity: position, size and a reference to the
                                        // definition.
                                        writer.WriteLine("DialogBoxEntity2D \"{0}\"", entityName);
                                        writer.WriteLine("{");
                                        writer.NestedLevel += 1;
                                        writer.WriteLine("Translation {0} {1}", button.Bounds.X, button.Bounds.Y); 
                                        writer.WriteLine("Size {0} {1}", button.Bounds.Width, button.Bounds.Height); 
                                        writer.WriteLine("Definition \"{0}\"", entityName); 
                                        writer.NestedLevel -= 1;
                                        writer.WriteLine("}"); 

                                        // Button variables: entity id 0, Render 1, ShowControl 1,
                                        // and _Enabled starting at 0.
                                        variableCollection.AddIntVariable(entityName + "_Entity2DID", 0);
                                        variableCollection.AddIntVariable(entityName + "Render", 1);
                                        variableCollection.AddIntVariable(entityName + "ShowControl", 1);
                                        variableCollection.AddIntVariable(entityName + "_Enabled", 0);

                                        //Make sure our files know about the dependancy
                                        dependancyCollection.AddDependantFile(Application.StartupPath + pathName);
                                        // The highlight image is a dependency too, since the
                                        // definition refers to both files.
                                        dependancyCollection.AddDependantFile(Application.StartupPath + highlightPathName);
                                    }
                                    else
                                    {
                                        // A progress bar becomes a RectEntity2D that contains a
                                        // DialogBoxEntity2D showing the bar image, plus variables
                                        // that describe its range and the variable it follows.
                                        if (control is LayoutHudProgressBarFileData)
                                        {
                                            LayoutHudProgressBarFileData progressBar = (LayoutHudProgressBarFileData)control;
                                            string pathName = progressBar.ImagePathName;

                                            // For HUD "Combat" and bar "Health" the name is
                                            // "CombatHUDProgressHealth".
                                            string definitionName = hudFile.Name + "HUDProgress" + progressBar.Name;

                                            // No DDS header is read here. The last two arguments
                                            // are the bar's pixel width and height, passed as they
                                            // are.
                                            DialogBoxDefinitionData definition = new DialogBoxDefinitionData(definitionName, pathName, pathName, (float)progressBar.Bounds.Width, (float)progressBar.Bounds.Height);

                                            // Keeps the first definition registered under this
                                            // name.
                                            if (!definition2DData.ContainsKey(definitionName))
                                            {
                                                definition2DData.Add(definitionName, definition);
                                            }

                                            // The outer RectEntity2D carries the bar's position
                                            // and full size.
                                            writer.WriteLine("RectEntity2D \"{0}\"", definitionName);
                                            writer.WriteLine("{");
                                            writer.NestedLevel += 1;
                                            writer.WriteLine("Translation {0} {1}", progressBar.Bounds.X, progressBar.Bounds.Y); 
                                            writer.WriteLine("Size {0} {1}", progressBar.Bounds.Width, progressBar.Bounds.Height); 

                                            // The inner entity's name is the outer name plus "D",
                                            // for example "CombatHUDProgressHealthD". It sits at 0
                                            // 0, that is, at the outer rect's own origin, and uses
                                            // the definition registered above.
                                            writer.WriteLine("DialogBoxEntity2D \"{0}D\"", definitionName); //Inside our rect we create our image.
                                            writer.WriteLine("{");
                                            writer.NestedLevel += 1;
                                            writer.WriteLine("Translation {0} {1}", 0, 0); 
                                            writer.WriteLine("Size {0} {1}", progressBar.Bounds.Width, progressBar.Bounds.Height); 
                                            writer.WriteLine("Definition \"{0}\"", definitionName); 
                                            writer.NestedLevel -= 1;
                                            writer.WriteLine("}");
                                            
                                            // Closes the outer rect after the inner block, leaving
                                            // the nesting level where it started.
                                            writer.NestedLevel -= 1;
                                            writer.WriteLine("}"); 
                                            
                                            //Now set up the variables
                                            variableCollection.AddIntVariable(definitionName + "_Entity2DID", 0);
                                            // Size is stored as a vector taken from the bounds,
                                            // alongside the common variables.
                                            variableCollection.AddVector2Variable(definitionName + "Size", progressBar.Bounds.Width, progressBar.Bounds.Height);
                                            variableCollection.AddIntVariable(definitionName + "Render", 1);
                                            variableCollection.AddIntVariable(definitionName + "ShowControl", 1);
                                            // Same HDI rule as the other HUD controls: 0 when
                                            // HideDuringInteraction is set, 1 otherwise.
                                            if (progressBar.HideDuringInteraction)
                                            {
                                                variableCollection.AddIntVariable(definitionName + "HDI", 0);
                                            }
                                            else
                                            {
                                                variableCollection.AddIntVariable(definitionName + "HDI", 1);
                                            }
                                            // Max and Min copy the control's range. Value starts
                                            // at 0.
                                            variableCollection.AddIntVariable(definitionName + "Max", progressBar.Maximum);
                                            variableCollection.AddIntVariable(definitionName + "Min", progressBar.Minimum);
                                            variableCollection.AddIntVariable(definitionName + "Value", 0); //Values should be updated based on the size and what the progress bar is linked to. 
                                            // 1 only when the orientation's ToString is exactly
                                            // "Horizontal", otherwise 0.
                                            variableCollection.AddIntVariable(definitionName + "IsHorizontal", Convert.ToInt32(progressBar.Orientation.ToString() == "Horizontal")); //Values should be updated based on the size and what the progress bar is linked to. 
                                            // The linked variable's name becomes part of this
                                            // variable's name. A VariableName of "Score" gives
                                            // "CombatHUDProgressHealthVariableScore".
                                            variableCollection.AddIntVariable(definitionName + "Variable" + progressBar.VariableName, 0); //For the progress bars to update.

                                            //Make sure our files know about the dependancy
                                            dependancyCollection.AddDependantFile(Application.StartupPath + pathName);
                                        }
                                        else if (control is LayoutProgressBarFileData)
                                        {
                                            // A plain layout progress bar writes exactly what the
                                            // HUD bar does, except that HDI is fixed at 1.
                                            LayoutProgressBarFileData progressBar = (LayoutProgressBarFileData)control;
                                            string pathName = progressBar.ImagePathName;

                                            string definitionName = hudFile.Name + "HUDProgress" + progressBar.Name;

                                            // Same definition as the HUD bar: the pixel width and
                                            // height are passed as the last two arguments.
                                            DialogBoxDefinitionData definition = new DialogBoxDefinitionData(definitionName, pathName, pathName, (float)progressBar.Bounds.Width, (float)progressBar.Bounds.Height);

                                            if (!definition2DData.ContainsKey(definitionName))
                                            {
                                                definition2DData.Add(definitionName, definition);
                                            }

                                            // Same outer-rect and inner-image structure as the HUD
                                            // bar.
                                            writer.WriteLine("RectEntity2D \"{0}\"", definitionName);
                                            writer.WriteLine("{");
                                            writer.NestedLevel += 1;
                                            writer.WriteLine("Translation {0} {1}", progressBar.Bounds.X, progressBar.Bounds.Y);
                                            writer.WriteLine("Size {0} {1}", progressBar.Bounds.Width, progressBar.Bounds.Height);

                                            // The inner entity again takes the outer name plus
                                            // "D".
                                            writer.WriteLine("DialogBoxEntity2D \"{0}D\"", definitionName); //Inside our rect we create our image.
                                            writer.WriteLine("{");
                                            writer.NestedLevel += 1;
                                            writer.WriteLine("Translation {0} {1}", 0, 0);
                                            writer.WriteLine("Size {0} {1}", progressBar.Bounds.Width, progressBar.Bounds.Height);
                                            writer.WriteLine("Definition \"{0}\"", definitionName);
                                            writer.NestedLevel -= 1;
                                            writer.WriteLine("}");

                                            writer.NestedLevel -= 1;
                                            writer.WriteLine("}");

                                            //Now set up the variables
                                            variableCollection.AddIntVariable(definitionName + "_Entity2DID", 0);
                                            variableCollection.AddVector2Variable(definitionName + "Size", progressBar.Bounds.Width, progressBar.Bounds.Height);
                                            variableCollection.AddIntVariable(definitionName + "Render", 1);
                                            variableCollection.AddIntVariable(definitionName + "ShowControl", 1);
                                            variableCollection.AddIntVariable(definitionName + "HDI", 1);
                                            variableCollection.AddIntVariable(definitionName + "Max", progressBar.Maximum);
                                            variableCollection.AddIntVariable(definitionName + "Min", progressBar.Minimum);
                                            variableCollection.AddIntVariable(definitionName + "Value", 0); //Values should be updated based on the size and what the progress bar is linked to. 
                                            // 1 for "Horizontal" orientation, otherwise 0.
                                            variableCollection.AddIntVariable(definitionName + "IsHorizontal", Convert.ToInt32(progressBar.Orientation.ToString() == "Horizontal")); //Values should be updated based on the size and what the progress bar is linked to. 
                                            // The linked variable's name is appended to the bar's
                                            // name here too.
                                            variableCollection.AddIntVariable(definitionName + "Variable" + progressBar.VariableName, 0); //For the progress bars to update.

                                            //Make sure our files know about the dependancy
                                            dependancyCollection.AddDependantFile(Application.StartupPath + pathName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Mandatory controls are handled only for HUDs whose Name is not exactly
                    // "DefaultHud". The comparison is ordinal and case-sensitive.
                    if (hudFile.Name != "DefaultHud")
                    {
                        // A mandatory control whose name contains "Inventory" must be a
                        // LayoutButtonFileData. The explicit cast below throws
                        // InvalidCastException for any other type.
                        if (control.Name.Contains("Inventory"))
                        {
                            LayoutButtonFileData button = (LayoutButtonFileData)control;
                            
                            // One name per HUD, whatever the control is called. HUD "Combat" gives
                            // "CombatInventoryButton".
                            string entityName = hudFile.Name + @"InventoryButton";

                            string pathName = button.ImagePathName;
                            string highlightPathName = button.HighlightImagePathName;

                            // The mandatory inventory button is always scaled from its normal
                            // image's header. StretchToFit is not consulted here.
                            Dratavex.Textures.DDSurfaceDesc2 desc = Dratavex.Textures.DDSFile.LoadHeader(Application.StartupPath + pathName);

                            // Scale is bounds divided by texture size. A 64x64 button over a
                            // 128x128 image gives 0.5 and 0.5.
                            DialogBoxDefinitionData definition = new DialogBoxDefinitionData
                            (
                                entityName,
                                pathName,
                                highlightPathName,
                                (float)button.Bounds.Width / (float)desc.Width,
                                (float)button.Bounds.Height / (float)desc.Height
                            );

                            // Keeps the first definition registered under this name.
                            if (!definition2DData.ContainsKey(entityName))
                            {
                                definition2DData.Add(entityName, definition);
                            }

                            // The entity is written straight into the shared HUD block, alongside
                            // the non-mandatory controls.
                            writer.WriteLine("DialogBoxEntity2D \"{0}\"", hudFile.Name + @"InventoryButton");
                            writer.WriteLine("{");
                            writer.NestedLevel += 1;
                            writer.WriteLine("Translation {0} {1}", control.Bounds.X, control.Bounds.Y); ;
                            writer.WriteLine("Size {0} {1}", control.Bounds.Width, control.Bounds.Height);
                            writer.WriteLine("Definition \"{0}\"", hudFile.Name + @"InventoryButton");
                            writer.NestedLevel -= 1;
                            writer.WriteLine("}");

                            // These variables are named from HUD name plus control name. Control
                            // "InventoryButton" in HUD "Combat" gives CombatInventoryButtonID
                            // starting at 0, and CombatInventoryButtonX and ...Y holding the
                            // bounds' Left and Top.
                            variableCollection.AddIntVariable(hudFile.Name + control.Name + "ID", 0);
                            variableCollection.AddIntVariable(hudFile.Name + control.Name + "X", control.Bounds.Left);
                            variableCollection.AddIntVariable(hudFile.Name + control.Name + "Y", control.Bounds.Top);
                        }
                        // Runs for every mandatory button, including the inventory button handled
                        // above, so the inventory button's images are registered here as well.
                        if (control is LayoutButtonFileData)
                        {
                            LayoutButtonFileData button = (LayoutButtonFileData)control;

                            string pathName = button.ImagePathName;
                            string highlightPathName = button.HighlightImagePathName;

                            //Make sure our files know about the dependancy
                            dependancyCollection.AddDependantFile(Application.StartupPath + pathName);
                            // The highlight image is registered next to the normal image.
                            dependancyCollection.AddDependantFile(Application.StartupPath + highlightPathName);
                        }
                    }
                }
            }

            // Builds the layout data that the caller writes to HUD.txt. Both controls are found by
            // exact name: a missing name makes GetNamedLayoutControl throw ApplicationException,
            // and a control that is not a button fails the cast.
            if (buildMandatory)
            {
                // Create the LayoutData Component

                LayoutData inventoryLayoutData = new LayoutData();
                // The two LayoutData names come from the bank local to this call, so they repeat
                // from one call to the next rather than carrying on from a shared bank.
                inventoryLayoutData.Name = hudDefinitionsStringBank.GetUniqueString("InventoryButton");

                LayoutData actionButtonLayoutData = new LayoutData();
                actionButtonLayoutData.Name = hudDefinitionsStringBank.GetUniqueString("ActionButton");

                LayoutButtonFileData inventoryButton = (LayoutButtonFileData)GetNamedLayoutControl("InventoryButton", hudFile.Data);

                // Adds one dialog-box entity to each LayoutData. The helper also stores the
                // button's definition and its two image dependencies.
                inventoryLayoutData.EntityData.Add( BuildMandatoryHudDialogBoxDataFromButton( inventoryButton, definition2DData, hudDefinitionsStringBank, dependancyCollection ) );

                LayoutButtonFileData actionButton = (LayoutButtonFileData)GetNamedLayoutControl("ActionButton", hudFile.Data);
                actionButtonLayoutData.EntityData.Add(BuildMandatoryHudDialogBoxDataFromButton(actionButton, definition2DData, hudDefinitionsStringBank, dependancyCollection));

                // Added to the list that is already registered under hudFile.Name, so the caller's
                // dictionary now holds both entries.
                hudLayoutData.Add( inventoryLayoutData );
                hudLayoutData.Add( actionButtonLayoutData );
            }
        }

        /// <summary>
        /// For each control whose name contains "ActionButton", writes a top-level Scenegraph2D
        /// holding a single DialogBoxEntity2D. It adds an unscaled definition with normal and
        /// highlight images, and an ID variable. Mandatory and non-mandatory controls are treated
        /// alike. The list registered under hudFile.Name stays empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BuildActionButtonData(HierarchicalTextWriter writer, HUDFile hudFile, Dictionary<string, List<LayoutData>> layoutData, Dictionary<string, Definition2DData> definition2DData, StringTable stringBank, DependencyCollection dependancyCollection, string targetPathName, VariableCollection variableCollection, LearningJourneyFile journeyFile, SceneFile sceneFile, Guid localeGuid, FontHandler fontHandler, IReport report)
        {
            List<LayoutData> hudLayoutData = new List<LayoutData>();
            // Add throws if hudFile.Name is already a key, so the caller supplies a new dictionary
            // for each HUD.
            layoutData.Add(hudFile.Name, hudLayoutData);
            StringBank hudDefinitionsStringBank = new StringBank();

            foreach (LayoutControlFileData control in hudFile.Data.LayoutControls)
            {
                
                    // The match is a case-sensitive substring test, so "MyActionButton2" also
                    // qualifies. Two qualifying controls in one HUD write two blocks with the same
                    // name, and both refer to the first definition.
                    if (control.Name.Contains("ActionButton"))
                    {
                        // Any control whose name matches must be a LayoutButtonFileData; the cast
                        // throws InvalidCastException otherwise.
                        LayoutButtonFileData button = (LayoutButtonFileData)control;


                        // One name per HUD. HUD "Combat" gives "CombatActionButton" for the graph,
                        // the entity and the definition.
                        string entityName = hudFile.Name + @"ActionButton";

                        string pathName = button.ImagePathName;
                        string highlightPathName = button.HighlightImagePathName;


                        // Only names and image paths are passed, with no scale factors. No DDS
                        // header is read for action buttons.
                        DialogBoxDefinitionData definition = new DialogBoxDefinitionData
                            (
                                entityName,
                                pathName,
                                highlightPathName
                                
                            );                        

                        // Keeps the first definition registered under this name.
                        if (!definition2DData.ContainsKey(entityName))
                        {
                            definition2DData.Add(entityName, definition);
                        }

                        // The wrapping Scenegraph2D and the entity inside it share one name.
                        writer.WriteLine("Scenegraph2D \"{0}\"", hudFile.Name + @"ActionButton");
                        writer.WriteLine("{");
                        writer.NestedLevel += 1;

                        writer.WriteLine("DialogBoxEntity2D \"{0}\"", hudFile.Name + @"ActionButton");
                        writer.WriteLine("{");
                        writer.NestedLevel += 1;
                        // Uses the control's own bounds for position and size.
                        writer.WriteLine("Translation {0} {1}", control.Bounds.X, control.Bounds.Y); ;
                        writer.WriteLine("Size {0} {1}", control.Bounds.Width, control.Bounds.Height);
                        writer.WriteLine("Definition \"{0}\"", hudFile.Name + @"ActionButton");
                        writer.NestedLevel -= 1;
                        writer.WriteLine("}");
                        // Both nesting levels are undone before the outer brace, so the next graph
                        // starts at the level where this one began.
                        writer.NestedLevel -= 1;
                        writer.WriteLine("}");


                        // Named from HUD plus control name. HUD "Combat" with control
                        // "ActionButton" gives "CombatActionButtonID", starting at 0.
                        variableCollection.AddIntVariable(hudFile.Name + control.Name + "ID", 0);
                    }
                
            }
        }

        /// <summary>
        /// Returns the first control whose name equals the given name exactly. The search is a
        /// linear scan in layout order. Throws ApplicationException when nothing matches, so
        /// callers get either a control or an exception, never null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static LayoutControlFileData GetNamedLayoutControl( string controlFileData, HUDFileData hudFileData )
        {
            foreach( LayoutControlFileData controlData in hudFileData.LayoutControls )
            {
                if( controlData.Name == controlFileData )
                {
                    return( controlData );
                }
            }

            throw( new ApplicationException( "Unrecognised control name" ) );
        }

        /// <summary>
        /// Builds the layout entity for a mandatory HUD button and gives it the name "_HUD" plus
        /// the button name, for example "_HUDInventoryButton". It writes that name back into
        /// button.PublishedButtonName on the loaded file data. It stores an unscaled definition
        /// under a bank-generated name and registers both images. Dictionary.Add throws
        /// ArgumentException if that definition name is already present in definition2DData.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static DialogBoxEntityData BuildMandatoryHudDialogBoxDataFromButton(LayoutButtonFileData button, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection )
        {
            string entityName = @"_HUD" + button.Name;

            DialogBoxEntityData dialogBoxeHudntity = new DialogBoxEntityData(entityName, button.Bounds.Location, button.Bounds.Size, stringBank.GetUniqueString("HudButtonImage"));

            button.PublishedButtonName = entityName;

            // The definition is keyed by the entity's DefinitionName, which came from
            // GetUniqueString("HudButtonImage") above. The entity and its definition are therefore
            // linked by that name.
            definition2DData.Add(dialogBoxeHudntity.DefinitionName, new DialogBoxDefinitionData(dialogBoxeHudntity.DefinitionName, button.ImagePathName, button.HighlightImagePathName));

            dependancyCollection.AddDependantFile( Application.StartupPath + button.ImagePathName );
            dependancyCollection.AddDependantFile( Application.StartupPath + button.HighlightImagePathName );

            return( dialogBoxeHudntity );
        }

        /// <summary>
        /// Turns a layout progress bar into a ProgressBarEntityData under a bank-generated name.
        /// That name is also written back to data.PublishedName. It carries the bounds, image path,
        /// orientation and range, and registers the image as a dependency.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static ProgressBarEntityData BuildEntityFromProgressBarData(LayoutProgressBarFileData data, StringBank stringBank, DependencyCollection dependancyCollection)
        {
            ProgressBarEntityData entityData;
            data.PublishedName = stringBank.GetUniqueString( data.Name );
            entityData = new ProgressBarEntityData(data.PublishedName, data.Bounds.Location, data.Bounds.Size, data.ImagePathName, data.Orientation, data.Minimum, data.Maximum);
            dependancyCollection.AddDependantFile( Application.StartupPath + data.ImagePathName );
            return entityData;
        }

        /// <summary>
        /// Writes every LayoutData of every file entry to targetPathName as consecutive
        /// Scenegraph2D blocks, in dictionary enumeration order. Then it closes the file. An empty
        /// dictionary produces an empty file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void WriteHudScenegraphData( Dictionary<string, List<LayoutData>> layoutData, string targetPathName )
        {
            HierarchicalTextWriter writer = new HierarchicalTextWriter(Dratavex.Utils.WinLatinFile.CreateText(targetPathName));

            foreach (KeyValuePair<string, List<LayoutData>> fileEntry in layoutData)
            {
                foreach (LayoutData layoutDataEntry in fileEntry.Value)
                {
                    WriteScenegraphDataEntry(layoutDataEntry, writer);
                }
            }

            writer.Close();
        }

        /// <summary>
        /// Writes one LayoutData as a named Scenegraph2D block. Each entity writes its own contents
        /// at one extra nesting level, and a blank line follows the closing brace to separate it
        /// from the next block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void WriteScenegraphDataEntry(LayoutData layoutDataEntry, HierarchicalTextWriter writer)
        {
            writer.WriteLine( "Scenegraph2D \"{0}\"", layoutDataEntry.Name );
            
            writer.WriteLine("{");

            writer.NestedLevel = writer.NestedLevel + 1;
            
            foreach( LayoutEntityData entityData in layoutDataEntry.EntityData )
            {
                entityData.WriteData(writer);
            }

            writer.NestedLevel = writer.NestedLevel - 1;

            writer.WriteLine("}");
            writer.WriteLine("");
        }

        #endregion

        #region Inventory Publishing
        /// <summary>
        /// Writes &lt;journey&gt;\&lt;scene&gt;Inventory.txt. It registers the fixed inventory font
        /// and strings first. If the scene's inventory resource exists, it loads that layout,
        /// builds entity data for each control, writes all collected definitions, and then writes
        /// one SceneGraph2D holding the layout entities followed by a fixed set of tab, panel and
        /// action entities. Without the resource the file holds only its header comment lines.
        /// Either way the file becomes a dependency, and every object's localised name and
        /// description are recorded against the font.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CreateInventorySceneGraphFile(LearningJourneyFile journeyFile, SceneFile sceneFile, Guid localeGuid, StringBank definitionsStringBank, FontHandler fontHandler, DependencyCollection dependancyCollection)
        {
            //== create data
            StringBank inventoryDefinitionsStringBank = definitionsStringBank;

            // Definitions collected here are local to this file: they are written below and not
            // returned to the caller.
            Dictionary<string, Definition2DData> definition2DData = new Dictionary<string, Definition2DData>();

            // Unlike the HUD path, this one is built from the journey file passed in.
            string learningJourneyName = journeyFile.Name;

            string targetFilePathName = Path.Combine(Application.StartupPath, "SceneGraphs", learningJourneyName, sceneFile.Name + @"Inventory.txt");

            //----------------------------
            //-- add fonts to handler
            //----------------------------
            DratavexFont font = new DratavexFont(DratavexFont.Type.Arial12);
            // The same font object is used for the fixed entities written below and for the object
            // strings recorded at the end.
            fontHandler.AddFont(font);

            //-- add common text to handler
            fontHandler.AddUsedString(font, @"0123456789/");

            // These five labels match the Text lines of the fixed tab and action buttons written
            // below, so the font records every label it has to show.
            fontHandler.AddUsedString(font, @"Objects");
            fontHandler.AddUsedString(font, @"Information");
            fontHandler.AddUsedString(font, @"Give");
            fontHandler.AddUsedString(font, @"Drop");
            fontHandler.AddUsedString(font, @"Delete");

            // Ensures the journey folder exists before the file is created in it.
            // Directory.CreateDirectory does nothing when the folder already exists.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetFilePathName));
            HierarchicalTextWriter writer = new HierarchicalTextWriter(Dratavex.Utils.WinLatinFile.CreateText(targetFilePathName));

            // Header comment lines are written whether or not the inventory resource exists.
            writer.WriteLine("//--------------------------------------------------------------------------");
            writer.WriteLine("// {0} Inventory", sceneFile.Name);
            writer.WriteLine("//--------------------------------------------------------------------------");
            writer.WriteLine("//Dialog box definitions");

            // The same GUID lookup is repeated for the existence test, the file name and the
            // extraction.
            if (MainForm.InventoryPackagePair.ResourceExists(ThemeGuidController.GetSafeInventoryGuid(journeyFile, sceneFile)))
            {
                string inventoryPath = Path.Combine(Application.StartupPath, "Theme data");

                // The layout is extracted to Theme data\<guid>.inventory and then loaded from disk
                // on the next line.
                string inventoryLayoutTargetPathName = Path.Combine(inventoryPath, ThemeGuidController.GetSafeInventoryGuid(journeyFile, sceneFile) + ".inventory");
                MainForm.InventoryPackagePair.ExtractResource(ThemeGuidController.GetSafeInventoryGuid(journeyFile, sceneFile), inventoryLayoutTargetPathName, true);

                LayoutFile layoutFile = LayoutFile.Load(inventoryLayoutTargetPathName);

                // Collects entity data in control order. Mandatory controls go in through
                // UpdateMandatoryInventoryLayoutEntity, which may swap or rename them first.
                LayoutData layoutData = new LayoutData();
                layoutData.Name = layoutFile.Name;

                    // A first pass registers the fonts of text boxes and thumbnail-name controls,
                    // so they are known before the builders run.
                    foreach (LayoutControlFileData control in layoutFile.Data.LayoutControls)
                    {
                        if (control is LayoutTextBoxFileData)
                        {
                            LayoutTextBoxFileData textbox = (LayoutTextBoxFileData)control;
                            fontHandler.AddFont(textbox.Font);
                        }
                        else if (control is LayoutThumbnailNameFileData)
                        {
                            LayoutThumbnailNameFileData textbox = (LayoutThumbnailNameFileData)control;
                            fontHandler.AddFont(textbox.Font);
                        }
                    }

                    LayoutEntityData layoutEntityData;


                    //--------------------
                    //-- create data
                    foreach (LayoutControlFileData control in layoutFile.Data.LayoutControls)
                    {
                        // Reset on each control, so a builder that returns nothing cannot leave
                        // the previous control's data behind.
                        layoutEntityData = null;

                        // Images and buttons use the local builders, which handle special
                        // textures. Every other control type goes to the shared LayoutPublisher
                        // builder.
                        if (control is LayoutImageFileData)
                        {
                            layoutEntityData = BuildInventoryDialogBoxDataFromImage((LayoutImageFileData)control, definition2DData, inventoryDefinitionsStringBank, dependancyCollection);
                        }
                        else
                            if (control is LayoutButtonFileData)
                            {
                                layoutEntityData = BuildInventoryDialogBoxDataFromButton((LayoutButtonFileData)control, definition2DData, inventoryDefinitionsStringBank, dependancyCollection);
                            }
                            else
                            {
                                // applies to the remaining controls such as progress bars and text boxes
                                layoutEntityData = LayoutPublisher.BuildLayoutEntityDataFromControl(control, definition2DData, inventoryDefinitionsStringBank, dependancyCollection);
                            }

                        // Mandatory controls are always handed on, so they can be renamed or
                        // replaced. Non-mandatory ones are added only when a builder returned
                        // data.
                        if( control.Mandatory )
                        {
                            UpdateMandatoryInventoryLayoutEntity(control.Name, layoutEntityData, layoutData.EntityData);
                        }
                        else if (layoutEntityData != null)
                        {
                            layoutData.EntityData.Add(layoutEntityData);
                        }
                    }

                //-- add dialog boxes to scenegraph
                foreach (KeyValuePair<string, Definition2DData> fileEntry in definition2DData)
                {
                    // Definitions are written before the scene graph that refers to them, in
                    // dictionary enumeration order.
                    fileEntry.Value.WriteData(writer);
                }

                //=== write source file
                writer.WriteLine("//--------------------------------------------------------------------------");
                writer.WriteLine(@"// Scene graph");
                // The graph takes the layout file's name. Layout entities come first, then the
                // fixed entities below, all at one extra nesting level.
                writer.WriteLine("SceneGraph2D \"{0}\"", layoutFile.Name);
                writer.WriteLine("{");

                writer.NestedLevel = writer.NestedLevel + 1;

                //--------------------------------------------------
                //  Write layout data into entity data of scene
                foreach (LayoutEntityData entityData in layoutData.EntityData)
                {
                    entityData.WriteData(writer);
                }

                // From here on every entity is written with literal names, positions and sizes.
                // Only the font path comes from data: the Arial12 font location, with backslashes
                // turned into forward slashes.
                writer.WriteLine(@"TextRectEntity2D ""_InventoryInformationText""");
                writer.WriteLine("{");
                writer.NestedLevel = writer.NestedLevel + 1;
                writer.WriteLine("Translation\t13 13");
                writer.WriteLine("Size\t\t408 77");
                writer.WriteLine("Font      \"{0}\"", font.Location.Replace(@"\", @"/"));
                writer.WriteLine("Colour 1 1 1 1");
                writer.WriteLine("Shadow");
                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");

                // The fixed buttons and panel all refer to a definition called "OptionButton",
                // which is not among the definitions added in this method.
                writer.WriteLine( @"DialogBoxEntity2D ""_InventoryInformationPanel""" );
                writer.WriteLine("{");
                writer.NestedLevel = writer.NestedLevel + 1;
                writer.WriteLine("Translation\t13 117");
                writer.WriteLine("Size\t\t65 58");
                writer.WriteLine("Definition\t\"OptionButton\"");
                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");

                // Each tab button contains a centred TextEntity2D whose text is one of the labels
                // recorded with the font handler above.
                writer.WriteLine(@"DialogBoxEntity2D ""_InventoryObjectTabButton""");
                writer.WriteLine("{");
                writer.NestedLevel += 1;
                writer.WriteLine("Translation\t10 4");
                writer.WriteLine("Size\t\t108 20");
                writer.WriteLine("Definition\t\"OptionButton\"");
                writer.WriteLine("TextEntity2D \"_InventoryObjectTabButtonText\"");
                writer.WriteLine("{");
                writer.NestedLevel += 1;
                writer.WriteLine("Translation\t54 11");
                writer.WriteLine("XAlignment centre");
                writer.WriteLine("YAlignment centre");
                writer.WriteLine("Font\t\"{0}\"", font.Location.Replace(@"\", @"/"));
                writer.WriteLine("Shadow");
                writer.WriteLine("Text\t\"Objects\"");
                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");
                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");

                writer.WriteLine(@"DialogBoxEntity2D ""_InventoryInformationTabButton""");
                writer.WriteLine("{");
                writer.NestedLevel += 1;
                writer.WriteLine("Translation\t120 4");
                writer.WriteLine("Size\t\t108 20");
                writer.WriteLine("Definition\t\"OptionButton\"");
                writer.WriteLine("TextEntity2D \"_InventoryInformationTabButtonText\"");
                writer.WriteLine("{");
                writer.NestedLevel += 1;
                writer.WriteLine("Translation\t54 11");
                writer.WriteLine("XAlignment centre");
                writer.WriteLine("YAlignment centre");
                writer.WriteLine("Font\t\"{0}\"", font.Location.Replace(@"\", @"/"));
                writer.WriteLine("Shadow");
                writer.WriteLine("Text\t\"Information\"");
                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");
                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");

                // The Give, Drop and Delete buttons are written with the same Translation and
                // Size, so all three occupy the same rectangle.
                writer.WriteLine(@"DialogBoxEntity2D ""_InventoryGiveButton""");
                writer.WriteLine("{");
                writer.NestedLevel += 1;

                writer.WriteLine("Translation\t166 386");
                writer.WriteLine("Size\t\t88 32");
                writer.WriteLine("Definition\t\"OptionButton\"");
                writer.WriteLine("TextEntity2D \"_InventoryGiveButtonText\"");
                writer.WriteLine("{");
                writer.NestedLevel += 1;

                writer.WriteLine("Translation\t48 16");
                writer.WriteLine("XAlignment centre");
                writer.WriteLine("YAlignment centre");
                writer.WriteLine("Font\t\"{0}\"", font.Location.Replace(@"\", @"/"));
                writer.WriteLine("Shadow");
                writer.WriteLine("Text\t\"Give\"");

                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");
                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");

                writer.WriteLine(@"DialogBoxEntity2D ""_InventoryDropButton""");
                writer.WriteLine("{");
                writer.NestedLevel += 1;

                writer.WriteLine("Translation\t166 386");
                writer.WriteLine("Size\t\t88 32");
                writer.WriteLine("Definition\t\"OptionButton\"");
                writer.WriteLine("TextEntity2D \"_InventoryDropButtonText\"");
                writer.WriteLine("{");
                writer.NestedLevel += 1;

                writer.WriteLine("Translation\t48 16");
                writer.WriteLine("XAlignment centre");
                writer.WriteLine("YAlignment centre");
                writer.WriteLine("Font\t\"{0}\"", font.Location.Replace(@"\", @"/"));
                writer.WriteLine("Shadow");
                writer.WriteLine("Text\t\"Drop\"");

                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");
                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");

                writer.WriteLine(@"DialogBoxEntity2D ""_InventoryDeleteButton""");
                writer.WriteLine("{");

                writer.NestedLevel += 1;
                writer.WriteLine("Translation\t166 386");
                writer.WriteLine("Size\t\t88 32");
                writer.WriteLine("Definition\t\"OptionButton\"");
                writer.WriteLine("TextEntity2D \"_InventoryDeleteButtonText\"");
                writer.WriteLine("{");

                writer.NestedLevel += 1;
                writer.WriteLine("Translation\t48 16");
                writer.WriteLine("XAlignment centre");
                writer.WriteLine("YAlignment centre");
                writer.WriteLine("Font\t\"{0}\"", font.Location.Replace(@"\", @"/"));
                writer.WriteLine("Shadow");
                writer.WriteLine("Text\t\"Delete\"");
                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");

                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");

                // Returns to the outer level so the closing brace matches the SceneGraph2D opening
                // line.
                writer.NestedLevel = writer.NestedLevel - 1;

                //--------------------------
                writer.WriteLine("}");    //   close Scene graph
            }

            //----------------------------
            //-- write file  - force save of target file to avoid UAC issues etc
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetFilePathName));
            // The directory is recreated and the file marked writable while the writer, opened
            // earlier, is still open; only then is it closed.
            Dratavex.Utils.FileName.MakeFileWritable(targetFilePathName);
            writer.Close();
            // Added even when the inventory resource was missing and the file holds only its
            // header.
            dependancyCollection.AddDependantFile(targetFilePathName);

            //----------------------------
            //-- add object descriptions and names to handler
            foreach (KeyValuePair<string, ObjectData> objectEntry in sceneFile.ObjectData)
            {
                // Each object's inventory description and display name, in the requested locale,
                // are recorded as used strings of the inventory font.
                string objectText = sceneFile.LocalisedStringTable.GetLocaleString(objectEntry.Value.InventoryDescriptionStringGuid, localeGuid);
                fontHandler.AddUsedString(font, objectText);

                objectText = sceneFile.LocalisedStringTable.GetLocaleString(objectEntry.Value.DisplayNameStringGuid, localeGuid);
                fontHandler.AddUsedString(font, objectText);
            }
        }

        /// <summary>
        /// Prepares a mandatory inventory entity before it is appended. "_InventoryObjectThumbnail"
        /// is dropped in favour of a new SpriteEntityData with the same name, translation and size.
        /// Six fixed names get their entity renamed to exactly the control name, replacing the
        /// bank-generated one, so runtime code can find them. Any other name is appended unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void UpdateMandatoryInventoryLayoutEntity(string name, LayoutEntityData layoutEntityData, List<LayoutEntityData> entityData)
        {
            // The sprite replaces the built entity rather than being added next to it, and the
            // early return keeps the original out of the list.
            if (name == "_InventoryObjectThumbnail")
            {
                // the thumbnail is replaced by a sprite at the same position
                SpriteEntityData mandatoryEntityData = new SpriteEntityData(name, layoutEntityData.Translation, layoutEntityData.Size);
                // Reads Translation and Size from layoutEntityData, so a built entity is required
                // for this name.
                entityData.Add(mandatoryEntityData);
                return;
            }
            else if (name == "_InventoryObjectDescription")
            {
                // give layout entity data better code reference
                layoutEntityData.Name = name;
            }
            else if (name == "_InventoryInformationText")
            {
                // give layout entity data better code reference
                layoutEntityData.Name = name;
            }
            else if (name == "_InventoryCurrentEntity")
            {
                // give layout entity data better code reference
                layoutEntityData.Name = name;
            }
            else if (name == "_InventoryGiveButtonText")
            {
                // give layout entity data better code reference
                layoutEntityData.Name = name;
            }
            else if (name == "_InventoryDropButtonText")
            {
                // give layout entity data better code reference
                layoutEntityData.Name = name;
            }
            else if (name == "_InventoryDeleteButtonText")
            {
                // give layout entity data better code reference
                layoutEntityData.Name = name;
            }


            // Every path except the thumbnail ends here, so each mandatory control adds exactly
            // one entry.
            entityData.Add(layoutEntityData);
        }

        /// <summary>
        /// Builds an inventory dialog box from an image, with unique names for both the entity and
        /// its definition. Two texture files, recognised by path suffix, get definitions with
        /// per-axis border fractions. Any other image gets a plain definition with no highlight.
        /// The image is registered as a dependency.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static DialogBoxEntityData BuildInventoryDialogBoxDataFromImage(LayoutImageFileData image, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection)
        {
            // Used only for the dependency; the definition stores ImagePathName as given.
            string pathName = Application.StartupPath + image.ImagePathName;

            // The entity name comes from the control name and the definition name from "Image",
            // both through the shared bank, so repeated control names still give distinct
            // entities.
            DialogBoxEntityData dialogBoxData = new DialogBoxEntityData(stringBank.GetUniqueString(image.Name), image.Bounds.Location, image.Bounds.Size, stringBank.GetUniqueString("Image"));

            // EndsWith here is case-sensitive, so "simpleblack.dds" gets the plain definition
            // instead.
            if (image.ImagePathName.EndsWith(@"SimpleBlack.dds"))
            {
                float u = 16; // The total texture dimensions 
                float v = 16;

                // Each array holds three fractions of the texture's size. For a 16-pixel texture,
                // 4, 8 and 4 give 0.25, 0.5 and 0.25, which together cover the full width or
                // height.
                float[] border = { 4.0f / u, 8.0f / u, 4.0f / u }; // splits up the dds in to a series of boxes. 
                float[] borderv = { 4.0f / v, 8.0f / v, 4.0f / v };

                // Add throws ArgumentException if the bank ever returns a definition name already
                // in the dictionary.
                definition2DData.Add(dialogBoxData.DefinitionName, new DialogBoxDefinitionData(dialogBoxData.DefinitionName, image.ImagePathName, "", border, borderv));
            }
            else
                if (image.ImagePathName.EndsWith(@"InventoryPanel.dds"))
                {
                    float u = 16; // The total texture dimensions 
                    float v = 64;

                    // The horizontal split on a 16-pixel width is 7/16, 2/16 and 7/16, that is
                    // 0.4375, 0.125 and 0.4375, summing to 1.
                    float[] outerBorder = { 7.0f / u, 2.0f / u, 7.0f / u }; // splits up the dds in to a series of boxes. 
                    // The vertical split on a 64-pixel height is 41/64, 2/64 and 8/64, that is
                    // 0.640625, 0.03125 and 0.125, summing to 0.796875.
                    float[] innerBorder = { 41.0f / v, 2.0f / v, 8.0f / v };

                    definition2DData.Add(dialogBoxData.DefinitionName, new DialogBoxDefinitionData(dialogBoxData.DefinitionName, image.ImagePathName, "", outerBorder, innerBorder));
                }
                else
                {
                    // The fallback passes no border arrays and an empty highlight path.
                    definition2DData.Add(dialogBoxData.DefinitionName, new DialogBoxDefinitionData(dialogBoxData.DefinitionName, image.ImagePathName, ""));
                }

            dependancyCollection.AddDependantFile(pathName);

            return dialogBoxData;
        }

        /// <summary>
        /// Builds an inventory dialog box from a button under a unique name, which is also written
        /// back into button.PublishedButtonName. Buttons using the shared skin texture get
        /// definitions with texture positions and border fractions when they carry one of three
        /// fixed names. All other buttons get a plain definition with normal and highlight images.
        /// Both images are registered as dependencies.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static DialogBoxEntityData BuildInventoryDialogBoxDataFromButton(LayoutButtonFileData button, Dictionary<string, Definition2DData> definition2DData, StringBank stringBank, DependencyCollection dependancyCollection)
        {
            string entityName = stringBank.GetUniqueString(button.Name);

            DialogBoxEntityData dialogBoxData = new DialogBoxEntityData(entityName, button.Bounds.Location, button.Bounds.Size, stringBank.GetUniqueString("ButtonImage")); 
            
            button.PublishedButtonName = entityName;

            // Case-sensitive suffix test. Only skin-texture buttons can take the special cases
            // below.
            if (button.ImagePathName.EndsWith(@"UFISkinTpage.dds"))
            {
                // Close button
                if (button.Name == "_InventoryCloseButton")
                {
                    float u = 1024; // The total texture dimensions
                    float v = 1024;

                    // On a 1024-pixel texture, 32 pixels is 0.03125, and the other two entries are
                    // 0.
                    float[] border = { 32.0f / u, 0.0f, 0.0f }; // splits up the dds in to a series of boxes. 
                    float[] borderv = { 32.0f / v, 0.0f, 0.0f };

                    // Texture positions as fractions: 60/1024 = 0.05859375 and 430/1024 =
                    // 0.419921875. The second position, 188/1024 = 0.18359375, is 128 pixels, or
                    // 0.125, further along u at the same v.
                    float[] borderPositions1 = { 60.0f / u, 430.0f / v };
                    
                    float[] borderPositions2 = { 188.0f / u, 430.0f / v };

                    definition2DData.Add(dialogBoxData.DefinitionName, new DialogBoxDefinitionData(dialogBoxData.DefinitionName, button.ImagePathName, button.HighlightImagePathName,borderPositions1,borderPositions2, border, borderv));
                }
                else
                if (button.Name == "_InventoryNextButton")
                {
                    float u = 1024; // The total texture dimensions
                    float v = 1024;

                    float[] border = { 32.0f / u, 0.0f, 0.0f }; // splits up the dds in to a series of boxes. 
                    float[] borderv = { 32.0f / v, 0.0f, 0.0f };

                    // 157/1024 = 0.1533203125 and 367/1024 = 0.3583984375. The second position,
                    // 285/1024 = 0.2783203125, is again 0.125 further along u.
                    float[] borderPositions1 = { 157.0f / u, 367.0f / v };

                    float[] borderPositions2 = { 285.0f / u, 367.0f / v };

                    definition2DData.Add(dialogBoxData.DefinitionName, new DialogBoxDefinitionData(dialogBoxData.DefinitionName, button.ImagePathName, button.HighlightImagePathName, borderPositions1, borderPositions2, border, borderv));
                }
                else
                if (button.Name == "_InventoryBackButton")
                {
                    float u = 1024; // The total texture dimensions
                    float v = 1024;

                    float[] border = { 32.0f / u, 0.0f, 0.0f }; // splits up the dds in to a series of boxes. 
                    float[] borderv = { 32.0f / v, 0.0f, 0.0f };

                    // 125/1024 = 0.1220703125 at the same v of 0.3583984375. The second position,
                    // 253/1024 = 0.2470703125, is again 0.125 further along u.
                    float[] borderPositions1 = { 125.0f / u, 367.0f / v };

                    float[] borderPositions2 = { 253.0f / u, 367.0f / v };

                    definition2DData.Add(dialogBoxData.DefinitionName, new DialogBoxDefinitionData(dialogBoxData.DefinitionName, button.ImagePathName, button.HighlightImagePathName, borderPositions1, borderPositions2, border, borderv));
                }
                else
                {
                    // A skin-texture button with any other name falls back to the plain
                    // definition.
                    definition2DData.Add(dialogBoxData.DefinitionName, new DialogBoxDefinitionData(dialogBoxData.DefinitionName, button.ImagePathName, button.HighlightImagePathName));
                }
            }
            else
            {
                // everything else gets normal processing
                definition2DData.Add(dialogBoxData.DefinitionName, new DialogBoxDefinitionData(dialogBoxData.DefinitionName, button.ImagePathName, button.HighlightImagePathName));
            }

            // Both images are registered whichever definition was chosen.
            dependancyCollection.AddDependantFile(Application.StartupPath + button.ImagePathName);
            dependancyCollection.AddDependantFile(Application.StartupPath + button.HighlightImagePathName);

            return dialogBoxData;
        }
        #endregion

        #region ScenegraphPublishing
        /// <summary>
        /// Delegates with an empty special-case map, so every object uses its own key as its
        /// definition name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CreateSceneGraphFile(string learningJourneyName, SceneFile sceneFile, InteractionManager interactionManager, DependencyCollection dependancyCollection, ScenePublisher.PublishContext context)
        {
            Dictionary<string, string> specialCaseDefinitionsUIDS = new Dictionary<string, string>();

            CreateSceneGraphFile(learningJourneyName, sceneFile, interactionManager, dependancyCollection, context, specialCaseDefinitionsUIDS);
        }

        /// <summary>
        /// Writes &lt;journey&gt;\&lt;scene&gt;Entities.txt. Billboard definitions come first. Then
        /// a SceneGraph block holds the player start, the environment, NPCs, objects, billboard
        /// entities and user cameras, in that order. The finished file is added to the
        /// dependencies.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CreateSceneGraphFile(string learningJourneyName, SceneFile sceneFile, InteractionManager interactionManager, DependencyCollection dependancyCollection, ScenePublisher.PublishContext context, Dictionary<string, string> specialCaseDefinitionsUIDS)
        {
            // The folder is the learningJourneyName parameter, and the file name is the scene name
            // with "Entities.txt" appended.
            string entityFile = Path.Combine(Application.StartupPath, "SceneGraphs", learningJourneyName, sceneFile.Name + "Entities.txt");

            // Set up our writers.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(entityFile));
            // The folder is created and the file made writable before the writer is opened on it.
            Dratavex.Utils.FileName.MakeFileWritable(entityFile);
            HierarchicalTextWriter entityWriter = new HierarchicalTextWriter(Dratavex.Utils.WinLatinFile.CreateText(entityFile));

            // Write out a list of all billboard definitions
            PublishBillboardDefinitions(sceneFile, entityWriter);

            // Write out scene.
            entityWriter.WriteLine("SceneGraph \"{0}\"", sceneFile.Name);
            entityWriter.WriteLine("{");
            entityWriter.NestedLevel += 1;

            // Write out player character information.
            entityWriter.WriteLine("StartPosition {0:F8} {1:F8} {2:F8}", sceneFile.PlayerCharacterData.PlayerStartX, sceneFile.PlayerCharacterData.PlayerStartY, sceneFile.PlayerCharacterData.PlayerStartZ);
            entityWriter.WriteLine("StartAngle {0:F8}", sceneFile.PlayerCharacterData.PlayerAngle);
            entityWriter.WriteLine("");

            // This may throw ApplicationException for an unsupported environment extension. The
            // writer would then be left unclosed, and the file would not be added to the
            // dependencies.
            PublishEnvironment(sceneFile, entityWriter, context, dependancyCollection);

            PublishNPCEntities(sceneFile, entityWriter, interactionManager);

            // The special-case map lets chosen objects use another definition name. See
            // PublishObjectEntities.
            PublishObjectEntities(sceneFile, entityWriter, interactionManager, specialCaseDefinitionsUIDS);

            PublishBillboardEntities(sceneFile, entityWriter, dependancyCollection);

            PublishCameraEntities(sceneFile, entityWriter, interactionManager);

            // Undoes the level raised after the SceneGraph opening line, so the closing brace
            // aligns with it.
            entityWriter.NestedLevel -= 1;
            entityWriter.WriteLine("}");

            entityWriter.Close();

            dependancyCollection.AddDependantFile(entityFile);
        }

        /// <summary>
        /// Creates &lt;journey&gt;\&lt;scene&gt;HandWrittenSceneGraph.txt with a three-line comment
        /// header, but only when the file does not exist yet. Content already in the file is never
        /// overwritten when the scene is published again. The file is added to the dependencies
        /// whether or not it was just created.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CreateHandWrittenScenegraphFile(string learningJourneyName, SceneFile sceneFile, DependencyCollection dependencyCollection)
        {
            string handWrittenSceneGraphFile = Path.Combine(Application.StartupPath, "SceneGraphs", learningJourneyName, sceneFile.Name + "HandWrittenSceneGraph.txt");

            if (!File.Exists(handWrittenSceneGraphFile))
            {
                // Built with explicit CRLF line ends, so the header is the same whatever the
                // platform's newline.
                string fileData = "";

                fileData += "//--------------------------------------------------------------------------\r\n";
                fileData += "// Hand written Scenegraphs\r\n";
                fileData += "//--------------------------------------------------------------------------\r\n";

                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(handWrittenSceneGraphFile));
                Dratavex.Utils.FileName.MakeFileWritable(handWrittenSceneGraphFile);

                // The using block disposes the writer even if Write throws.
                using (TextWriter tw = Dratavex.Utils.WinLatinFile.CreateText(handWrittenSceneGraphFile))
                {
                    tw.Write(fileData);
                }
            }

            // Add the scenegraph file to dependency list so that it is easier to track.
            dependencyCollection.AddDependantFile(handWrittenSceneGraphFile);
        }
        #endregion
        #region EnvironmentPublishing
        /// <summary>
        /// Chooses what to write from the environment file's extension. ".environment" and
        /// ".compiledenvironment" give a main entity named "Environment" followed by numbered
        /// entities for the additional models. ".bin" and ".cpp" give a terrain entity. ".p3d"
        /// gives nothing. Any other extension throws ApplicationException. The tests are exact and
        /// case-sensitive, so ".Environment" throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PublishEnvironment(SceneFile sceneFile, HierarchicalTextWriter writer, ScenePublisher.PublishContext context, DependencyCollection dependancyCollection)
        {
            // If EnvironmentFilePath is already rooted, Path.Combine returns it unchanged;
            // otherwise it is resolved under the startup folder.
            string filePath = Path.Combine(Application.StartupPath, sceneFile.EnvironmentData.EnvironmentFilePath);

            // First check to see if we have an environment file.
            string extension = Path.GetExtension(filePath);

            // Path.GetExtension includes the leading dot, which is why the literals below start
            // with one.
            if (extension == ".environment")
            {
                // Any previously built information.
                EnvironmentFile environmentFile = EnvironmentFile.Load(filePath);

                // Only the main model takes the geometry file. Additional models pass an empty
                // geometry path, so they write no Geometry line.
                PublishEnvironmentEntity("Environment", environmentFile.MainModelFileName, environmentFile.GeometryFileName, writer, dependancyCollection);

                // Numbering starts at 2 because the main entity is the first one. Two additional
                // models become "Environment2" and "Environment3".
                uint counter = 2;

                foreach (string additionFile in environmentFile.AdditionalModelFileNames)
                {
                    PublishEnvironmentEntity("Environment" + counter, additionFile, "", writer, dependancyCollection);

                    ++counter;
                }
            }
            else if (extension == ".compiledenvironment")
            {
                // Any newly compiled information;
                CompiledEnvironmentFile compiledEnvironment = AssetManager.Instance.GetCompiledEnvironment(filePath);

                PublishEnvironmentEntity("Environment", compiledEnvironment.MainModelPathName, compiledEnvironment.GeometryPathName, writer, dependancyCollection);

                // The same numbering as above: the additional models become "Environment2",
                // "Environment3" and so on.
                uint counter = 2;

                foreach (string additionFile in compiledEnvironment.AdditionalModelPathNames)
                {
                    PublishEnvironmentEntity("Environment" + counter, additionFile, "", writer, dependancyCollection);

                    ++counter;
                }
            }
            else if (extension == ".bin" || extension == ".cpp")
            {
                // The full path is passed in; PublishTerrainEntity shortens it only after
                // collecting dependencies from it.
                PublishTerrainEntity("Terrain", filePath, writer, context, dependancyCollection);
            }
            else if (extension == ".p3d")
            {
                // Plain model files publish no environment entity.
                return;
            }
            else
            {
                // Stops the whole scene-graph publish, because nothing here catches it.
                throw new ApplicationException("Unsupported environment file extension");
            }
        }

        /// <summary>
        /// Writes one static RenderableEntity at the origin with no rotation, and records its model
        /// and, if given, geometry as dependencies under the Models folder. geometryPathName must
        /// not be null, because Replace is called on it. Pass "" to leave out the Geometry line.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PublishEnvironmentEntity(string entityName, string modelPathName, string geometryPathName, HierarchicalTextWriter writer, DependencyCollection dependancyCollection)
        {
            // Forward slashes are written to the file. The same slash form is then combined under
            // Models for the dependency paths below.
            modelPathName = modelPathName.Replace('\\', '/');
            geometryPathName = geometryPathName.Replace('\\', '/');

            // Write out the entity
            writer.WriteLine("RenderableEntity \"{0}\"", entityName);
            writer.WriteLine("{");
            writer.NestedLevel += 1;
            writer.WriteLine("Static");
            writer.WriteLine("Translation 0 0 0");
            writer.WriteLine("EulerRotation 0 0 0");
            writer.WriteLine("Model \"{0}\"", modelPathName);
            // An empty geometry path leaves out the Geometry line. The geometry dependency below
            // is skipped under the same test.
            if (geometryPathName.Length > 0)
            {
                writer.WriteLine("Geometry \"{0}\"", geometryPathName);
            }

            writer.WriteLine("MainLit 0");
            writer.WriteLine("Frozen");
            writer.NestedLevel -= 1;
            writer.WriteLine("}");

            string modelFileName = Path.Combine(Application.StartupPath, "Models", modelPathName);
            // Models go through the model-specific dependency call, while the geometry file uses
            // the plain one.
            dependancyCollection.AddDependantModelFile(modelFileName);

            if (geometryPathName.Length > 0)
            {
                string geometryFileName = Path.Combine(Application.StartupPath, "Models", geometryPathName);
                dependancyCollection.AddDependantFile(geometryFileName);
            }
        }

        /// <summary>
        /// Writes a Terrain entity whose Loc is the terrain path with the startup-folder prefix
        /// removed. Dependencies are collected only when context is Export, and only from the full
        /// path, before that prefix is removed, because AddTerrainDependencies loads the terrain
        /// from it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PublishTerrainEntity(string entityName, string terrainPathName, HierarchicalTextWriter writer, ScenePublisher.PublishContext context, DependencyCollection dependancyCollection)
        {
            terrainPathName = terrainPathName.Replace('\\', '/');

            // Dependencies are gathered only for an Export publish; other contexts write the
            // entity alone.
            if (context == ScenePublisher.PublishContext.Export)
            {
                AddTerrainDependencies(terrainPathName, dependancyCollection);
            }

            // The prefix is the startup path plus the platform separator, for example "C:\App\".
            terrainPathName = Dratavex.Text.StringHelper.RemoveICaseSubStringFromStart(terrainPathName, Application.StartupPath + Path.DirectorySeparatorChar);

            writer.WriteLine("Terrain \"{0}\"", entityName);
            writer.WriteLine("{");
            writer.NestedLevel = writer.NestedLevel + 1;

            writer.WriteLine("Loc \"{0}\"", terrainPathName);

            // The translation and flag values are fixed literals and do not depend on the terrain.
            writer.WriteLine("Translation -10000 0 -10000");
            writer.WriteLine("Objects 1");
            writer.WriteLine("Clutter 1");

            writer.NestedLevel -= 1;
            writer.WriteLine("}");
        }

        /// <summary>
        /// Loads the terrain reference and registers everything it needs. That covers the terrain
        /// and WRP files; the files in the data folder and in its subfolders one level down, except
        /// those ending in "Layers"; clutter and object models; surface detail textures; and
        /// material files with their textures. Models are looked for under the startup folder first
        /// and then under the developer-suite folder; anything found in neither place is only
        /// logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AddTerrainDependencies(string terrainPathName, DependencyCollection dependancyCollection)
        {
            TerrainHelper.TerrainRef terrainRef = TerrainHelper.TerrainRef.Load(terrainPathName, true);
            // The second place where clutter and object models are looked for, with a trailing
            // backslash so names can be appended directly.
            string destinationResourceDirectory = Dratavex.Utils.VBS2Configuration.DeveloperSuiteDirectory + "\\";
            string resourceDirectory = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar;
            // The trailing backslash lets "data\" be appended directly below.
            string terrainFileDir = Path.GetDirectoryName(terrainPathName) + "\\";

            string wrpFile = terrainRef.WrpFilePath;
            // Both paths are stored with backslashes, like the other dependency paths in this
            // method.
            dependancyCollection.AddDependantFile(terrainPathName.Replace("/", "\\"));
            dependancyCollection.AddDependantFile(wrpFile.Replace("/", "\\"));

            // For a terrain in C:\T\ the data folder is C:\T\data\. Directory.GetFiles throws
            // DirectoryNotFoundException if that folder is missing.
            string dataDirectory = string.Format("{0}data\\", terrainFileDir);

            List<string> directories = new List<string>();
            // Files directly inside the data folder are taken; only the loop below goes one level
            // deeper.
            directories.AddRange(Directory.GetFiles(dataDirectory, "*", SearchOption.TopDirectoryOnly));
            string[] subTerrainsdirectories = Directory.GetDirectories(dataDirectory);

            foreach (string eachDir in subTerrainsdirectories)
            {
                // The test is on the full directory path and is case-sensitive, so data\Layers and
                // data\MyLayers are both skipped, but data\layers is not.
                if(!eachDir.EndsWith("Layers"))
                    directories.AddRange(Directory.GetFiles(eachDir, "*", SearchOption.TopDirectoryOnly));
            }

            // Sorts each file found. The three texture extensions go through the texture-specific
            // call. ".db" files are skipped. Anything else is added as a plain file unless its
            // path contains ".svn" or its extension is ".pvr".
            foreach (string sourceProjectFile in directories)
            {
                string extension = Path.GetExtension(sourceProjectFile);

                // The extension tests are case-sensitive, so ".PNG" does not match here and is
                // added as a plain file further down.
                if ((extension == @".paa") || (extension == @".pac") || string.Equals(extension, ".png"))
                {
                    dependancyCollection.AddDependantModelTextureFile(sourceProjectFile.Replace(@"/", @"\"));
                }
                else if (string.Equals(extension, ".db"))
                {
                    continue;
                }
                else if (!sourceProjectFile.Contains(@".svn") && extension != ".pvr")
                {
                    dependancyCollection.AddDependantFile(sourceProjectFile.Replace(@"/", @"\"));
                }
            }

            foreach (string regionFile in terrainRef.ClutterModels)
            {
                // Clutter model names are relative and appended straight onto the startup folder
                // path.
                string filePath = string.Format(@"{0}{1}", resourceDirectory, regionFile);

                if (File.Exists(filePath))
                {
                    // The alias prefix is pushed just for this one add and then popped, so it
                    // applies only to models found under the startup folder.
                    dependancyCollection.PushFileAliasPefix(@"VBS2\userDir\");

                    dependancyCollection.AddDependantModelFile(filePath);

                    dependancyCollection.PopFileAliasPefix();
                }
                else
                {
                    // Fallback to the developer-suite folder, where models are added without the
                    // alias prefix.
                    filePath = string.Format(@"{0}{1}", destinationResourceDirectory, regionFile);

                    if (File.Exists(filePath))
                    {
                        dependancyCollection.AddDependantModelFile(filePath);
                    }
                    else
                    {
                        // A clutter model missing from both folders is logged and skipped, and
                        // publishing carries on.
                        LogFile.Add(@"Could not find clutter file ""{0}"", file not added to dependencies", regionFile);
                    }
                }
            }

            foreach (string surface in terrainRef.SurfaceFiles)
            {
                // For surface "grass" this is <data folder>grass_detail_co.png.
                string diffuseFilePath = string.Format(@"{0}{1}_detail_co.png", dataDirectory, surface);

                if (File.Exists(diffuseFilePath))
                {
                    dependancyCollection.AddDependantFile(diffuseFilePath);
                }
                else
                {
                    LogFile.Add(@"Could not find surface file ""{0}"", file not added to dependencies", diffuseFilePath);
                }
            }

            // Object models follow the same two-folder lookup and alias rule as the clutter models
            // above.
            foreach (string objectName in terrainRef.WRPFile.ObjectNames)
            {
                string modelPath = string.Format(@"{0}{1}", resourceDirectory, objectName);

                if (File.Exists(modelPath))
                {
                    dependancyCollection.PushFileAliasPefix(@"VBS2\userDir\");

                    dependancyCollection.AddDependantModelFile(modelPath);

                    dependancyCollection.PopFileAliasPefix();
                }
                else
                {
                    modelPath = string.Format(@"{0}{1}", destinationResourceDirectory, objectName);

                    if (File.Exists(modelPath))
                    {
                        dependancyCollection.AddDependantModelFile(modelPath);
                    }
                    else
                    {
                        LogFile.Add(@"Could not find model file ""{0}"", file not added to dependencies", modelPath);
                    }
                }
            }

            //Our materials are handled now by the global material list.
            foreach (string materialName in terrainRef.WRPFile.MaterialNames)
            {
                // Material names are combined under the startup folder; only materials that exist
                // there are processed.
                string materialPath = Path.Combine(Application.StartupPath, materialName);

                if (File.Exists(materialPath))
                {
                    List<string> textures = new List<string>();

                    List<string> modTextures = new List<string>();

                    dependancyCollection.AddDependantFile(materialPath);
                    // This call does not take materialName, so it produces the same texture lists
                    // for every material that exists. Those textures are added once for each such
                    // material.
                    terrainRef.WRPFile.GetTexturesRequired(textures, modTextures, resourceDirectory);
                    
                    //handle the diffuse detail textures differently.
                    foreach (string textureName in textures)
                    {
                        // The first list goes through the texture-specific call, and the second
                        // list is added as plain files.
                        dependancyCollection.AddDependantModelTextureFile(textureName);
                    }
                    foreach (string bTextureName in modTextures)
                    {
                        dependancyCollection.AddDependantFile(bTextureName);
                    }
                }
                else
                {
                    // A missing material is logged and skipped, and its textures are not
                    // collected.
                    LogFile.Add(@"Could not find material file ""{0}"", file not added to dependencies", materialName);
                }
            }
        }
        #endregion

        #region Characters and objects


        /// <summary>
        /// Writes one static NPC block for each entry in NPCData and then for each entry in
        /// SelrovelCharacterData, in that order and with the same layout. The definition name is
        /// the key plus ScenePublisher.EntityDefinitionSuffix. An Interaction line is written only
        /// when the named interaction exists in interactionManager.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PublishNPCEntities(SceneFile sceneFile, HierarchicalTextWriter writer, InteractionManager interactionManager)
        {
            foreach (KeyValuePair<string, NPCData> npcEntry in sceneFile.NPCData)
            {
                string interactionName = npcEntry.Value.Interaction;
                writer.WriteLine("NPC \"{0}\"", npcEntry.Key);
                writer.WriteLine("{");
                writer.NestedLevel = writer.NestedLevel + 1;
                // Translation, rotation and scale are written using their own string form after
                // the keyword.
                writer.WriteLine("Translation {0}", npcEntry.Value.Translation);
                writer.WriteLine("EulerRotation {0}", npcEntry.Value.RotationAngles);
                writer.WriteLine("Scale {0}", npcEntry.Value.Scale);
                writer.WriteLine("Static");
                writer.WriteLine("Definition \"{0}\"", npcEntry.Key + ScenePublisher.EntityDefinitionSuffix);

                // An unknown or empty interaction name just leaves out the line.
                if (interactionManager.InteractionExists(interactionName))
                {
                    writer.WriteLine("Interaction \"{0}\"", interactionName);
                }

                writer.NestedLevel -= 1;
                writer.WriteLine("}");
                writer.WriteLine("");
            }

            // Second character collection, written after all NPCData entries in the same block
            // form.
            foreach (KeyValuePair<string, SelrovelCharacterData> selrovelCharacterEntry in sceneFile.SelrovelCharacterData)
            {
                writer.WriteLine("NPC \"{0}\"", selrovelCharacterEntry.Key);
                writer.WriteLine("{");
                writer.NestedLevel = writer.NestedLevel + 1;
                writer.WriteLine("Translation {0}", selrovelCharacterEntry.Value.Translation);
                writer.WriteLine("EulerRotation {0}", selrovelCharacterEntry.Value.RotationAngles);
                writer.WriteLine("Scale {0}", selrovelCharacterEntry.Value.Scale);
                writer.WriteLine("Static");
                writer.WriteLine("Definition \"{0}\"", selrovelCharacterEntry.Key + ScenePublisher.EntityDefinitionSuffix);

                string interactionName = selrovelCharacterEntry.Value.Interaction;

                // The same existence test as for NPCs.
                if (interactionManager.InteractionExists(interactionName))
                {
                    writer.WriteLine("Interaction \"{0}\"", interactionName);
                }
                writer.NestedLevel = writer.NestedLevel - 1;
                writer.WriteLine("}");
                writer.WriteLine("");
            }
        }

        /// <summary>
        /// Writes one static InteractionEntity for each scene object. The definition name is
        /// normally the object key plus ScenePublisher.EntityDefinitionSuffix. When
        /// specialCaseDefinitionsUIDS has an entry for the key, that entry replaces the key.
        /// Collectable objects always get the fixed "CollectObjectInteraction" and never their own
        /// interaction.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PublishObjectEntities(SceneFile sceneFile, HierarchicalTextWriter writer, InteractionManager interactionManager, Dictionary<string, string> specialCaseDefinitionsUIDS)
        {
            foreach (KeyValuePair<string, ObjectData> objectEntry in sceneFile.ObjectData)
            {
                string objectDefinitionName = objectEntry.Key + ScenePublisher.EntityDefinitionSuffix;

                if (specialCaseDefinitionsUIDS.ContainsKey(objectEntry.Key))
                {
                    // For example, a map entry "Cup" → "Mug" makes object "Cup" refer to the
                    // definition "Mug" plus the suffix, while the entity keeps the name "Cup".
                    objectDefinitionName = specialCaseDefinitionsUIDS[objectEntry.Key] + ScenePublisher.EntityDefinitionSuffix;
                }

                writer.WriteLine("InteractionEntity \"{0}\"", objectEntry.Key);
                writer.WriteLine("{");
                writer.NestedLevel += 1;
                writer.WriteLine("Translation {0}", objectEntry.Value.Translation);
                writer.WriteLine("EulerRotation {0}", objectEntry.Value.RotationAngles);
                writer.WriteLine("Scale {0}", objectEntry.Value.Scale);
                writer.WriteLine("Static");
                writer.WriteLine("Definition \"{0}\"", objectDefinitionName);


                string interactionName = objectEntry.Value.Interaction;
                // Being collectable overrides the object's own interaction, even when that
                // interaction exists.
                if (objectEntry.Value.IsCollectable)
                {
                    writer.WriteLine("Interaction \"CollectObjectInteraction\"");
                }
                else
                if (interactionManager.InteractionExists(interactionName))
                {
                    // Otherwise the object's own interaction is written only when it exists; if
                    // not, no line is written.
                    writer.WriteLine("Interaction \"{0}\"", interactionName);
                }

                writer.NestedLevel -= 1;
                writer.WriteLine("}");
                writer.WriteLine("");
            }
        }

        /// <summary>
        /// Writes a BillboardMaterials block with one material script for each distinct billboard
        /// file, followed by the Billboard definitions for each file. Files count as the same when
        /// their paths match ignoring case. With no billboards in the scene nothing is written, not
        /// even the empty block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PublishBillboardDefinitions(SceneFile sceneFile, HierarchicalTextWriter writer)
        {
            // Create the dictionary of billboard objects.
            Dictionary<string, CompiledBillboardFile> billboards = new Dictionary<string, CompiledBillboardFile>();

            string billboardFilePath;
            CompiledBillboardFile billboard;

            // Generate a list of unique billboards.

            foreach (KeyValuePair<string, BillboardData> billboardEntry in sceneFile.BillboardData)
            {
                // Lower-casing the key makes "Trees\A.bb" and "trees\a.bb" one entry. The header
                // is loaded from the first path as written.
                billboardFilePath = (billboardEntry.Value.BillboardFilePath).ToLower();

                if (!billboards.ContainsKey(billboardFilePath))
                {
                    billboard = (CompiledBillboardFile)CompiledBillboardFile.LoadHeader(billboardEntry.Value.BillboardFilePath);
                    billboards.Add(billboardFilePath, billboard);
                }
            }

            if (billboards.Count > 0)
            {
                writer.WriteLine("BillboardMaterials");
                // AddCodeBrace and RemoveCodeBrace bracket the material scripts;
                // PublishBillboardDefinition uses the same pair for each definition block.
                writer.AddCodeBrace();

                foreach (CompiledBillboardFile billboardFile in billboards.Values)
                {
                    MaterialDefinitionPublisher.BuildBillboardMaterialScript(billboardFile, writer, false);
                }

                writer.RemoveCodeBrace();

                // Definitions come after the materials block. The files are visited in the same
                // dictionary order as the materials.
                foreach (CompiledBillboardFile billboardFile in billboards.Values)
                {
                    PublishBillboardDefinition(billboardFile, writer);
                }
            }
        }

        /// <summary>
        /// Writes one Billboard definition for each animation, named after the billboard and the
        /// animation. Each one points at a material named with "Anim_" between the two. For
        /// billboard "Tree" with animation "Sway" this gives "Tree_Sway" and material
        /// "TreeAnim_Sway". Every animation shares the billboard's texel rectangle.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PublishBillboardDefinition(CompiledBillboardFile billboard, HierarchicalTextWriter writer)
        {
            foreach (CompiledBillboardFile.BillboardAnimation billboardAnimation in billboard.Animations)
            {
                writer.WriteLine("Billboard \"{0}_{1}\"", billboard.Name, billboardAnimation.Name);
                writer.AddCodeBrace();

                // The same texture offset and size from the billboard header are written for every
                // animation.
                writer.WriteLine("TexelCoordsUV\t{0} {1} {2} {3}", billboard.texU, billboard.texV, billboard.texWidth, billboard.texHeight);
                writer.WriteLine("RawMaterial\t\"{0}Anim_{1}\"", billboard.Name, billboardAnimation.Name);
                writer.RemoveCodeBrace();
            }
        }

        /// <summary>
        /// Writes one static BillboardEntity for each scene billboard and registers the texture and
        /// normal maps of its materials as dependencies. The header is loaded again for each entry,
        /// even when several entries share a file. Each entity refers to the definition for the
        /// first animation, so every billboard needs at least one animation or the index lookup
        /// throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PublishBillboardEntities(SceneFile sceneFile, HierarchicalTextWriter writer, DependencyCollection dependency)
        {
            CompiledBillboardFile billboard;

            foreach (KeyValuePair<string, BillboardData> billboardEntry in sceneFile.BillboardData)
            {
                billboard = (CompiledBillboardFile)CompiledBillboardFile.LoadHeader(billboardEntry.Value.BillboardFilePath);

                // Despite the variable name, this holds the billboard's Name, which forms the
                // definition name together with an animation name.
                string billboardFilePath = billboard.Name;

                foreach (Dratavex.Materials.Material material in billboard.Materials)
                {
                    // Only maps that are set are registered, each combined under the startup
                    // folder.
                    if (material.TextureMap.IsSet)
                    {
                        dependency.AddDependantFile(Path.Combine(Application.StartupPath, material.TextureMap.Value.Name));
                    }

                    if (material.NormalMap.IsSet)
                    {
                        dependency.AddDependantFile(Path.Combine(Application.StartupPath, material.NormalMap.Value.Name));
                    }
                }

                writer.WriteLine("BillboardEntity \"{0}\"", billboardEntry.Key);
                writer.WriteLine("{");
                writer.NestedLevel += 1;

                // A missing translation is written as the origin.
                if (billboardEntry.Value.Translation != null)
                {
                    writer.WriteLine("Translation {0}", billboardEntry.Value.Translation);
                }
                else
                {
                    writer.WriteLine("Translation 0 0 0");
                }

                // A missing scale is written as 1 1 1.
                if (billboardEntry.Value.Scale != null)
                {
                    writer.WriteLine("Scale {0}", billboardEntry.Value.Scale);
                }
                else
                {
                    writer.WriteLine("Scale 1 1 1");
                }

                writer.WriteLine("Static");

                // Matches the "<Name>_<Animation>" names written by PublishBillboardDefinition,
                // using animation 0.
                writer.WriteLine("BillboardDefinition \"{0}_{1}\"", billboardFilePath, billboard.Animations[0].Name);

                writer.NestedLevel -= 1;
                writer.WriteLine("}");
                writer.WriteLine("");
            }
        }

        #endregion

        #region Camera publishing
        /// <summary>
        /// Writes a Camera block for each scene camera of type User, named with the key followed by
        /// "CameraEntity", so camera "Intro" becomes "IntroCameraEntity". It carries translation
        /// and absolute rotation. Cameras of every other type are skipped and write nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PublishCameraEntities(SceneFile sceneFile, HierarchicalTextWriter writer, InteractionManager interactionManager)
        {
            foreach (KeyValuePair<string, CameraData> cameraEntry in sceneFile.CameraData)
            {
                // Only cinematic cameras are written to this scenegraph.
                switch (cameraEntry.Value.Type)
                {
                    case CameraData.CameraType.User:
                        {
                            writer.WriteLine("Camera \"{0}CameraEntity\"", cameraEntry.Key);
                            writer.WriteLine("{");
                            writer.NestedLevel = writer.NestedLevel + 1;
                            writer.WriteLine("Translation {0}", cameraEntry.Value.Translation);
                            // The absolute rotation is used, not a rotation relative to anything
                            // else.
                            writer.WriteLine("EulerRotation {0}", cameraEntry.Value.AbsoluteRotation);
                            writer.NestedLevel = writer.NestedLevel - 1;
                            writer.WriteLine("}");
                            writer.WriteLine("");
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }

        #endregion
    }
}
