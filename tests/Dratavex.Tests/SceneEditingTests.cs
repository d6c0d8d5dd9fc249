using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Utils;
using JalleNix;
using JalleNix.Commands;
using Xunit;

namespace Dratavex.Tests
{
    [Collection("WinForms")]
    public class SceneEditingTests
    {
        // The viewport of MainForm hosts the engine and the world of the edited scene.
        static void WithWorld(Action<World> body)
        {
            using (Form form = new Form())
            using (Panel viewport = new Panel())
            {
                form.Controls.Add(viewport);
                using (Dratavex.Engine.Engine engine = new Dratavex.Engine.Engine(IntPtr.Zero, viewport.Handle, form.Handle))
                using (World world = new World("Scene1"))
                {
                    body(world);
                }
            }
        }

        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        // MainForm stands behind the licence check: the commands get the main window with the
        // journey and scene it would have open.
        internal static MainForm NewMainForm(LearningJourneyFile journey, SceneFile scene)
        {
            MainForm mainForm = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            GC.SuppressFinalize(mainForm);
            typeof(MainForm).GetField("theMainForm", Any).SetValue(null, mainForm);
            typeof(MainForm).GetField("currentJourneyFile", Any).SetValue(null, journey);
            typeof(MainForm).GetField("currentSceneFile", Any).SetValue(null, scene);
            typeof(MainForm).GetField("journeyTreeNode", Any).SetValue(mainForm, new TreeNode());
            return mainForm;
        }

        // Place an object, move and rotate it with undo and redo, save the scene and read the
        // transform back; delete it and undo brings it back with its texts.
        [Fact]
        public void PlacedObjectIsMovedUndoneRedoneSavedAndRestoredAfterDelete()
        {
            WithWorld(world =>
            {
                string dir = TestPaths.NewTempDirectory();
                LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "J.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
                SceneFile scene = new SceneFile(journey.CurrentLocaleGuid, Path.Combine(dir, "S.scene"), "Environments\\E.compiledenvironment", "Characters\\P.compiledcharacter");
                try
                {
                    MainForm mainForm = NewMainForm(journey, scene);
                    CommandManager commands = new CommandManager();

                    RenderableEntity crate = EntityContainer.CreateInteractionEntity("Crate1");
                    EntityConstructionData data = new EntityConstructionData(crate, "Crate", "Objects\\crate.compiledobject", "A crate", "Crate", false, true, true, "None", Guid.Empty, 100f);
                    commands.DoCommand(new AddObjectCommand(world.SceneGraph, mainForm, journey, scene, data, AddObjectCommand.CreationMode.AddToSceneGraph));
                    Assert.Equal("Crate1", world.SceneGraph.Children[0].Name);
                    Assert.True(scene.IsDirty);

                    commands.DoCommand(new MoveCommand(world.SceneGraph, crate, mainForm, new Direction(1f, 2f, 3f)));
                    commands.DoCommand(new TransformCommand(world.SceneGraph, crate, mainForm, new Direction(1f, 0f, 0f), new Vector3(0f, 90f, 0f), new Vector3(1f, 1f, 1f)));
                    commands.Undo();
                    Assert.Equal("1 2 3", crate.Translation.ToString());
                    Assert.Equal(0f, crate.Rotation.Y);
                    commands.Redo();

                    SceneFileUpdater.UpdateEntityPositions(scene);
                    scene.Save(scene.PathName);
                    ObjectData saved = SceneFile.Load(scene.PathName, null, null, null, null, null, null, null, null, null).ObjectData["Crate1"];
                    Assert.Equal("2 2 3", saved.Translation.ToString());
                    Assert.Equal(90f, saved.RotationAngles.Y);
                    Assert.Equal(2f, saved.Scale.X);

                    commands.DoCommand(new DeleteObjectCommand(world.SceneGraph, scene, crate, mainForm));
                    Assert.Empty(scene.ObjectData);
                    Assert.Empty(world.SceneGraph.Children);
                    commands.Undo();
                    Assert.Equal("Crate", scene.LocalisedStringTable.GetLocaleString(scene.ObjectData["Crate1"].DisplayNameStringGuid, journey.CurrentLocaleGuid));
                    Assert.Equal("Crate1", world.SceneGraph.Children[0].Name);
                }
                finally
                {
                    ResetMainForm();
                }
            });
        }

