/*
 * Tests the image model builder's main window by calling its private click handlers and reading
 * its private fields through reflection. Most tests show a form and load a blank PNG they
 * generate, through the browse handler, with the file dialog answered by
 * AssetsAndToolTests.Answering. They then check the name box, the DDS preview, the create step or
 * the temporary folder. The create test first points the stored last create location at a new root
 * holding the three folders the form looks for, then reads back the written model and compiled
 * object.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dratavex.IO;
using Xunit;

namespace Dratavex.Tests
{
    [Collection("WinForms")] // forms, report and progress windows: not in parallel with the other GUI tests
    public class ImageModelBuilderTests
    {
        /// <summary>
        /// Reaches members of any visibility, instance or static, because the handlers and controls
        /// under test are private members of the form.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Looks the method up on MainForm by name. A misspelt name makes GetMethod return null, so
        /// Invoke then throws a NullReferenceException. An exception from the handler itself comes
        /// back wrapped in a TargetInvocationException.
        /// </summary>
        static object Call(object target, string method, params object[] args) =>
            typeof(ImageModelBuilder.MainForm).GetMethod(method, Any).Invoke(target, args);

        /// <summary>
        /// The field is looked up on the runtime type of the target and cast to T, so asking for
        /// the wrong control type throws InvalidCastException.
        /// </summary>
        static T Field<T>(object target, string field) => (T)target.GetType().GetField(field, Any).GetValue(target);

        /// <summary>
        /// The settings class is found by its full name in the builder's assembly. An instance
        /// setting such as LastCreateLocation must then be set on the value of the static Default
        /// property, as the create test does.
        /// </summary>
        static PropertyInfo Setting(string name) => typeof(ImageModelBuilder.MainForm).Assembly.GetType("ImageModelBuilder.Properties.Settings").GetProperty(name);

        static ImageModelBuilder.MainForm ShowForm()
        {
            var form = new ImageModelBuilder.MainForm();
            // Showing the form raises its Load event and creates its controls before the tests
            // change them.
            form.Show();
            return form;
        }

        static void LoadImage(ImageModelBuilder.MainForm form, int width, int height)
        {
            // Each call writes its own file in a new temporary directory, so the tests don't share
            // images.
            string png = Path.Combine(TestPaths.NewTempDirectory(), "image.png");
            using (Bitmap bitmap = new Bitmap(width, height))
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            // Clicks Browse with a null sender, and the open dialog this raises is answered with
            // the PNG's path.
            AssetsAndToolTests.Answering(() => Call(form, "buttonBrowse_Click", null, EventArgs.Empty), png);
        }

        [Fact]
        public void NewStartsAModelNamedNewAndTheNameBoxRenamesIt()
        {
            using (var form = ShowForm())
            {
                TextBox name = Field<TextBox>(form, "textBoxName");
                Assert.Equal("New", name.Text);
                name.Text = "My Quad";
                // The name box writes through to the model data as the text changes, with the
                // space kept.
                Assert.Equal("My Quad", Field<ImageModelBuilder.ImageModelData>(form, "imageModelData").Name);

                // An image is loaded first so that New has image data and an enabled Create button
                // to reset.
                LoadImage(form, 32, 32);
                Call(form, "menuNew_Click", null, EventArgs.Empty);
                Assert.Equal("New", name.Text);
                Assert.Null(Field<ImageModelBuilder.ImageModelData>(form, "imageModelData").ImageData);
                Assert.False(Field<Button>(form, "buttonCreateModel").Enabled);
            }
        }

        [Fact]
        public void LoadedImageBecomesDdsPreviewedAtItsAspect()
        {
            using (var form = ShowForm())
            {
                // A 256 by 128 image has an aspect of 2 to 1, which fixes the preview height
                // checked below.
                LoadImage(form, 256, 128);
                byte[] data = Field<ImageModelBuilder.ImageModelData>(form, "imageModelData").ImageData;
                // The stored bytes begin with the four-byte "DDS " magic, so the PNG was converted
                // on loading and not kept as it was.
                Assert.Equal("DDS ", System.Text.Encoding.ASCII.GetString(data, 0, 4));
                PictureBox preview = Field<PictureBox>(form, "pictureBoxPreview");
                Assert.Equal(preview.Width / 2, preview.Height); // the box keeps its width, the height halves
                Assert.True(Field<Button>(form, "buttonCreateModel").Enabled);
            }
        }

        [Fact]
        public void CreateWritesTheQuadModelAndTheCompiledObject()
        {
            string root = TestPaths.NewTempDirectory();
            foreach (string folder in new[] { "Objects", "Textures/Thumbnails/Objects", "Models/Objects" })
                Directory.CreateDirectory(Path.Combine(root, folder));
            // The create step writes the compiled object below this root, so it must hold Objects,
            // Textures/Thumbnails/Objects and Models/Objects.
            Setting("LastCreateLocation").SetValue(Setting("Default").GetValue(null), root);
            using (var form = ShowForm())
            {
                LoadImage(form, 256, 128);
                Field<TextBox>(form, "textBoxName").Text = "My Quad";
                Call(form, "buttonCreateModel_Click", null, EventArgs.Empty);

                Assert.False(Field<Dratavex.Error.IReport>(form, "errorReport").HasErrors());
                // The model goes into the form's temporary folder, in a folder and file named
                // after the model with its space removed: "My Quad" gives MyQuad.
                string model = Path.Combine(Field<string>(form, "tempDirectory"), "Models", "Objects", "MyQuad", "MyQuad.model");
                ModelFile file = ModelFile.Load(model);
                // Six vertices and two triangles: the quad is drawn as two triangles that don't
                // share vertices.
                Assert.Equal(6u, file.Header.VertexCount);
                Assert.Equal(2u, Assert.Single(file.RenderCommands).NumTriangles);
                byte[] bytes = File.ReadAllBytes(model);
                // Reads x and y of each vertex as floats at 128 + i * 24, so vertices start at
                // byte 128 with a 24-byte stride. The 256 by 128 image gives half extents of 50
                // and 25: the long side spans 100 units and the short side 100 * 128 / 256 = 50.
                var corners = Enumerable.Range(0, 6).Select(i => (BitConverter.ToSingle(bytes, 128 + i * 24), BitConverter.ToSingle(bytes, 132 + i * 24)));
                Assert.Equal(new[] { (-50f, -25f), (-50f, 25f), (50f, 25f), (-50f, -25f), (50f, 25f), (50f, -25f) }, corners);

                CompiledObjectFile compiled = CompiledObjectFile.LoadHeader(Path.Combine(root, "Objects", "MyQuad.compiledobject"));
                // The compiled object keeps the typed name with its space, while the file name
                // drops it.
                Assert.Equal("My Quad", compiled.Name);
            }
        }

        [Fact]
        public void RootFolderNeedsObjectsThumbnailsAndModelFolders()
        {
            string root = TestPaths.NewTempDirectory();
            // Not shown, since the root check is called directly and doesn't need the window.
            using (var form = new ImageModelBuilder.MainForm())
            {
                foreach (string folder in new[] { "Objects", "Textures/Thumbnails/Objects", "Models/Objects" })
                {
                    // The check fails with none, then one, then two of the folders present, and
                    // passes only once all three exist.
                    Assert.False((bool)Call(form, "IsPathAThinkingWolrdsRoot", root));
                    Directory.CreateDirectory(Path.Combine(root, folder));
                }
                Assert.True((bool)Call(form, "IsPathAThinkingWolrdsRoot", root));
            }
        }

        [Fact]
        public void ExitRemovesTheTemporaryFolder()
        {
            var form = ShowForm();
            string temp = Field<string>(form, "tempDirectory");
            LoadImage(form, 16, 16);
            // Loading writes the converted image into the temporary folder, so Exit has a
            // non-empty folder to remove.
            Assert.True(File.Exists(Path.Combine(temp, "ddsImage.dds")));
            Call(form, "menuExit_Click", null, EventArgs.Empty);
            Assert.False(Directory.Exists(temp));
        }
    }
}
