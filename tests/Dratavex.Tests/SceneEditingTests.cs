using System;
using System.Reflection;
using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.Maths;
using JalleNix;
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

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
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
    }
}