        // Zooming in stops one unit short of the point looked at; only the pivot camera flies.
        [Fact]
        public void ViewportCameraZoomStopsAtOneUnitAndOnlyThePivotCameraFlies()
        {
            WithWorld(world =>
            {
                ToolCamera camera = new ToolCamera();
                camera.PointOfInterest = new Position(0f, 0f, 0f);
                camera.Distance = 0.25f;
                Assert.Equal(1f, camera.Distance);
                Vector3 offset = camera.Translation.Vector;
                Assert.Equal(1f, (float)Math.Sqrt(offset.X * offset.X + offset.Y * offset.Y + offset.Z * offset.Z), 3);

                Position before = (Position)camera.Translation.Clone();
                camera.Project(10f);
                Assert.Equal(before.ToString(), camera.Translation.ToString());

                camera.CurrentCameraMode = ToolCamera.CameraMode.Pivot;
                camera.Project(10f);
                Assert.NotEqual(before.ToString(), camera.Translation.ToString());
            });
        }

        // Clone: the copy takes the new name and the source's transform.
        [Fact]
        public void ClonedEntityKeepsTheSourceTransformUnderTheNewName()
        {
            WithWorld(world =>
            {
                RenderableEntity crate = EntityContainer.CreateRenderableEntity("Crate1");
                crate.Translation = new Position(1f, 2f, 3f);
                crate.Rotation = new Vector3(0f, 45f, 0f);
                crate.Scale = new Vector3(2f, 2f, 2f);

                RenderableEntity copy = EntityCloner.Clone(crate, "Crate2");

                Assert.Equal("Crate2", copy.Name);
                Assert.True(EntityContainer.DoesEntityExist("Crate2"));
                Assert.Equal(crate.Translation.ToString(), copy.Translation.ToString());
                Assert.Equal(45f, copy.Rotation.Y, 3);
                Assert.Equal(2f, copy.Scale.X);
            });
        }

        // The main window with a scene made by the New Scene button in a new journey (its wizard
        // picks the shipped environment, a flat ground, and player), the view turned down onto the
        // ground as a rotate drag turns it.
        internal static void WithOpenScene(Action<MainForm, World, SceneFile> body, params Func<Form, bool>[] dialogs)
        {
            string dir = InstallEnvironmentAndPlayer();
            JalleNix.Properties.Settings settings = JalleNix.Properties.Settings.Default;
            LearningJourneyFile journey = new LearningJourneyFile(Path.Combine(dir, "J.journey"), settings.CollectionLayoutGuid, settings.CommunicationLayoutGuid,
                settings.ConversationLayoutGuid, settings.InventoryGuid, settings.HUDGuid, settings.MapLayoutGuid);
            journey.Save(journey.PathName);
            bool wizard = settings.ShowGettingStartedWizard;
            settings.ShowGettingStartedWizard = false;
            Exception failure = null;
            using (MainForm mainForm = new MainForm())
            using (Timer closer = new Timer())
            {
                closer.Interval = 100;
                closer.Tick += delegate
                {
                    foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
                    {
                        try
                        {
                            if (open is NewSceneWizardForm)
                            {
                                FinishNewSceneWizard(open);
                            }
                            else if (open.Modal && Array.Find(dialogs, answer => answer(open)) == null)
                            {
                                open.Close();
                            }
                        }
                        catch (Exception e)
                        {
                            // A dialog whose answer fails is closed; the test fails with that.
                            failure = failure ?? e;
                            open.Close();
                        }
                    }
                };
                closer.Start();
                mainForm.Show();
                try
                {
                    Invoke(mainForm, "LoadJourney", journey.PathName);
                    Invoke(mainForm, "buttonNewScene_Click", null, EventArgs.Empty);
                    Invoke(mainForm, "RotateCameraAroundInterest", new System.Drawing.Point(0, 30));
                    body(mainForm, Field<World>(mainForm, "theWorld"), MainForm.CurrentSceneFile);
                    if (failure != null)
                    {
                        throw failure;
                    }
                }
                catch (Exception) when (failure != null)
                {
                    // What failed in a dialog is reported, not what followed from it.
                    throw failure;
                }
                finally
                {
                    settings.ShowGettingStartedWizard = wizard;
                    CloseMainForm(mainForm);
                }
            }
        }

        static object Invoke(object owner, string name, params object[] args)
        {
            return typeof(MainForm).GetMethod(name, Any | BindingFlags.DeclaredOnly).Invoke(owner, args);
        }

        // A left press, drag and release over the viewport at viewport pixel (x, y), rendered
        // between the events as the program's loop does.
        internal static void Drag(MainForm mainForm, int x, int y, int dx, int dy)
        {
            Control viewport = Field<Control>(mainForm, "viewport");
            foreach (object[] step in new object[][] { new object[] { "Move", MouseButtons.None, 0, 0 }, new object[] { "Down", MouseButtons.Left, 0, 0 },
                new object[] { "Move", MouseButtons.Left, dx / 2, dy / 2 }, new object[] { "Move", MouseButtons.Left, dx, dy }, new object[] { "Up", MouseButtons.Left, dx, dy } })
            {
                mainForm.Render();
                Invoke(mainForm, "OnMouse" + step[0] + "OverViewport", viewport, new MouseEventArgs((MouseButtons)step[1], 1, x + (int)step[2], y + (int)step[3], 0));
            }
        }

