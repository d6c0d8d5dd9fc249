/*
 * Tests the managed engine wrappers against a running engine. WithWorld builds a form with a
 * viewport panel, starts an Engine on their handles and opens the world Scene1, then runs the test
 * body inside. World, engine, panel and form are disposed in reverse order whether the body
 * returns or throws. The facts create entities, definitions, models and collision geometry in that
 * world and read their fields back, while the theory calls the engine's private create-result
 * check by reflection without starting any engine.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.Maths;
using Xunit;

namespace Dratavex.Tests
{
    public class DratavexEngineTests
    {
        // The engine renders into a viewport inside the main window, as MainForm sets it up.
        static void WithWorld(Action<World> body)
        {
            using (Form form = new Form())
            using (Panel viewport = new Panel())
            {
                form.Controls.Add(viewport);
                // The panel is added to the form before its handle is read, so the viewport handle
                // is a child window of the form whose handle goes as the third argument.
                using (Dratavex.Engine.Engine engine = new Dratavex.Engine.Engine(IntPtr.Zero, viewport.Handle, form.Handle))
                using (World world = new World("Scene1"))
                {
                    body(world);
                }
            }
        }

        [Fact]
        public void EntityMovesAndIsParentedInTheSceneGraph()
        {
            WithWorld(world =>
            {
                RenderableEntity entity = EntityContainer.CreateRenderableEntity("Crate");
                // Renaming after creation must re-key the container: the asserts below expect the
                // old name Crate to find nothing and Crate2 to exist.
                EntityContainer.RenameEntity(entity, "Crate2");
                entity.Translation = new Position(1f, 2f, 3f);
                entity.Rotation = new Vector3(0f, 90f, 0f);
                entity.Scale = new Vector3(2f, 2f, 2f);
                world.SceneGraph.AddChild(entity);

                Assert.Equal("Crate2", entity.Name);
                Assert.Equal(2f, entity.Translation.Y);
                // Rotation is compared to three decimal places rather than exactly, unlike
                // translation and scale, so a small float rounding in the value read back still
                // passes.
                Assert.Equal(90f, entity.Rotation.Y, 3);
                Assert.Equal(2f, entity.Scale.Z);
                Node child = world.SceneGraph.Children.Single();
                Assert.IsType<RenderableEntity>(child);
                Assert.Equal("Crate2", child.Name);
                Assert.Equal("Scene1", entity.Parent.Name);
                Assert.Same(null, EntityContainer.GetEntity("Crate"));
                Assert.True(EntityContainer.DoesEntityExist("Crate2"));

                world.SceneGraph.RemoveChild(entity);
                Assert.Empty(world.SceneGraph.Children);
            });
        }

        [Fact]
        public void EntityDefinitionAndRenderableFieldsReadBackOn64Bit()
        {
            WithWorld(world =>
            {
                EntityDefinition definition = EntityDefinitionContainer.CreateEntityDefinition("CrateDefinition");
                definition.LowerWalkSpeed = 1.5f;
                definition.InteractionDistance = 4f;
                Assert.Equal(1.5f, definition.LowerWalkSpeed);
                Assert.Equal(4f, definition.InteractionDistance);

                RenderableEntity entity = EntityContainer.CreateRenderableEntity("Crate");
                entity.Model = ModelContainer.GetModel("crate_01");
                entity.Geometry = CollisionGeometryContainer.GetCollisionGeometry("crate.geom");
                Assert.Equal("crate_01", entity.Model.Name);
                Assert.Equal("crate.geom", entity.Geometry.Name);
            });
        }

        [Theory]
        [InlineData(0, null)]
        [InlineData(4, "Unable to initialise graphics system.  Is this machine's video hardware DirectX 9 compatible?")]
        [InlineData(99, "Unable to initialise game engine.")]
        public void CreateResultsMapToTheirMessages(int result, string message)
        {
            MethodInfo check = typeof(Dratavex.Engine.Engine).GetMethod("ThrowExceptionFromEngineCreateResult", BindingFlags.Instance | BindingFlags.NonPublic);
            // GetUninitializedObject makes an Engine without running any constructor, so no native
            // engine or window exists for this instance call.
            object engine = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Dratavex.Engine.Engine));
            // Enum.ToObject accepts any integer, so 99 reaches the method as a value of the result
            // enum. Invoke wraps whatever the method throws in a TargetInvocationException, hence
            // the InnerException read below.
            Exception thrown = Record.Exception(() => check.Invoke(engine, new object[] { Enum.ToObject(typeof(dratavex.EngineCreateResult.Type), result) }));
            // For result 0 nothing is thrown, thrown is null and the null-conditional chain gives
            // null, matching the null message in the first row.
            Assert.Equal(message, (thrown?.InnerException as EngineException)?.Message);
        }
    }
}
