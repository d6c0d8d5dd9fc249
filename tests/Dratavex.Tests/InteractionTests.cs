using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dratavex.IO;
using JalleNix;
using Xunit;

namespace Dratavex.Tests
{
    public class InteractionTests
    {
        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        static LearningJourneyFile NewJourney(string dir)
        {
            return new LearningJourneyFile(Path.Combine(dir, "Journey1.journey"), Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty);
        }

        static SceneFile NewScene(LearningJourneyFile journey, string dir, string name)
        {
            return new SceneFile(journey.CurrentLocaleGuid, Path.Combine(dir, name + ".scene"), "room.environment", "hero.character");
        }

        // Branch form: a duplicate choice identifier blocks OK; on OK the choices and their texts are stored.
        [Fact]
        public void BranchFormRefusesDuplicateIdentifiersAndStoresChoiceTexts()
        {
            string dir = TestPaths.NewTempDirectory();
            LearningJourneyFile journey = NewJourney(dir);
            SceneFile scene = NewScene(journey, dir, "Scene1");

            using (BranchInteractionForm form = new BranchInteractionForm(journey, scene, new InteractionManager(), "Branch1"))
            {
                form.Show();
                Button ok = Field<Button>(form, "buttonOK");
                Field<ListView>(form, "listViewChoices").Items[0].Selected = true;

                Field<TextBox>(form, "textBoxDetailIdentifier").Text = "Choice2";
                Assert.False(ok.Enabled);

                Field<TextBox>(form, "textBoxDetailIdentifier").Text = "Left";
                Field<TextBox>(form, "textBoxDetailText").Text = "Go left";
                Assert.True(ok.Enabled);
                ok.PerformClick();

                Assert.Equal(new[] { "Left", "Choice2" }, form.InteractionData.ItemData.Select(i => i.Identifier));
                Assert.Equal("Go left", scene.LocalisedStringTable.GetLocaleString(form.InteractionData.ItemData[0].TextGuid, journey.CurrentLocaleGuid));
            }
        }
    }
}
