using System.Windows.Forms;
using Dratavex.IO;
namespace JalleNix
{
    public partial class MissingVariablesForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Offers to declare the variable a scene uses but neither the scene nor the journey
        /// declares, or to clear the references to it.
        /// </summary>
        public MissingVariablesForm(ref SceneFile sceneFile, ref LearningJourneyFile journeyFile, string variableName)
        {
            InitializeComponent();
            this.sceneFile = sceneFile;
            this.journeyFile = journeyFile;
            this.textBoxImport.Text = variableName;
        }
    }
}
