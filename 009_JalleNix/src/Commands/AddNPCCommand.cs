using System;

using Dratavex.Utils;
using Dratavex.Engine;
using Dratavex.IO;

namespace JalleNix.Commands
{
    #region AddNPCCommand
    /// <summary>
    /// Command for creating a new NPC.
    /// </summary>
    public class AddNPCCommand : BaseCommand
    {
        /// <summary>
        /// Supported creation modes.
        /// </summary>
        public enum CreationMode
        {
            None,
            AddToSceneGraph,
        };

        #region Members

        SceneGraph sceneGraph;
        MainForm mainForm;
        Dratavex.IO.LearningJourneyFile journeyFile;
        Dratavex.IO.SceneFile sceneFile;

        EntityConstructionData constructionData;
        CreationMode creationMode;
        Dratavex.IO.NPCData newNPCData;

        bool redo = false;
        Dratavex.IO.LocalisedString displayNameString;

        #endregion

        public AddNPCCommand(SceneGraph sceneGraph, MainForm mainForm, Dratavex.IO.LearningJourneyFile journeyFile,
            Dratavex.IO.SceneFile sceneFile, EntityConstructionData constructionData, CreationMode creationMode)
        {
            this.sceneGraph = sceneGraph;
            this.constructionData = (EntityConstructionData)constructionData.Clone();
            this.mainForm = mainForm;
            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;
            this.creationMode = creationMode;
        }

        #region BaseCommand Members

        protected override void DoImpl()
        {
            // The scene is marked dirty on both do and undo, because either one changes the saved
            // scene.
            mainForm.MarkCurrentSceneDirty( true );

            // On the first run the entity has not been added yet when the mode is None. After the
            // first run the mode is set to AddToSceneGraph, so every redo adds the entity back to
            // the scene graph.
            if( creationMode == CreationMode.AddToSceneGraph )
            {
                sceneGraph.AddChild( constructionData.Entity );
            }
            sceneGraph.RebuildOctree();

            // If redoing we need to ensure that that 'NPCData' has the right 
            // display name entry so we are sure that we have the right text
            Guid localisedStringGuid;

            // On a redo, the display name captured on the first run is put back. The GUID returned
            // by this call is the one stored in the rebuilt NPC data.
            if( redo == true )
            {
                localisedStringGuid = sceneFile.LocalisedStringTable.AddLocalisedString( displayNameString );
            }
            else
            {
                // As is the gui we are going to use the first localisation for the default display name.
                localisedStringGuid = sceneFile.LocalisedStringTable.AddLocaleString( 
                    journeyFile.CurrentLocaleGuid, constructionData.EntityDisplayName );
                // A copy of the display name is kept so that a redo can restore it after undo has
                // removed it from the table.
                displayNameString = sceneFile.LocalisedStringTable.GetLocalisedString( localisedStringGuid );
                redo = true;
            }

            // A new NPCData is built on every run, so undo always removes the string GUID that
            // belongs to the latest do.
            newNPCData = new Dratavex.IO.NPCData(
                constructionData.EntityPathName,
                localisedStringGuid, 
                constructionData.EntityIsCollidable,
                constructionData.EntityIsVisible,
                constructionData.RadarDisplay,
                constructionData.InteractionDistance );

            // The NPC is keyed by entity name. Adding a duplicate name fails only if that
            // collection rejects duplicate keys.
            MainForm.CurrentSceneFile.NPCData.Add( constructionData.EntityName, newNPCData );

            creationMode = CreationMode.AddToSceneGraph;
        }


        protected override void UndoImpl()
        {
            mainForm.MarkCurrentSceneDirty( true );

            // Remove the displayname from the scene string table
            // it will be restored by 'DoImpl()' if redo is called
            sceneFile.LocalisedStringTable.RemoveLocalisedString( newNPCData.DisplayNameStringGuid );

            sceneGraph.RemoveChild(constructionData.Entity);
            sceneGraph.RebuildOctree();
            // Undo runs in the opposite order to do: the string table entry, the scene graph
            // child, then the NPC data entry.
            MainForm.CurrentSceneFile.NPCData.Remove( constructionData.EntityName );

            MainForm.TheMainForm.ResetSelectedNodeDetails();
        }
        #endregion
    }
    #endregion
}