        // A click on the bare ground beside (x, y) picks nothing, one at (x, y) picks the named entity.
        static RenderableEntity ClickPicks(MainForm mainForm, int x, int y, string name)
        {
            Drag(mainForm, x + 100, y, 0, 0);
            Assert.Null(Field<Node>(mainForm, "selectedEntityNode"));
            Drag(mainForm, x, y, 0, 0);
            Assert.Equal(name, Field<Node>(mainForm, "selectedEntityNode").Name);
            return Field<RenderableEntity>(mainForm, "selectedEntityNode");
        }

        static Func<Form, bool> Finish(string wizard)
        {
            return form =>
            {
                if (form.GetType().Name != wizard)
                {
                    return false;
                }
                Field<Button>(form, "buttonFinish").PerformClick();
                return true;
            };
        }

        // An object the author compiled beside the program: a crate whose model, made with 005's
        // model builder, spans a box one unit a side standing on its origin; it is saved as
        // Objects\<file>.compiledobject under the name given.
        static string CompileCrate(string name = "Crate", string file = "Crate")
        {
            string dir = TestPaths.NewTempDirectory(), model = Path.Combine(dir, "Crate.model"), geometry = Path.Combine(dir, "Crate.geo");
            string texture = Path.Combine(TestPaths.NewTempDirectory(), "Crate.png");
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(4, 4))
            {
                bitmap.Save(texture, System.Drawing.Imaging.ImageFormat.Png);
            }
            Func<float, float, float, Dratavex.Geometry.NormalVertex> corner = (x, y, z) =>
            {
                Dratavex.Geometry.NormalVertex vertex = new Dratavex.Geometry.NormalVertex();
                vertex.SetPosition(x, y, z);
                return vertex;
            };
            Dratavex.Geometry.ModelBuilder builder = new Dratavex.Geometry.ModelBuilder(Dratavex.Geometry.VertexFormat.Basic);
            builder.CreateRenderCommandBuilder("Crate", texture, Dratavex.Geometry.Transparentcy.Opaque).AddTriangle(corner(-0.5f, 0f, -0.5f), corner(0.5f, 1f, 0.5f), corner(0.5f, 0f, -0.5f));
            builder.Build(model);
            File.WriteAllText(geometry, "g");
            string crate = Path.Combine(Application.StartupPath, "Objects", file + ".compiledobject");
            Directory.CreateDirectory(Path.GetDirectoryName(crate));
            new CompiledObjectFile(name, model, new System.Collections.Generic.List<string>(), geometry, "", File.ReadAllBytes(texture), model, "", new System.Collections.Generic.Dictionary<string, string>()).Save(null, crate);
            AssetManager.Instance.Refresh();
            return crate;
        }

        // The mouse crosses the fresh scene and a click on the bare ground picks nothing. A crate
        // picked in its wizard is placed by a click on the ground, where a click picks it again;
        // a drag in move mode takes it right, left, forward and back, and one in scale mode scales
        // it, each undone in turn; delete and undo bring it back.
        [Fact]
        public void ObjectPlacedOnTheGroundIsPickedDraggedEveryWayScaledAndDeletedWithUndo()
        {
            string crate = CompileCrate();
            try
            {
                WithOpenScene((mainForm, world, scene) =>
                {
                    Control viewport = Field<Control>(mainForm, "viewport");
                    int x = viewport.ClientSize.Width / 2, y = viewport.ClientSize.Height * 3 / 4;
                    Drag(mainForm, x, y, 0, 0);
                    Assert.Null(Field<Node>(mainForm, "selectedEntityNode"));
                    Invoke(mainForm, "OnCreateObject", null, EventArgs.Empty);
                    Drag(mainForm, x, y, 0, 0);
                    Assert.True(scene.ObjectData.ContainsKey("NewObject1"));
                    RenderableEntity placed = ClickPicks(mainForm, x, y, "NewObject1");
                    Position at = (Position)placed.Translation.Clone();

                    Invoke(mainForm, "OnMouseModeMove", null, EventArgs.Empty);
                    foreach (System.Drawing.Point move in new[] { new System.Drawing.Point(40, 0), new System.Drawing.Point(-40, 0), new System.Drawing.Point(0, -40), new System.Drawing.Point(0, 40) })
                    {
                        // Right moves it along X, up the screen (forward) along Z.
                        Drag(mainForm, x, y, move.X, move.Y);
                        Assert.True((placed.Translation.X - at.X) * move.X - (placed.Translation.Z - at.Z) * move.Y > 0, move.ToString());
                        Invoke(mainForm, "OnUndo", null, EventArgs.Empty);
                        Assert.Equal(0f, (placed.Translation - at).Length, 3);
                    }

                    Invoke(mainForm, "OnMouseModeScale", null, EventArgs.Empty);
                    Drag(mainForm, x, y, 0, -20);
                    Assert.True(placed.Scale.X > 1f);
                    Invoke(mainForm, "OnUndo", null, EventArgs.Empty);
                    Assert.Equal(1f, placed.Scale.X);

                    Invoke(mainForm, "OnDeleteSelected", null, EventArgs.Empty);
                    Assert.Null(world.SceneGraph.FindChildByName("NewObject1"));
                    Invoke(mainForm, "OnUndo", null, EventArgs.Empty);
                    Assert.True(scene.ObjectData.ContainsKey("NewObject1"));
                    Assert.NotNull(world.SceneGraph.FindChildByName("NewObject1"));
                }, PickFirstAndFinish("NewObjectWizardForm", "listBoxObjects"));
            }
            finally
            {
                File.Delete(crate);
                AssetManager.Instance.Refresh();
            }
        }

