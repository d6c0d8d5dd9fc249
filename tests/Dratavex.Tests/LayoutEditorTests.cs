/*
 * Drives the layout editor as a user would, but through reflection. Field reads a private field by
 * name, which gives the tests the canvas, toolbox, menus and property grid. Mouse and Drag call
 * the canvas's protected mouse handlers with left-button events. Draw checks a toolbox radio
 * button and then drags, and Click performs a menu or toolbar item. The tests open editors on a
 * saved layout file, on in-memory LayoutFileData or on a HUD file, or reach them through the main
 * window's dialogs inside the JourneyTests and SceneEditingTests helpers. They then check bounds,
 * control order, undo and redo, and what is written back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dratavex.IO;
using JalleNix;
using Xunit;

namespace Dratavex.Tests
{
    /// <summary>
    /// The layout editor driven the way its user drives it: toolbox, mouse on the canvas, menus,
    /// property grid, and the files it opens and saves.
    /// </summary>
    public class LayoutEditorTests
    {
        /// <summary>
        /// Looks up a non-public instance field on the runtime type of the owner, so private fields
        /// declared only on a base class are not found. A wrong name makes GetField return null and
        /// the GetValue call then throws, and a wrong T fails at the cast.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static List<LayoutControl> Controls(LayoutEditorForm form)
        {
            // Returns the editor's own list object, not a snapshot, so a list taken before drawing
            // sees every later add, removal and reorder.
            return Field<List<LayoutControl>>(form, "controls");
        }

        static void Mouse(LayoutEditorForm form, string action, Point at)
        {
            // Events are raised on the picture box the editor draws on, which is the control whose
            // mouse handlers the editor hooks.
            PictureBox canvas = Field<PictureBox>(form, "pictureBoxEditor");
            // action must complete a protected Control method name such as Down, Move or Up; each
            // event is a single left click at the given point with a wheel delta of 0.
            typeof(Control).GetMethod("OnMouse" + action, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(canvas, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
        }

        static void Drag(LayoutEditorForm form, int x1, int y1, int x2, int y2)
        {
            // Only one Move is sent between Down and Up, so the editor sees the end point
            // directly; a drag that starts and ends on the same point acts as a click that picks
            // the control under it.
            Mouse(form, "Down", new Point(x1, y1));
            Mouse(form, "Move", new Point(x2, y2));
            Mouse(form, "Up", new Point(x2, y2));
        }

        static void Draw(LayoutEditorForm form, LayoutEditorForm.ToolboxControlType tool, int x1, int y1, int x2, int y2)
        {
            TabPage toolbox = Field<TabPage>(form, "tabPageToolbox");
            // The tool is found by comparing the enum value with each radio button's Tag; First
            // throws if no button carries that tool.
            toolbox.Controls.OfType<RadioButton>().First(button => tool.Equals(button.Tag)).Checked = true;
            Drag(form, x1, y1, x2, y2);
        }

        static void Click(LayoutEditorForm form, string item)
        {
            // PerformClick goes through the item's normal Click handler, so a disabled item does
            // nothing.
            Field<ToolStripItem>(form, item).PerformClick();
        }

        [Fact]
        public void OpensALayoutFileOrInteractionDataAndSavesItBack()
        {
            string path = Path.Combine(TestPaths.NewTempDirectory(), "Page.layout");
            Guid imageId = Guid.NewGuid();
            Guid textId = Guid.NewGuid();
            LayoutFile file = new LayoutFile();
            file.Name = "Page";
            // The image starts at (10, 20) with size 30 by 40; the move below shifts it to (15,
            // 26).
            file.Data.LayoutControls.Add(new LayoutImageFileData(imageId, "Image1", false, new Rectangle(10, 20, 30, 40), "", true));
            // Right justification, red and a true mandatory flag are values the assertions can
            // tell apart from defaults after the round trip.
            file.Data.LayoutControls.Add(new LayoutTextBoxFileData(textId, "Text1", true, new Rectangle(100, 50, 80, 20), "Hello", false,
                new DratavexFont(DratavexFont.Type.Arial12), Color.Red, Alignment.Type.Left, Alignment.Type.Top, Justification.Type.Right));
            file.Save(path);

            // This constructor opens the file at path; closing the form writes the controls back
            // to that same path, which the load below relies on.
            using (LayoutEditorForm form = new LayoutEditorForm("Page", path, LayoutEditorForm.UserControls.Standard))
            {
                form.Show();
                // The move command works on the control looked up by its UID, so no selection is
                // needed: 10 + 5 = 15 and 20 + 6 = 26, with the size unchanged.
                form.DoCommand(new ControlMoveCommand(form.GetControl(imageId), new Size(5, 6)));
                form.Close();
            }

            LayoutFileData saved = LayoutFile.Load(path).Data;
            Assert.Equal(new Rectangle(15, 26, 30, 40), saved.LayoutControls[0].Bounds);
            LayoutTextBoxFileData text = (LayoutTextBoxFileData)saved.LayoutControls[1];
            // Colours are compared by ToArgb because Color.Red, a known colour, is not Equal to a
            // colour rebuilt from its ARGB value even when the channels match.
            Assert.Equal(new object[] { "Hello", Justification.Type.Right, Color.Red.ToArgb(), true },
                new object[] { text.DisplayName, text.TextJustification, text.Color.ToArgb(), text.Mandatory });

            // An interaction page is edited in memory: closing writes the controls back into it.
            using (LayoutEditorForm form = new LayoutEditorForm("Page", saved, LayoutEditorForm.UserControls.Label))
            {
                form.Show();
                // Send to back moves the text box from index 1 to index 0, and the assertion at
                // the end sees that order written into saved.
                form.DoCommand(new ControlSendToBackCommand(Controls(form), form.GetControl(textId)));
                form.Close();
                // Closing an in-memory page ends with DialogResult.OK, which is how the caller can
                // tell that the controls were written back.
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // saved is the very object the editor was given, so its list already shows the new
            // order without any reload.
            Assert.Equal(new[] { textId, imageId }, saved.LayoutControls.Select(c => c.UID));
        }

        [Fact]
        public void ToolboxControlsAreDrawnMovedResizedOrderedClonedAndDeletedWithUndo()
        {
            using (LayoutEditorForm form = new LayoutEditorForm("Page", new LayoutFileData(), LayoutEditorForm.UserControls.Standard))
            {
                form.Show();
                List<LayoutControl> controls = Controls(form);
                // Dragging from (120, 80) up to (20, 20) still gives a positive rectangle, (20,
                // 20, 100, 60), so the editor orders the corners itself.
                Draw(form, LayoutEditorForm.ToolboxControlType.Image, 120, 80, 20, 20);
                // A drag of 100 by 30 from (300, 200) gives (300, 200, 100, 30) without any size
                // clamping.
                Draw(form, LayoutEditorForm.ToolboxControlType.AdvancedImage, 300, 200, 400, 230);
                LayoutControl image = controls[0];
                Assert.Equal(new Rectangle(20, 20, 100, 60), image.Bounds);
                Assert.Equal(new Rectangle(300, 200, 100, 30), controls[1].Bounds);

                // The press at (50, 50) lands inside the image, so the drag moves it: (20, 20)
                // becomes (60, 40).
                Drag(form, 50, 50, 90, 70);     // moves the image by (40, 20)
                // After the move the image's bottom-right corner is at (60+100, 40+60) = (160,
                // 100), so this press hits its grip and the size grows from 100 by 60 to 120 by
                // 70.
                Drag(form, 160, 100, 180, 110); // its bottom-right grip grows it by (20, 10)
                Assert.Equal(new Rectangle(60, 40, 120, 70), image.Bounds);

                Click(form, "contextBringToFront");
                // The image was at index 0; bringing it to the front puts it last, at index 1.
                Assert.Same(image, controls[1]);
                Click(form, "menuEditClone");
                // The clone is appended at the end of the list, so deleting it next brings the
                // count back to 2.
                Assert.Equal(3, controls.Count);
                Assert.Equal("Image3", controls[2].Name);
                Click(form, "menuEditDelete");
                Assert.Equal(2, controls.Count);

                // The rubber band from (5, 5) to (600, 400) covers both controls, so the next
                // delete removes everything.
                Drag(form, 5, 5, 600, 400);     // drag-selects both
                Click(form, "menuEditDelete");
                Assert.Empty(controls);

                // Six undos reverse, newest first, the two deletes, the clone, the bring-to-front,
                // the resize and the move, but not the two draws; so the image is back at its
                // drawn bounds and at index 0.
                for (int i = 0; i < 6; i++)
                    Click(form, "toolStripUndo");
                Assert.Equal(new Rectangle(20, 20, 100, 60), image.Bounds);
                Assert.Same(image, controls[0]);
                Click(form, "toolStripRedo");
                // One redo reapplies only the move, so the position returns to (60, 40) while the
                // size stays 100 by 60.
                Assert.Equal(new Rectangle(60, 40, 100, 60), image.Bounds);
                form.Close();
            }
        }

        [Fact]
        public void PropertyGridEditsAreUndoableCommands()
        {
            using (LayoutEditorForm form = new LayoutEditorForm("Page", new LayoutFileData(), LayoutEditorForm.UserControls.Standard))
            {
                form.Show();
                Draw(form, LayoutEditorForm.ToolboxControlType.Image, 20, 20, 120, 80);
                LayoutControl image = Controls(form)[0];
                // The grid's selected object is the drawn control's property wrapper; setting
                // values through its descriptors takes the same path as an edit typed into the
                // grid.
                object data = Field<PropertyGrid>(form, "propertyGridMain").SelectedObject;
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(data);

                properties["Name"].SetValue(data, "Logo");
                properties["Size"].SetValue(data, new Size(5, 200));
                properties["StretchToFit"].SetValue(data, true);
                Assert.Equal("Logo", image.Name);
                // The width 5 is raised to 10 while the height 200 is kept as given.
                Assert.Equal(new Size(10, 200), image.Size); // never below the minimum size
                Assert.True(((LayoutImage)image).StretchToFit);

                // Two undos reverse StretchToFit and then Size; the rename is left in place and is
                // not checked again.
                Click(form, "toolStripUndo");
                Click(form, "toolStripUndo");
                Assert.Equal(new Size(100, 60), image.Size);
                Assert.False(((LayoutImage)image).StretchToFit);
                form.Close();
            }
        }

        // An image picked outside the program folder is copied into its Textures folder once the
        // user answers Yes, so the saved layout holds a path below that root.
        [Fact]
        public void ImageFromOutsideTheProgramFolderIsCopiedIntoTextures()
        {
            string outside = Path.Combine(TestPaths.NewTempDirectory(), "Outside.dds");
            // The copy sits in a new temp directory, outside the program folder, which is what
            // triggers the copy prompt.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Textures", "Common", "DefaultMCQ.dds"), outside);
            TestPaths.InstallProgram();
            using (LayoutEditorForm form = new LayoutEditorForm("Page", new LayoutFileData(), LayoutEditorForm.UserControls.Standard))
            using (Timer yes = new Timer { Interval = 50 })
            {
                form.Show();
                Draw(form, LayoutEditorForm.ToolboxControlType.Image, 20, 20, 120, 80);
                LayoutImage image = (LayoutImage)Controls(form)[0];
                // The timer gives Yes to every open message box; setting ImagePathName below
                // blocks in that modal box, and the timer keeps ticking in its message loop.
                yes.Tick += delegate { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList()) box.DialogResult = DialogResult.Yes; };
                yes.Start();
                image.ImagePathName = outside;
                yes.Stop();
                // After Yes the path points into the Textures folder under the program's startup
                // path instead of the temp directory.
                Assert.Equal(Path.Combine(Application.StartupPath, "Textures"), Path.GetDirectoryName(image.ImagePathName));
                Assert.True(File.Exists(image.ImagePathName));
                // The copy is removed so Textures does not keep it for later tests.
                File.Delete(image.ImagePathName);
                form.Close();
            }
        }

        // Add New in the theme resource selection, for a layout and for a HUD: the proposed name is
        // accepted, and the copy of the default is edited and added under that name.
        [Fact]
        public void ThemeLayoutAndHudAddedNewAreEditedAndAddedUnderTheirNames()
        {
            JourneyTests.WithMainForm(mainForm =>
            {
                // The same Add New path is run once for a collection layout and once for a HUD,
                // with the file extension and tool chosen from hud.
                foreach (ThemeResourceSelectionForm.ThemeResource kind in new[] { ThemeResourceSelectionForm.ThemeResource.Collection, ThemeResourceSelectionForm.ThemeResource.HUD })
                {
                    bool hud = kind == ThemeResourceSelectionForm.ThemeResource.HUD;
                    string name = null;
                    using (ThemeResourceSelectionForm form = new ThemeResourceSelectionForm(kind, Guid.Empty))
                    {
                        form.Show();
                        // Answering clicks Add New and then handles, in turn, the name form
                        // (keeping its proposed name and pressing OK) and the editor on the copied
                        // default, where one control is drawn before the editor is closed.
                        JourneyTests.Answering(DialogResult.OK, () => Field<IButtonControl>(form, "buttonAddNew").PerformClick(),
                            add => { name = ((AddThemeResourceForm)add).NewResourceName; Field<IButtonControl>(add, "buttonOK").PerformClick(); },
                            editor => { Draw((LayoutEditorForm)editor, hud ? LayoutEditorForm.ToolboxControlType.HudImage : LayoutEditorForm.ToolboxControlType.Image, 20, 20, 120, 80); editor.Close(); });
                    }
                    var pair = hud ? MainForm.HUDPackagePair : MainForm.CollectionLayoutPackagePair;
                    string copy = Path.Combine(TestPaths.NewTempDirectory(), name + (hud ? ".hud" : ".layout"));
                    // The new resource is found by the file name made from the accepted name plus
                    // its extension, and is extracted to a temp file so it can be loaded.
                    pair.ExtractResource(pair.LookupUserResourceGuid(Path.GetFileName(copy)), copy, true);
                    // The last control is the one just drawn, since new controls go to the end of
                    // the list: a 100 by 60 drag from (20, 20).
                    Assert.Equal(new Rectangle(20, 20, 100, 60), (hud ? HUDFile.Load(copy).Data.LayoutControls : LayoutFile.Load(copy).Data.LayoutControls).Last().Bounds);
                }
            });
        }

        // Journey Properties > Theme > HUD > Add New: a progress bar drawn in the new HUD (it has no
        // image yet) is there again when Update opens the HUD; so is one drawn in a new custom
        // interaction when, after File > Save All, the scene's Edit opens the scene again and Edit
        // opens the interaction.
        [Fact]
        public void ProgressBarWithNoImageIsThereWhenReopened()
        {
            SceneEditingTests.WithOpenScene((mainForm, world, scene) =>
            {
                // BeginInvoke posts the click, so each handler returns before the click opens the
                // next modal form, which Answering then handles in turn.
                Action<Form, string> later = (form, button) => form.BeginInvoke((Action)Field<IButtonControl>(form, button).PerformClick);
                Form reopened = null;
                // The chain runs Journey Properties, the HUD tab at index 2, Select HUD, Add New,
                // OK for the name, drawing the bar, then Update on the same selection, which opens
                // the saved HUD again.
                JourneyTests.Answering(DialogResult.OK, () => Field<ToolStripItem>(mainForm, "contextJourneyProperties").PerformClick(),
                    properties => { Field<TabControl>(properties, "tabControl").SelectedIndex = 2; later(properties, "buttonSelectHUD"); },
                    selection => later(selection, "buttonAddNew"),
                    add => later(add, "buttonOK"),
                    editor => { Draw((LayoutEditorForm)editor, LayoutEditorForm.ToolboxControlType.HudProgressBar, 20, 20, 120, 40); editor.Close(); },
                    selection => later(selection, "buttonUpdate"),
                    editor => { reopened = editor; editor.Close(); });
                // The reopened editor must still hold exactly one HUD progress bar, a 100 by 20
                // drag from (20, 20), even though it has no image set.
                Assert.Equal(new Rectangle(20, 20, 100, 20), Controls(Assert.IsType<LayoutEditorForm>(reopened)).OfType<LayoutHudProgressBar>().Single().Bounds);

                JourneyTests.Answering(DialogResult.OK, () => Field<ToolStripItem>(mainForm, "menuCreateInteraction").PerformClick(),
                    pick => { Field<ComboBox>(pick, "comboBoxInteractions").SelectedItem = "Custom"; later(pick, "buttonOK"); },
                    editor => { Draw((LayoutEditorForm)editor, LayoutEditorForm.ToolboxControlType.ProgressBar, 20, 20, 120, 40); editor.Close(); });
                // Saving everything and editing the scene again reloads it from disk, so the next
                // check reads the saved interaction and not one held in memory.
                SceneEditingTests.SaveAllAndEditScene(mainForm);
                JourneyTests.Answering(DialogResult.OK, () => Field<InteractionHandler>(mainForm, "interactionHandler").EditInteraction(MainForm.CurrentJourneyFile, MainForm.CurrentSceneFile, "Custom1"),
                    editor => { reopened = editor; editor.Close(); });
                // Single fails if the bar was lost or duplicated on reopening.
                Assert.Equal(new Rectangle(20, 20, 100, 20), Controls(Assert.IsType<LayoutEditorForm>(reopened)).OfType<LayoutProgressBar>().Single().Bounds);
            }, open => true);
        }

        [Fact]
        public void NewThemeResourceNameMustBeFreeAndSpaceFreeUnlessAllowed()
        {
            List<string> existing = new List<string> { "NewHUD1" };
            // NewHUD1 is both taken and the suggested name, so the form proposes the next free
            // number.
            using (AddThemeResourceForm form = new AddThemeResourceForm(existing, "NewHUD1", 0))
            {
                form.Show();
                TextBox name = Field<TextBox>(form, "textBoxName");
                System.Windows.Forms.Button ok = Field<System.Windows.Forms.Button>(form, "buttonOK");
                Assert.Equal("NewHUD2", form.NewResourceName);
                Assert.True(ok.Enabled);
                // A space disables OK without the AllowSpaces flag; a taken name and an empty name
                // disable it too.
                name.Text = "My HUD";
                Assert.False(ok.Enabled);
                name.Text = "NewHUD1";
                Assert.False(ok.Enabled);
                name.Text = "";
                Assert.False(ok.Enabled);
            }
            // With AllowSpaces the name New Layout1 is accepted, and OK is enabled as the form
            // opens.
            using (AddThemeResourceForm form = new AddThemeResourceForm(existing, "New Layout1", AddThemeResourceForm.AddThemeResourceFormFlags.AllowSpaces))
            {
                form.Show();
                Assert.True(Field<System.Windows.Forms.Button>(form, "buttonOK").Enabled);
            }
        }

        // The front one of two images is sent backward, another tool is taken and then Select
        // again, and a click on the empty canvas drops the pick; Bring Forward, still on, leaves
        // the order.
        [Fact]
        public void BringForwardWithThePickDroppedOnTheCanvasLeavesTheOrder()
        {
            using (LayoutEditorForm form = new LayoutEditorForm("Page", new LayoutFileData(), LayoutEditorForm.UserControls.Standard))
            {
                form.Show();
                List<LayoutControl> controls = Controls(form);
                Draw(form, LayoutEditorForm.ToolboxControlType.Image, 20, 20, 120, 80);
                Draw(form, LayoutEditorForm.ToolboxControlType.Image, 300, 200, 400, 260);
                // The second image, the one drawn last and so picked, moves one step back, and
                // sent records the order that results.
                Click(form, "contextSendBackward");
                LayoutControl[] sent = controls.ToArray();

                TabPage toolbox = Field<TabPage>(form, "tabPageToolbox");
                // Taking another tool and then Select again is part of the sequence under test,
                // before the pick is dropped.
                toolbox.Controls.OfType<RadioButton>().First(button => LayoutEditorForm.ToolboxControlType.Image.Equals(button.Tag)).Checked = true;
                toolbox.Controls.OfType<RadioButton>().First(button => LayoutEditorForm.ToolboxControlType.Select.Equals(button.Tag)).Checked = true;
                // A click at (600, 400) hits neither image (their bounds end at (120, 80) and
                // (400, 260)), so no control is picked afterwards.
                Mouse(form, "Down", new Point(600, 400));
                Mouse(form, "Up", new Point(600, 400));
                Click(form, "contextBringForward");

                // With nothing picked, Bring Forward must leave the list exactly as it was after
                // the send backward.
                Assert.Equal(sent, controls);
                form.Close();
            }
        }

        // A bitmap progress bar's filled and empty images, on a page and on a HUD, are set from
        // the property grid, each to its own image, and undo puts the empty one back.
        [Fact]
        public void BitmapProgressBarImagesAreSetFromThePropertyGrid()
        {
            // Three 40 by 10 PNG files are written under the program's Textures folder, so the
            // property grid takes them without a copy prompt.
            string[] png = new string[3];
            for (int i = 0; i < png.Length; i++)
            {
                png[i] = Path.Combine(Application.StartupPath, "Textures", "Bar" + i + ".png");
                Directory.CreateDirectory(Path.GetDirectoryName(png[i]));
                using (Bitmap bitmap = new Bitmap(40, 10))
                    bitmap.Save(png[i], System.Drawing.Imaging.ImageFormat.Png);
            }
            LayoutFileData page = new LayoutFileData();
            page.LayoutControls.Add(new LayoutBitmapProgressBarFileData(Guid.NewGuid(), "Bar1", false, new Rectangle(10, 10, 40, 10), png[0], png[0]));
            // The page bar and the HUD bar both start with png[0] as their filled and their empty
            // image.
            page.LayoutControls.Add(new LayoutHudBitmapProgressBarFileData(Guid.NewGuid(), "Bar2", false, new Rectangle(10, 100, 40, 10), png[0], png[0], false));
            using (LayoutEditorForm form = new LayoutEditorForm("Page", page, LayoutEditorForm.UserControls.Standard))
            {
                form.Show();
                // The y values 15 and 105 fall inside the page bar (10 to 20) and the HUD bar (100
                // to 110) in turn.
                foreach (int y in new[] { 15, 105 })
                {
                    // A zero-length drag at (20, y) acts as a click that picks the bar there, so
                    // the grid then edits that bar.
                    Drag(form, 20, y, 20, y);
                    LayoutControl bar = Controls(form).Single(c => c.Bounds.Contains(20, y));
                    object data = Field<PropertyGrid>(form, "propertyGridMain").SelectedObject;
                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(data);
                    properties["FilledImage"].SetValue(data, png[1]);
                    properties["EmptyImage"].SetValue(data, png[2]);
                    Assert.Equal(new[] { png[1], png[2] }, new[] { properties["FilledImage"].GetValue(data), properties["EmptyImage"].GetValue(data) });
                    // One undo reverses only the later EmptyImage edit: filled stays png[1] and
                    // empty returns to png[0].
                    Click(form, "toolStripUndo");
                    Assert.Equal(new[] { png[1], png[0] }, new[] { properties["FilledImage"].GetValue(data), properties["EmptyImage"].GetValue(data) });
                }
                form.Close();
            }
        }

        // A label item drawn on a label interaction's page gets a background image from the
        // property grid; undo takes the image away again.
        [Fact]
        public void LabelItemBackgroundImageSetFromThePropertyGridIsUndone()
        {
            TestPaths.InstallProgram();
            using (LayoutEditorForm form = new LayoutEditorForm("Page", new LayoutFileData(), LayoutEditorForm.UserControls.Label))
            {
                form.Show();
                Draw(form, LayoutEditorForm.ToolboxControlType.LabelItem, 20, 20, 120, 80);
                LayoutLabelItem item = (LayoutLabelItem)Controls(form)[0];
                object data = Field<PropertyGrid>(form, "propertyGridMain").SelectedObject;
                // A DDS file from the installed Textures folder is used as the label item's
                // background.
                TypeDescriptor.GetProperties(data)["BackgroundImage"].SetValue(data, Path.Combine(Application.StartupPath, "Textures", "Common", "DefaultMCQ.dds"));
                Assert.NotNull(item.Image);
                Click(form, "toolStripUndo");
                // The undo of that single edit leaves the item with no image at all.
                Assert.Null(item.Image);
                form.Close();
            }
        }

        // An advanced image's coordinates changed in its image editor leave the control as it
        // was until OK (so Cancel keeps them), and after OK, undo puts the old ones back.
        [Fact]
        public void AdvancedImageCoordinatesAreKeptOnCancelAndRestoredByUndo()
        {
            using (LayoutEditorForm form = new LayoutEditorForm("Page", new LayoutFileData(), LayoutEditorForm.UserControls.Standard))
            {
                form.Show();
                Draw(form, LayoutEditorForm.ToolboxControlType.AdvancedImage, 20, 20, 120, 80);
                LayoutAdvancedImage image = (LayoutAdvancedImage)Controls(form)[0];
                object data = Field<PropertyGrid>(form, "propertyGridMain").SelectedObject;
                PropertyDescriptor property = TypeDescriptor.GetProperties(data)["Image"];
                // The editor works on the properties handed to it, and the control is unchanged
                // until they are set through the grid.
                using (AdvancedImagePropertyEditor editor = new AdvancedImagePropertyEditor((AdvancedImageProperties)property.GetValue(data)))
                {
                    editor.ImageProperties.TextureCoords[0] = 0.5f;
                    editor.ImageProperties.Widths[0] = 0.25f;
                    // Both values are still 0 on the control after the edits, which is what a
                    // Cancel would keep.
                    Assert.Equal(new[] { 0f, 0f }, new[] { image.TextureCoords[0], image.Widths[0] });
                    // Setting the edited properties through the descriptor is the step that
                    // applies them, as one undoable command.
                    property.SetValue(data, editor.ImageProperties);
                }
                Assert.Equal(new[] { 0.5f, 0.25f }, new[] { image.TextureCoords[0], image.Widths[0] });
                Click(form, "toolStripUndo");
                // One undo puts both the texture coordinate and the width back to 0.
                Assert.Equal(new[] { 0f, 0f }, new[] { image.TextureCoords[0], image.Widths[0] });
                form.Close();
            }
        }

        // A HUD's mandatory bitmap progress bar, selected on the canvas, takes the filled and the
        // empty image set in the property grid, each into its own path.
        [Fact]
        public void MandatoryHudBitmapProgressBarTakesItsFilledAndEmptyImages()
        {
            JourneyTests.WithMainForm(mainForm =>
            {
                // The three images go under the program's Textures folder so each has a path below
                // the program root.
                string[] images = new[] { "BarFull", "BarEmpty", "BarNew" }.Select(name => Path.Combine(Application.StartupPath, "Textures", name + ".png")).ToArray();
                foreach (string image in images)
                    using (Bitmap bitmap = new Bitmap(40, 10)) bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
                Guid id = Guid.NewGuid();
                HUDFile file = new HUDFile();
                file.Name = "BarHUD";
                // The bar is mandatory and starts with filled as images[0] and empty as images[1].
                file.Data.LayoutControls.Add(new LayoutHudBitmapProgressBarFileData(id, "Bar", true, new Rectangle(10, 10, 40, 10), images[0], images[1], false));
                // The HUD file is saved under the program's Resources folder and is deleted again
                // at the end.
                string path = Path.Combine(Application.StartupPath, "Resources", "BarHUD.hud");
                file.Save(path);

                using (LayoutEditorForm form = new LayoutEditorForm("BarHUD", path, LayoutEditorForm.UserControls.Hud))
                {
                    form.Show();
                    LayoutHudBitmapProgressBar bar = (LayoutHudBitmapProgressBar)form.GetControl(id);
                    // A click at (20, 15) falls inside the bar's bounds (10, 10, 40, 10) and picks
                    // it.
                    Drag(form, 20, 15, 20, 15);
                    object data = Field<PropertyGrid>(form, "propertyGridMain").SelectedObject;
                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(data);
                    // Filled becomes BarNew and empty becomes BarFull, so a swapped or shared path
                    // shows in the assertion.
                    properties["FilledImage"].SetValue(data, images[2]);
                    properties["EmptyImage"].SetValue(data, images[0]);
                    Assert.Equal(new[] { images[2], images[0] }, new[] { bar.FilledImagePathName, bar.EmptyImagePathName });
                    form.Close();
                }
                File.Delete(path);
            });
        }
    }
}
