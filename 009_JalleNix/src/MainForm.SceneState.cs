using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;

using Dratavex.Theme;
using Dratavex.Maths;
using Dratavex.Engine;
using Vector3 = Dratavex.Maths.Vector3;
using Dratavex.IO;
using JalleNix.Properties;
using TalraTec;

namespace JalleNix
{
	public partial class MainForm : Dratavex.Theme.Form
	{
		#region Member Methods
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void SetToolsMenuItemStatus( bool status )
		{
			// Set view and toolbar menu items availability if there is an LJ loaded (otherwise set unavailable).
			menuViewVariableEditor.Enabled = toolStripButtonVariableEditor.Enabled = status;
			// All editor buttons and their menu items are toggled together so a menu item and its
			// toolbar button never disagree.
			menuViewLogicEditor.Enabled = toolStripButtonLogicEditor.Enabled = status;
			toolStripButtonCameraMode.Enabled = status;
			menuViewInteractionEditor.Enabled = toolStripButtonInteractionEditor.Enabled = status;
			menuViewEntityList.Enabled = toolStripButtonEntityList.Enabled = status;
			menuViewSettings.Enabled = toolStripButtonSettings.Enabled = status;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private bool TreeNodeTagIsOfType( TreeNode treeNode, Type type )
		{
			// Matches the exact runtime type only; a Tag whose type derives from the given type
			// returns false. A null node or null Tag also returns false.
			return ( treeNode != null && treeNode.Tag != null && treeNode.Tag.GetType() == type );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void EngineInit()
		{
			// The instance handle comes from this form's module and is given to the engine with
			// the viewport and window handles.
			IntPtr appHandle = System.Runtime.InteropServices.Marshal.GetHINSTANCE( base.GetType().Module );

			// Get the starting viewport values...
			viewPortStartH = viewport.ClientRectangle.Height;
			// The starting viewport size is recorded before the engine is created.
			viewPortStartW = viewport.Width;

			// Make sure the current directory is set correctly before creating the engine
			// otherwise the engine will not initialize.
			Directory.SetCurrentDirectory( Application.StartupPath );

			// Initialise the Engine, specifying the handle to the renderer
			theEngine = new Engine( appHandle, viewport.Handle, Handle );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private bool CheckDirtyFilesAndContinue()
		{
			// Once File > Exit has had its save-or-discard answer, the close it starts skips the
			// prompt, so the user is not asked twice.
			if ( quitConfirmed )
			{
				return true; // allow continue.
			}

			// The prompt appears when either the journey or the open scene is dirty; with neither
			// loaded, or neither dirty, this falls through and always allows continuing.
			if ( ( currentJourneyFile != null && currentJourneyFile.IsDirty ) || ( currentSceneFile != null && currentSceneFile.IsDirty ) )
			{
				// We need to save the LJ.
				DialogResult yesOrNo = MessageBox.Show( "Do you want to save the changes to the current journey?",
					Properties.Resources.productName, MessageBoxButtons.YesNoCancel );

				if ( yesOrNo == DialogResult.Yes )
				{
					// Save.
					OnSaveAll( this, new EventArgs() );
					return true; // allow continue.
				}
				else if ( yesOrNo == DialogResult.Cancel )
				{
					// Cancel is the only answer that blocks.
					return false; // block continue.
				}
				else
				{
					// We don't want to save.
					return true; // allow continue.
				}
			}

			return true;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void BuildExplorerViewFromJourneyFile()
		{
			// Clear the tree view of existing nodes...
			treeViewLJExplorer.Nodes.Clear();

			// Add the root node for the current LJ...
			journeyTreeNode = treeViewLJExplorer.Nodes.Add( currentJourneyFile.Name );

			// Set the data for this treeview node to the current LJ file.
			journeyTreeNode.Tag = currentJourneyFile;

			// Now we need to populate it with the offshoot Child Nodes...
			foreach ( SceneInfo levelFileInfo in currentJourneyFile.SceneFileInfo )
			{
				// Each child node's Tag holds its SceneInfo and the root's Tag holds the journey
				// file, so a node's kind can be told from its Tag type.
				TreeNode nodeToAdd = (TreeNode)journeyTreeNode.Nodes.Add( levelFileInfo.SceneName );
				nodeToAdd.Tag = levelFileInfo;
			}

			// Expand the whole lot!
			treeViewLJExplorer.ExpandAll();
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void UpdateFileMenuStatus()
		{
			// Sort out the file menu items...
			bool journeyExists = ( currentJourneyFile != null && currentJourneyFile.SceneFileInfo.Count > 0 );
			bool sceneIsSelected = ( currentSceneFile != null );

			// We need to have a LJ loaded to allow LJ save or an LJ selected to allow LJ export...
			menuFilePublishLJ.Enabled = toolStripPublishLJ.Enabled = contextJourneyPublish.Enabled = journeyExists;
			menuFileExportLJ.Enabled = toolStripExportLJ.Enabled = contextJourneyExport.Enabled = journeyExists;

			// The following items are always enabled...
			menuFileNewLJ.Enabled = toolStripNewLJ.Enabled = true;
			menuFileOpenLJ.Enabled = toolStripOpenLJ.Enabled = true;

			// If a journey is open, enable the following items...
			menuFileSaveAll.Enabled = toolStripSaveAll.Enabled = ( currentJourneyFile != null );
			menuFileSaveAs.Enabled = ( currentJourneyFile != null );

			// If scene file is selected, enable the following items...
			menuImportInteractions.Enabled = menuViewCScriptEditor.Enabled =
				menuViewUserDependencies.Enabled = sceneIsSelected;

			// If a journey with scenes exists, enable the following items...
			menuExportAssets.Enabled = toolStripButtonRunPlayer.Enabled = journeyExists;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public void SetJourneyDirtyStatus( bool isDirty )
		{
			// Requires an open journey; this throws if currentJourneyFile is null.
			currentJourneyFile.IsDirty = isDirty;
			UpdateTreeViewDirtyStatus();
			UpdateDialogTitle();
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void UpdateDialogTitle()
		{
			String newTitle = "";

			if ( currentJourneyFile == null )
				newTitle = "";
			else
			{
				if ( currentJourneyFile.IsDirty )
					newTitle += "*";

				// Produces "*Name - Product" when dirty, "Name - Product" when clean, and only the
				// product name when no journey is open.
				newTitle += currentJourneyFile.Name + " - ";
			}

			newTitle += Properties.Resources.productName;
			Text = newTitle;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void SaveCurrentSceneIfDirty()
		{
			// Save the current scene before doing anything to prevent loss of edits.
			if ( currentSceneFile != null && currentSceneFile.IsDirty && theWorld != null )
			{
				// Update the current scene file with any changes that we've made.
				UpdateCurrentSceneFile();

				currentSceneFile.Save( currentSceneFile.PathName );
				UpdateTreeViewDirtyStatus();
			}
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void UpdateCurrentSceneFile()
		{
			// Every part of the live editor state is written back into the scene file here;
			// SaveCurrentSceneIfDirty relies on this running before Save, or the saved file holds
			// stale data.
			SceneFileUpdater.UpdateStartPosition( currentSceneFile, playerStartPointEntityName );
			SceneFileUpdater.UpdateCameras( currentSceneFile, userCamera );
			SceneFileUpdater.UpdateMarkers( currentSceneFile );
			SceneFileUpdater.UpdateTriggerVolumes( currentSceneFile );
			SceneFileUpdater.UpdateEntityPositions( currentSceneFile );
			SceneFileUpdater.UpdateInteractions( currentSceneFile, interactionManager );
			// Update logic (we get the interactions from the therein contained logic nodes)...
			SceneFileUpdater.UpdateSceneFileLogic( currentSceneFile, logicDatabase );
			SceneFileUpdater.UpdateEmbeddedAudioFromDatabase( currentSceneFile, logicDatabase, audioPackagePair );
			SceneFileUpdater.UpdateEmbeddedAnimationsFromDatabase( currentSceneFile, logicDatabase, animationPackagePair );
			SceneFileUpdater.UpdateEmbeddedVideos( currentSceneFile, videoPackagePair );
			SceneFileUpdater.UpdateEmbeddedImages( currentSceneFile, logicDatabase, currentJourneyFile);
			SceneFileUpdater.UpdateEmbeddedParticles( currentSceneFile, logicDatabase, currentJourneyFile );
			SceneFileUpdater.UpdateEmbeddedThemes( currentSceneFile );
			SceneFileUpdater.UpdateEmbeddedFlashFromDatabase( currentSceneFile, logicDatabase, flashPackagePair );
			SceneFileUpdater.UpdateEmbeddedHandCodedFiles( currentSceneFile, logicDatabase, currentJourneyFile );
			SceneFileUpdater.UpdateEmbeddedHudsFromDatabase( currentSceneFile, logicDatabase, hudPackagePair );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public void Render()
		{
			if ( theWorld != null )
			{
				// The camera must be set on the render target before the world draws, or the frame
				// is drawn from whichever camera was set last. Assumes currentCamera is non-null
				// whenever theWorld is.
				RenderTargetManager.SetCamera( currentCamera.EngineCamera );

				theWorld.Render();
			}
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private bool ReportBrokenScene( SceneFile sceneFile )
		{
			bool reported = false;

			List<string> conflictedVarNames = new List<string>();
			List<string> invalidVarNames = new List<string>();
			List<string> invalidInteractionNames = new List<string>();

			// Check scene dependences...
			List<BrokenSceneDependency> brokenDependencies;
			// Every check runs even after an earlier one fails, so one publish attempt lists all
			// problems for the scene instead of only the first.
			if ( !SceneDependencyChecker.CheckDependencies( sceneFile, out brokenDependencies ) )
			{
				ReportBrokenDependencies( sceneFile, brokenDependencies );
				reported = true;
			}

			// Validate interaction names...
			if ( HasInvalidInteractionNames( sceneFile, invalidInteractionNames ) )
			{
				string errorTitle = String.Format( "Unable to publish scene {0} due to invalid interaction names",
					sceneFile.PathName );
				string errorMessage = "The following interactions have invalid names: ";
				// Names are quoted and comma-separated with a closing period, as in "a", "b".
				for ( int i = 0; i < invalidInteractionNames.Count; ++i )
				{
					errorMessage += String.Format( "\"{0}\"", invalidInteractionNames[i] );

					if ( i < invalidInteractionNames.Count - 1 )
						errorMessage += ", ";
				}

				errorMessage += ".";
				errorReport.AddError( errorTitle, errorMessage );
				reported = true;
			}

			// Validate variable names...
			if ( HasVariableNameConflicts( sceneFile, conflictedVarNames ) )
			{
				string errorTitle = String.Format( "Unable to publish scene {0} due to variable name conflicts", sceneFile.PathName );
				string errorMessage = "The following variables have conflicted names: ";
				for ( int i = 0; i < conflictedVarNames.Count; ++i )
				{
					errorMessage += String.Format( "\"{0}\"", conflictedVarNames[i] );

					if ( i < conflictedVarNames.Count - 1 )
						errorMessage += ", ";
				}

				errorMessage += ".";
				errorReport.AddError( errorTitle, errorMessage );
				reported = true;
			}

			if ( HasInvalidVariableNames( sceneFile, invalidVarNames ) )
			{
				string errorTitle = String.Format( "Unable to publish scene {0} due to invalid variable names", sceneFile.PathName );
				string errorMessage = "The following variables have invalid names: ";
				for ( int i = 0; i < invalidVarNames.Count; ++i )
				{
					errorMessage += String.Format( "\"{0}\"", invalidVarNames[i] );

					if ( i < invalidVarNames.Count - 1 )
						errorMessage += ", ";
				}

				errorMessage += ".";
				errorReport.AddError( errorTitle, errorMessage );
				reported = true;
			}

			// True if any problem was added to errorReport; the caller uses this to block
			// publishing the scene.
			return reported;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void ReportBrokenDependencies( SceneFile sceneFile, List<BrokenSceneDependency> brokenDependencies )
		{
			string errorTitle = string.Format( "Unable to publish scene {0} due to broken dependencies", sceneFile.PathName );
			string errorMessage = "The following dependencies are broken: ";
			for (int i = 0; i < brokenDependencies.Count; ++i)
			{
				errorMessage += String.Format( "\"{0}\"", brokenDependencies[i].FilePath );

				if (i < brokenDependencies.Count - 1)
					errorMessage += ", ";
			}

			errorMessage += ".";
			errorReport.AddError( errorTitle, errorMessage );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private bool ResolveBrokenDependencies( SceneInfo sceneInfo, SceneFile sceneFile, List<BrokenSceneDependency> brokenDependencies )
		{
			using ( SceneDependencyResolver resolver = new SceneDependencyResolver( sceneFile, brokenDependencies ) )
			{
				// On OK the scene is re-edited to force a resave, since the resolver usually
				// returns the file unchanged. On cancel the dependencies are still broken, so they
				// are reported and false blocks publishing.
				if ( resolver.ShowDialog() == DialogResult.OK )
				{
					// most scene files are returned unchanged, this forces a resave.
					EditScene( sceneInfo, sceneFile );
				}
				else
				{
					ReportBrokenDependencies( sceneFile, brokenDependencies );
					return false;
				}
			}

			return true;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void UpdateLogicManager( SceneFile sceneFile )
		{
			// The logic context and zoom are set before the canvas is cleared and rebuilt from the
			// scene's saved node, wire and comment data.
			logicDatabase.LogicContext = sceneFile.LogicContext;

			// Make sure we see everything!
			logicDatabase.Zoom = sceneFile.ZoomLevel;

			// Clear the entire logic canvas...
			logicDatabase.Clear();

			// Create the logic canvas from the saved save data...
			JalleNix.LogicDatabase.CreateCanvasFromSaveData( logicDatabase,
				sceneFile.NodeData,
				sceneFile.WireData,
				sceneFile.CommentData ).MoveNodesAndComments( logicDatabase );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void UpdateCameraFromLoadedData( ToolCamera camera, CameraData cameraData )
		{
			// Saved positions are converted to Z-up before use; the rotation below is cloned so
			// later camera edits do not change the loaded data.
			camera.PointOfInterest = (Position)cameraData.PointOfInterest.Clone();

			camera.RotationAngles = (Vector3)cameraData.RotationAboutInterest.Clone();
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void Pan( Point mouseMovement )
		{
			if ( this.Cursor != Cursors.Hand )
				this.Cursor = Cursors.Hand;

			// Pan speed grows with distance from the point of interest so a pixel of drag covers
			// more ground when zoomed out. With a distance of 100 and a factor of 0.01, speed is
			// 2, so a 5-pixel drag moves 10 units; at distance 0 the speed is 1.
			float speed = 1f + currentCamera.Distance * cameraSpeedMultiplyFactor;
			Direction xAxis = new UnitDirection( currentCamera.EngineCamera.LocalTransform.Row1 ) * ( mouseMovement.X * speed );
			currentCamera.PointOfInterest += xAxis;
			// Y is negated because screen Y grows downward, so dragging down moves the point of
			// interest down the camera's up axis.
			Direction yAxis = new UnitDirection( currentCamera.EngineCamera.LocalTransform.Row2 ) * ( -mouseMovement.Y * speed );
			currentCamera.PointOfInterest += yAxis;
		}
		#endregion
	}
}