        // With two objects installed, Edit > Clone... on each placed object opens its wizard on
        // that object, and Finish places a copy of it. The objects' names are swapped between two
        // rounds, so in one of them the sorted list differs from the order the files are read.
        [Fact]
        public void CloneWizardOpensOnTheClonedObjectAndPlacesACopyOfIt()
        {
            string[] files = { CompileCrate("Crate", "A"), CompileCrate("Sign1", "B") }, names = { "Crate", "Sign1" };
            string pick = null, opened = null;
            Func<Form, bool> wizard = form =>
            {
                if (form.GetType().Name != "NewObjectWizardForm")
                {
                    return false;
                }
                ListBox list = Field<ListBox>(form, "listBoxObjects");
                opened = Convert.ToString(list.SelectedItem);
                if (pick != null)
                {
                    list.SelectedIndex = list.FindStringExact(pick);
                }
                Field<Button>(form, "buttonFinish").PerformClick();
                return true;
            };
            try
            {
                WithOpenScene((mainForm, world, scene) =>
                {
                    Control viewport = Field<Control>(mainForm, "viewport");
                    int[] xs = { viewport.ClientSize.Width / 3, viewport.ClientSize.Width * 2 / 3 };
                    int y = viewport.ClientSize.Height * 3 / 4;
                    for (int i = 0; i < 2; i++)
                    {
                        pick = names[i];
                        Invoke(mainForm, "OnCreateObject", null, EventArgs.Empty);
                        Drag(mainForm, xs[i], y, 0, 0);
                        Assert.EndsWith(Path.GetFileName(files[i]), scene.ObjectData["NewObject" + (i + 1)].ObjectFilePath);
                    }
                    pick = null;
                    for (int round = 0; round < 2; round++)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            string source = "NewObject" + (i + 1);
                            ClickPicks(mainForm, xs[i], y, source);
                            Invoke(mainForm, "OnCloneSelected", null, EventArgs.Empty);
                            Assert.Equal(names[(i + round) % 2], opened);
                            Assert.Equal(3, scene.ObjectData.Count);
                            Assert.Equal(scene.ObjectData[source].ObjectFilePath, scene.ObjectData[Field<Node>(mainForm, "selectedEntityNode").Name].ObjectFilePath);
                            Invoke(mainForm, "OnUndo", null, EventArgs.Empty);
                        }
                        CompileCrate("Sign1", "A");
                        CompileCrate("Crate", "B");
                    }
                }, wizard);
            }
            finally
            {
                Array.ForEach(files, File.Delete);
                AssetManager.Instance.Refresh();
            }
        }

        // Markers placed at once, as the marker-at-camera command places them.
        static RenderableEntity AddMarker(MainForm mainForm, World world, string name, Position at)
        {
            RenderableEntity marker = EntityContainer.CreateRenderableEntity(name);
            marker.Translation = at;
            Field<CommandManager>(mainForm, "commandManager").DoCommand(new AddMarkerCommand(world.SceneGraph, marker, mainForm, "AuthoringTool/Marker", AddMarkerCommand.CreationMode.AddToSceneGraph));
            return marker;
        }

        // Match transformations: the entity picked in the entity list (which keeps the name after
        // the dialog closes; Mono's tree forgets its selection) gives the selected one its
        // transform, undone in one step.
        [Fact]
        public void MatchTransformationsCopiesTheEntityPickedInTheListAndUndoes()
        {
            Func<Form, bool> pickMarker2 = form =>
            {
                if (!(form is EntityListForm))
                {
                    return false;
                }
                TreeView tree = Field<TreeView>(form, "treeViewEntities");
                tree.SelectedNode = tree.Nodes["Markers"].Nodes["Marker2"];
                Field<Button>(form, "buttonSelect").PerformClick();
                return true;
            };
            WithOpenScene((mainForm, world, scene) =>
            {
                RenderableEntity marker1 = AddMarker(mainForm, world, "Marker1", new Position(1f, 0f, 1f));
                AddMarker(mainForm, world, "Marker2", new Position(5f, 2f, -3f)).Rotation = new Vector3(0f, 30f, 0f);
                Invoke(mainForm, "SelectEntity", marker1);

                Invoke(mainForm, "OnMatchEntityTransformations", null, EventArgs.Empty);
                Assert.Equal("5 2 -3", marker1.Translation.ToString());
                Assert.Equal(30f, marker1.Rotation.Y, 3);
                Invoke(mainForm, "OnUndo", null, EventArgs.Empty);
                Assert.Equal("1 0 1", marker1.Translation.ToString());
            }, pickMarker2);
        }

        // Viewport camera: the wheel zooms, camera mode takes the movement keys, and a scene
        // camera set to the current view takes the viewport camera's place (undoable); hiding the
        // selected entity deselects it and show all brings it back.
        [Fact]
        public void CameraModeKeysWheelAndSettingASceneCameraToTheView()
        {
            WithOpenScene((mainForm, world, scene) =>
            {
                ToolCamera camera = Field<ToolCamera>(mainForm, "currentCamera");
                float distance = camera.Distance;
                Invoke(mainForm, "OnMouseWheel", null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal(distance - 120f, camera.Distance, 3);

                Invoke(mainForm, "OnCameraModeChange", null, EventArgs.Empty);
                Position before = (Position)camera.Translation.Clone();
                Invoke(mainForm, "ProcessDialogKey", Keys.Q);
                Assert.Equal(6f, (camera.Translation - before).Length, 3);

                RenderableEntity sceneCamera = EntityContainer.CreateRenderableEntity("Camera1");
                Field<CommandManager>(mainForm, "commandManager").DoCommand(new AddCameraCommand(world.SceneGraph, sceneCamera, mainForm, "AuthoringTool/Camera", AddCameraCommand.CreationMode.AddToSceneGraph));
                Assert.True(scene.CameraData.ContainsKey("Camera1"));
                Invoke(mainForm, "SelectEntity", sceneCamera);
                Invoke(mainForm, "OnSetCameraTransformToCurrentCameraTransform", null, EventArgs.Empty);
                Assert.Equal(camera.Translation.ToString(), sceneCamera.Translation.ToString());
                Invoke(mainForm, "OnUndo", null, EventArgs.Empty);
                Assert.Equal("0 0 0", sceneCamera.Translation.ToString());
                Invoke(mainForm, "OnCameraModeChange", null, EventArgs.Empty);

                Invoke(mainForm, "OnShowHideEntity", null, EventArgs.Empty);
                Assert.False(sceneCamera.Render);
                Assert.Null(Field<Node>(mainForm, "selectedEntityNode"));
                Invoke(mainForm, "OnShowAllEntities", null, EventArgs.Empty);
                Assert.True(sceneCamera.Render);
            });
        }

        static Func<Form, bool> PickFirstAndFinish(string wizard, string list)
        {
            return form =>
            {
                if (form.GetType().Name != wizard)
                {
                    return false;
                }
                PickFirstShown(form, list, "buttonFinish");
                Field<Button>(form, "buttonFinish").PerformClick();
                return true;
            };
        }

        // The first item of a model list on screen (Mono leaves a tab page hidden when the
        // selected one before it is removed) is picked; the wizard's button given, Next or
        // Finish, is off before the pick and on after it.
        static void PickFirstShown(Form form, string list, string button)
        {
            Assert.True(Field<ListBox>(form, list).Visible, form.GetType().Name + "." + list + " is not on screen");
            Assert.False(button != null && Field<Button>(form, button).Enabled);
            Field<ListBox>(form, list).SelectedIndex = 0;
            Assert.True(button == null || Field<Button>(form, button).Enabled);
        }

        // The shipped character is picked in its wizard (opened for a new entity, with no previous
        // file), placed by a click and picked by a click. View > Settings takes the shipped
        // environment and player picked on their pages: the environment change is confirmed, and
        // the scene is saved and its world built again with both.
        [Fact]
        public void CompiledCharacterIsPlacedAndBecomesThePlayer()
        {
            SceneSettingsForm shown = null;
            bool confirmed = false;
            Func<Form, bool> settings = form =>
            {
                if (!(form is SceneSettingsForm))
                {
                    return false;
                }
                shown = (SceneSettingsForm)form;
                PickFirstShown(form, "listBoxEnvironments", null);
                Field<TabControl>(form, "tabControlSettings").SelectedTab = Field<TabPage>(form, "tabPagePlayer");
                PickFirstShown(form, "listBoxCharacters", null);
                Field<Button>(form, "buttonOK").PerformClick();
                return true;
            };
            Func<Form, bool> confirm = form =>
            {
                if (form.Text != "Change of Environment Model")
                {
                    return false;
                }
                confirmed = true;
                form.DialogResult = DialogResult.OK;
                return true;
            };
            WithOpenScene((mainForm, world, scene) =>
            {
                Control viewport = Field<Control>(mainForm, "viewport");
                int x = viewport.ClientSize.Width / 2, y = viewport.ClientSize.Height * 3 / 4;
                Invoke(mainForm, "OnCreateNPC", null, EventArgs.Empty);
                Drag(mainForm, x, y, 0, 0);
                Assert.True(scene.NPCData.ContainsKey("NewCharacter1"));
                ClickPicks(mainForm, x, y, "NewCharacter1");

                Field<ToolStripMenuItem>(mainForm, "menuViewSettings").PerformClick();
                Assert.True(shown.CharacterChanged);
                Assert.True(confirmed);
                Assert.Equal(Path.Combine("Environments", "BlankEnvironment.compiledenvironment"), scene.EnvironmentData.EnvironmentFilePath);
                Assert.Equal(Path.Combine("Characters", "BlankPlayer.compiledcharacter"), scene.PlayerCharacterData.CharacterFilePath);
                Assert.False(scene.IsDirty);
                World rebuilt = Field<World>(mainForm, "theWorld");
                Assert.NotSame(world, rebuilt);
                Assert.NotNull(rebuilt.SceneGraph.FindChildByName("Environment"));
                Assert.NotNull(rebuilt.SceneGraph.FindChildByName("NewCharacter1"));
            }, PickFirstAndFinish("NewNPCWizardForm", "listBoxCharacters"), settings, confirm);
        }

        // Answers "End Spline?" with Yes, so the path being drawn ends.
        static readonly Func<Form, bool> EndPath = form =>
        {
            if (form.Text != "End Spline?")
            {
                return false;
            }
            foreach (Control control in form.Controls)
            {
                if (control is Button && control.Text == "Yes")
                {
                    ((Button)control).PerformClick();
                }
            }
            return true;
        };

        // A marker and a trigger volume made through their wizards are placed by clicks; a path is
        // drawn point by point and ends when a click lands by its last point and the author says so;
        // a click then picks each.
        [Fact]
        public void MarkerTriggerVolumeAndPathArePlacedByClicks()
        {
            WithOpenScene((mainForm, world, scene) =>
            {
                Control viewport = Field<Control>(mainForm, "viewport");
                int x = viewport.ClientSize.Width / 2, y = viewport.ClientSize.Height * 3 / 4;
                Invoke(mainForm, "OnCreateMarker", null, EventArgs.Empty);
                Drag(mainForm, x - 150, y, 0, 0);
                Assert.True(scene.MarkerData.ContainsKey("Marker1"));
                ClickPicks(mainForm, x - 150, y, "Marker1");
                Invoke(mainForm, "OnCreateTriggerVolume", null, EventArgs.Empty);
                Drag(mainForm, x + 150, y, 0, 0);
                Assert.True(scene.TriggerVolumeData.ContainsKey("TriggerVolume1"));
                ClickPicks(mainForm, x + 150, y, "TriggerVolume1");

                Invoke(mainForm, "OnCreateSpline", null, EventArgs.Empty);
                Drag(mainForm, x - 150, y - 60, 0, 0);
                Drag(mainForm, x + 150, y - 60, 0, 0);
                Drag(mainForm, x + 150, y - 60, 0, 0);
                Assert.Equal(2, scene.SplineData["Path1"].Points.Count);
                Assert.Equal("None", Field<object>(mainForm, "creationMode").ToString());
                ClickPicks(mainForm, x, y - 60, "Path1");
            }, Finish("NewMarkerWizardForm"), Finish("NewTriggerVolumeWizardForm"), Finish("NewSplineWizardForm"), EndPath);
        }

        // The install beside the program that editing a scene needs: the data the build ships
        // (theme packages, templates, the blank environment and player, the example journey);
        // returns a new folder for the journey.
        internal static string InstallEnvironmentAndPlayer()
        {
            TestPaths.InstallProgram();
            string dir = TestPaths.NewTempDirectory();
            LogFile.CreateLog(Path.Combine(dir, "ToolLog.txt"));
            return dir;
        }

        // The main window made with `new MainForm()` is let go: its world, engine and the open
        // journey and scene.
        internal static void CloseMainForm(MainForm mainForm)
        {
            Invoke(mainForm, "ResetWorld");
            ResetMainForm();
            Field<IDisposable>(mainForm, "theEngine").Dispose();
        }

        // File > Save All, then the scene's Edit in the journey tree reads the scene back from disk.
        internal static void SaveAllAndEditScene(MainForm mainForm)
        {
            SceneFile before = MainForm.CurrentSceneFile;
            Field<ToolStripMenuItem>(mainForm, "menuFileSaveAll").PerformClick();
            Field<TreeView>(mainForm, "treeViewLJExplorer").SelectedNode = Field<TreeNode>(mainForm, "journeyTreeNode").Nodes[0];
            JourneyTests.Answering(DialogResult.No, () => Field<Button>(mainForm, "btnEditScene").PerformClick());
            Assert.NotSame(before, MainForm.CurrentSceneFile);
        }

        // The open journey and scene are the main window's statics; later tests start with none open.
        internal static void ResetMainForm()
        {
            foreach (string name in new string[] { "theMainForm", "currentJourneyFile", "currentSceneFile" })
            {
                typeof(MainForm).GetField(name, Any).SetValue(null, null);
            }
        }

        // The New Scene wizard goes on from the scene's name and takes the first environment and
        // player it shows on their pages, then finishes.
        internal static void FinishNewSceneWizard(Form wizard)
        {
            Field<Button>(wizard, "buttonNext").PerformClick();
            PickFirstShown(wizard, "listBoxEnvironments", "buttonNext");
            Field<Button>(wizard, "buttonNext").PerformClick();
            PickFirstShown(wizard, "listBoxCharacters", "buttonFinish");
            // Mono draws the caret of a focused text box after its window is gone.
            Field<Button>(wizard, "buttonFinish").Focus();
            Field<Button>(wizard, "buttonFinish").PerformClick();
        }

        // A scene made in a journey with the New Scene button (its wizard picks the shipped
        // environment and player) is opened for editing; a marker placed and moved there is saved, and after
        // the journey is opened again and the scene edited with the Edit button (the scene
        // published, its world built), the marker stands where it was left.
        [Fact]
        public void MarkerMovedInANewSceneIsWhereItWasLeftAfterTheJourneyIsReopened()
        {
            WithOpenScene((mainForm, world, scene) =>
            {
                Assert.Equal(Path.Combine(Path.GetDirectoryName(MainForm.CurrentJourneyFile.PathName), "J", "NewScene1.scene"), scene.PathName);
                Assert.Equal(Path.Combine("Environments", "BlankEnvironment.compiledenvironment"), scene.EnvironmentData.EnvironmentFilePath);
                RenderableEntity marker = AddMarker(mainForm, world, "Marker1", new Position(1f, 0f, 1f));
                Invoke(mainForm, "SelectEntity", marker);
                Field<NumericUpDown>(mainForm, "numericPosX").Value = 12;
                Invoke(mainForm, "OnSceneSave", null, EventArgs.Empty);
                Invoke(mainForm, "OnSaveAll", null, EventArgs.Empty);

                Invoke(mainForm, "LoadJourney", MainForm.CurrentJourneyFile.PathName);
                Field<TreeView>(mainForm, "treeViewLJExplorer").SelectedNode = Field<TreeNode>(mainForm, "journeyTreeNode").Nodes[0];
                Invoke(mainForm, "btnEditScene_Click", null, EventArgs.Empty);
                Assert.NotSame(world, Field<World>(mainForm, "theWorld"));
                Assert.Equal("12 0 1", ((Entity)Field<World>(mainForm, "theWorld").SceneGraph.FindChildByName("Marker1")).Translation.ToString());
            });
        }

        // Placing a marker: the wizard offers the next free name and refuses one in use.
        [Fact]
        public void MarkerWizardOffersTheNextFreeNameAndRefusesOneInUse()
        {
            WithWorld(world =>
            {
                EntityContainer.CreateRenderableEntity("Marker1");
                using (NewMarkerWizardForm form = new NewMarkerWizardForm())
                {
                    Assert.Equal("Marker2", form.NewEntityName);
                    Assert.True(Field<Button>(form, "buttonFinish").Enabled);

                    Field<TextBox>(form, "textBoxName").Text = "Marker1";
                    Assert.False(Field<Button>(form, "buttonFinish").Enabled);
                }
            });
        }

        // A scene camera whose settings were changed and that is deleted comes back with those
        // settings on undo.
        [Fact]
        public void DeletedCameraGetsItsSettingsBackOnUndo()
        {
            WithOpenScene((mainForm, world, scene) =>
            {
                RenderableEntity sceneCamera = EntityContainer.CreateRenderableEntity("Camera1");
                Field<CommandManager>(mainForm, "commandManager").DoCommand(new AddCameraCommand(world.SceneGraph, sceneCamera, mainForm, "AuthoringTool/Camera", AddCameraCommand.CreationMode.AddToSceneGraph));
                CameraData settings = scene.CameraData["Camera1"];
                settings.Distance = 12f;
                Invoke(mainForm, "SelectEntity", sceneCamera);
                Invoke(mainForm, "OnDeleteSelected", null, EventArgs.Empty);
                Assert.False(scene.CameraData.ContainsKey("Camera1"));
                Invoke(mainForm, "OnUndo", null, EventArgs.Empty);
                Assert.Equal(12f, scene.CameraData["Camera1"].Distance);
            });
        }

        // A broken billboard picked in the dependency resolver with no file chosen cannot be
        // resolved.
        [Fact]
        public void BillboardDependencyWithoutAFileCannotBeResolved()
        {
            SceneFile scene = new SceneFile(Guid.Empty, Path.Combine(TestPaths.NewTempDirectory(), "one.scene"), "room.environment", "hero.character");
            System.Collections.Generic.List<BrokenSceneDependency> broken = new System.Collections.Generic.List<BrokenSceneDependency> { new BrokenSceneDependency("Billboards\\Tree.compiledbillboard") };
            using (SceneDependencyResolver resolver = new SceneDependencyResolver(scene, broken))
            {
                resolver.Show();
                TreeView tree = Field<TreeView>(resolver, "treeViewDependencies");
                tree.SelectedNode = tree.Nodes["Billboards"].Nodes[0];
                Assert.True(Field<Control>(resolver, "groupBoxBillboard").Visible);
                Assert.Equal("", Field<TextBox>(resolver, "textBoxBillboardFilePath").Text);
                Assert.False(Field<Button>(resolver, "buttonResolveBillboard").Enabled);
            }
        }

        // A path named Road1 in its wizard, drawn by clicks and not yet saved: Edit > Clone... opens the
        // clone wizard on the next free name after Road1, and Finish places the copy under it.
        [Fact]
        public void CloneWizardOnANamedPathSuggestsTheNextNameAfterIt()
        {
            string suggested = null;
            Func<Form, bool> pathWizard = form =>
            {
                if (!(form is NewSplineWizardForm))
                {
                    return false;
                }
                if (form.Text == "Clone Path Wizard")
                {
                    suggested = Field<TextBox>(form, "textBoxName").Text;
                }
                else
                {
                    Field<TextBox>(form, "textBoxName").Text = "Road1";
                }
                Field<Button>(form, "buttonFinish").PerformClick();
                return true;
            };
            WithOpenScene((mainForm, world, scene) =>
            {
                Control viewport = Field<Control>(mainForm, "viewport");
                int x = viewport.ClientSize.Width / 2, y = viewport.ClientSize.Height * 3 / 4;
                Invoke(mainForm, "OnCreateSpline", null, EventArgs.Empty);
                Drag(mainForm, x - 150, y - 60, 0, 0);
                Drag(mainForm, x + 150, y - 60, 0, 0);
                Drag(mainForm, x + 150, y - 60, 0, 0);
                ClickPicks(mainForm, x, y - 60, "Road1");

                Invoke(mainForm, "OnCloneSelected", null, EventArgs.Empty);
                Assert.Equal("Road2", suggested);
                Assert.Equal(2, scene.SplineData["Road2"].Points.Count);
            }, pathWizard, EndPath);
        }

        // A saved scene camera renamed in its Edit wizard: Save writes the scene with the camera
        // under its new name.
        [Fact]
        public void CameraRenamedInItsWizardIsSavedUnderTheNewName()
        {
            Func<Form, bool> rename = form =>
            {
                if (!(form is NewCameraWizardForm))
                {
                    return false;
                }
                Field<TextBox>(form, "textBoxName").Text = "Gate1";
                Field<Button>(form, "buttonFinish").PerformClick();
                return true;
            };
            WithOpenScene((mainForm, world, scene) =>
            {
                RenderableEntity sceneCamera = EntityContainer.CreateRenderableEntity("Camera1");
                Field<CommandManager>(mainForm, "commandManager").DoCommand(new AddCameraCommand(world.SceneGraph, sceneCamera, mainForm, "AuthoringTool/Camera", AddCameraCommand.CreationMode.AddToSceneGraph));
                Invoke(mainForm, "OnSceneSave", null, EventArgs.Empty);
                Invoke(mainForm, "SelectEntity", sceneCamera);
                Invoke(mainForm, "OnEditSelected", null, EventArgs.Empty);
                Invoke(mainForm, "OnSceneSave", null, EventArgs.Empty);
                SceneFile saved = SceneFile.Load(scene.PathName, null, null, null, null, null, null, null, null, null);
                Assert.True(saved.CameraData.ContainsKey("Gate1"));
                Assert.False(saved.CameraData.ContainsKey("Camera1"));
            }, rename);
        }
    }
}
