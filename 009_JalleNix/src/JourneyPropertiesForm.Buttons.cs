/*
 * These are the journey properties dialog's button and control handlers. The theme selectors and
 * the fullscreen checkbox only change the form's own fields and controls. OK then copies those
 * fields, the locales and the config controls into journeyFile, so Cancel leaves journeyFile
 * unchanged. CSV export and import each load every scene listed in journeyFile.SceneFileInfo from
 * disk. Import also writes each scene back and then reloads whichever scene the editor has open.
 * ValidateForm sets which locale buttons are enabled from the list view's selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dratavex.IO;
using Dratavex.Error;
using Dratavex.Progress;
using Dratavex.Utils;

namespace JalleNix
{
	public partial class JourneyPropertiesForm : Dratavex.Theme.Form
	{
		/// <summary>
		/// Called when ok button is pressed, save any changes and close
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Locales
			journeyFile.Locales = ObjectSerialisation.CloneSerializableObject(
				locales)
				as Dictionary<Guid, LocaleInfo>;

			journeyFile.CurrentLocaleGuid = currentLocaleGuid;
			
			// Theme
			journeyFile.SetCollectionLayoutGuid(
				selectedCollectionLayoutGuid,
				MainForm.CollectionLayoutPackagePair);
			journeyFile.SetCommunicationLayoutGuid(
				selectedCommunicationLayoutGuid,
				MainForm.CommunicationLayoutPackagePair);
			journeyFile.SetConversationLayoutGuid(
				selectedConversationLayoutGuid,
				MainForm.ConversationLayoutPackagePair);
			journeyFile.SetHUDGuid(
				selectedHUDGuid,
				MainForm.HUDPackagePair);
			journeyFile.SetLoadingScreenGuid(
				selectedLoadingScreenGuid,
				MainForm.LoadingScreenPackagePair);
			journeyFile.SetInventoryGuid(
				selectedInventoryGuid,
				MainForm.InventoryPackagePair);

			// Config Settings
			journeyFile.ConfigSettings.Fullscreen = checkBoxFullScreen.Checked;
			journeyFile.ConfigSettings.VSyncLock
				= checkBoxVSyncLock.Checked;

			// Fullscreen always stores 1024x768, whatever the numeric fields hold. Only windowed
			// mode takes the width and height typed by the user. For example, windowed with 1280
			// and 720 entered stores 1280x720.
			if (checkBoxFullScreen.Checked)
			{
				journeyFile.ConfigSettings.DisplayWidth = 1024;
				journeyFile.ConfigSettings.DisplayHeight = 768;
			}
			else
			{
				journeyFile.ConfigSettings.DisplayWidth = (uint)numericWidth.NumericValue;
				journeyFile.ConfigSettings.DisplayHeight = (uint)numericHeight.NumericValue;
			}

			journeyFile.ConfigSettings.CScriptDebug
				= checkBoxCScriptDebug.Checked;

			journeyFile.ConfigSettings.VirtualDPad = checkBoxVDPad.Checked;

			// The combo box text is the lookup key into scriptKeys, so every entry in these combo
			// boxes must match one of its keys.
			journeyFile.ConfigSettings.PlayerForwardKey
				= scriptKeys[comboBoxForwardKey.Text];
			journeyFile.ConfigSettings.PlayerBackwardKey
				= scriptKeys[comboBoxBackwardKey.Text];
			journeyFile.ConfigSettings.PlayerLeftKey
				= scriptKeys[comboBoxLeftKey.Text];
			journeyFile.ConfigSettings.PlayerRightKey
				= scriptKeys[comboBoxRightKey.Text];
			journeyFile.ConfigSettings.PlayerRunKey
				= scriptKeys[comboBoxRunKey.Text];

			// Only index 0 selects the third-person camera. Any other index, including -1 when
			// nothing is selected, falls through to first person.
			switch (comboBoxCamera.SelectedIndex)
			{
				case 0:
					journeyFile.DefaultSceneSettings.DefaultCamera
						= DefaultSceneSettings.Camera.ThirdPerson;
					break;
				default:
					journeyFile.DefaultSceneSettings.DefaultCamera
						= DefaultSceneSettings.Camera.FirstPerson;
					break;
			}

			// Setting DialogResult on a modal form closes it and returns OK to the caller.
			DialogResult = DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void buttonExportCSV_Click(object sender, EventArgs e)
		{
			// Scenes are exported from their files on disk, so the open scene must be saved first
			// or its unsaved edits would be missed. Answering No cancels the whole export.
			if (MainForm.CurrentSceneFile != null
				&& MainForm.CurrentSceneFile.IsDirty)
			{
				DialogResult result = MessageBox.Show(
					"In order to export text the changes to the current" +
					" scene must be saved. Do you still wish to continue?",
					"Save Scene Changes",
					MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					MainForm.CurrentSceneFile.Save(
						MainForm.CurrentSceneFile.PathName);
				}
				else
				{
					return;
				}
			}

			string path = System.Windows.Forms.Application.StartupPath;
			string pathName = "";
			if (FileBrowser.SaveBrowseForCSVFile(
				path,
				ref pathName))
			{
				// List of strings
				List<CSVParser.CSVRow> exportRows
					= new List<CSVParser.CSVRow>();

				IProgressReport progress = null;
				try
				{
					// The step total is the scene count plus 2: one step per scene, one before
					// writing and one after. With 3 scenes that makes 5 steps. AddJourneyRows adds
					// rows but takes no step.
					progress = ProgressTask.Start(
						"Exporting CSV...",
						journeyFile.SceneFileInfo.Count + 2);

					// Journey rows go into the list first, followed by each scene's rows in
					// SceneFileInfo order.
					AddJourneyRows(exportRows);

					string scenePathName = null;
					foreach (SceneInfo sceneInfo in journeyFile.SceneFileInfo)
					{
						progress.Step(String.Format(
							"Exporting scene \"{0}\"",
							sceneInfo.SceneName));
						scenePathName
							= FileSystem.GetAbsoluteScenePathNameFromRelative(
							journeyFile.PathName, sceneInfo.RelativePathName);
						// Each scene is loaded from disk with all of MainForm's package pairs, and
						// only its rows are kept.
						SceneFile sceneFile = SceneFile.Load(
							scenePathName,
							MainForm.AudioPackagePair,
							MainForm.AnimationPackagePair,
							MainForm.CollectionLayoutPackagePair,
							MainForm.CommunicationLayoutPackagePair,
							MainForm.ConversationLayoutPackagePair,
							MainForm.HUDPackagePair,
							MainForm.InventoryPackagePair,
							MainForm.VideoPackagePair,
							MainForm.FlashPackagePair);
						AddSceneRows(exportRows, sceneFile);
					}

					progress.Step("writing to file");
					// Write out the csv
					CSVParser.ExportCSV(pathName, exportRows);
					progress.Step();
					progress.End();
				}
				catch (Exception exception)
				{
					MessageBox.Show(
						String.Format(
							"An unexpected exception was thrown" +
							" while exporting CSV. \"{0}\"",
							exception.Message),
						"Unexpected error occurred");
					// The progress task is ended on failure as well, so it does not stay open
					// after the error message.
					progress.End();
				}
			}
		}

		/// <summary>
		/// Called when the click to import csv button is pressed
		/// </summary>
		private void buttonCSVImport_Click(object sender, EventArgs e)
		{
			// As with export, the open scene is saved first because import loads and rewrites the
			// files on disk. Declining stops before anything is changed.
			if (MainForm.CurrentSceneFile != null
				&& MainForm.CurrentSceneFile.IsDirty)
			{
				DialogResult result = MessageBox.Show(
				"In order to import text the changes to the current scene must be" +
				" saved. Do you still wish to continue?",
				"Save Scene Changes",
				MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					MainForm.CurrentSceneFile.Save(
						MainForm.CurrentSceneFile.PathName);
				}
				else
				{
					return;
				}
			}

			// A second confirmation is needed because every scene file is overwritten and the
			// change cannot be undone.
			DialogResult confirmResult = MessageBox.Show(
				"This will override matching text in all scenes, this change" +
				" can not be undone. Do you still wish to continue?",
				"Overwrite Scene Text",
				MessageBoxButtons.YesNo);
			if (confirmResult != DialogResult.Yes)
			{
				return;
			}

			string path = System.Windows.Forms.Application.StartupPath;
			SceneInfo currentSceneInfo = null;
			SceneFile currentSceneFile = null;
			string pathName = "";

			if (FileBrowser.OpenBrowseForCSVFile(path, ref pathName))
			{
				// The report is cleared and auto-show is turned off so that messages from the
				// whole import collect and are shown once at the end.
				errorReport.Clear();
				errorReport.AutoShowOnNewMessage(false);

				IProgressReport progress = null;
				try
				{
					// The step total is the scene count plus 2: one step after parsing, one after
					// the journey text and one per scene. With 4 scenes that makes 6 steps.
					progress = ProgressTask.Start(
						"Importing CSV...",
						journeyFile.SceneFileInfo.Count + 2);
					List<CSVParser.CSVRow> csvImportRows
						= CSVParser.ImportCSV(pathName);

					progress.Step();
					ImportJourneyText(csvImportRows);
					progress.Step();
					foreach (SceneInfo sceneInfo in journeyFile.SceneFileInfo)
					{
						string scenePathName
							= FileSystem.GetAbsoluteScenePathNameFromRelative(
							journeyFile.PathName, sceneInfo.RelativePathName);
						SceneFile sceneFile = SceneFile.Load(
							scenePathName,
							MainForm.AudioPackagePair,
							MainForm.AnimationPackagePair,
							MainForm.CollectionLayoutPackagePair,
							MainForm.CommunicationLayoutPackagePair,
							MainForm.ConversationLayoutPackagePair,
							MainForm.HUDPackagePair,
							MainForm.InventoryPackagePair,
							MainForm.VideoPackagePair,
							MainForm.FlashPackagePair);

						// Each scene gets the imported text and is saved straight back to its own
						// path.
						ImportSceneText(csvImportRows, sceneFile);

						sceneFile.Save(sceneFile.PathName);

						// The loaded copy matching the editor's open scene by SceneGuid is kept,
						// because the editor's copy no longer matches the rewritten file.
						if (MainForm.CurrentSceneFile != null
							&& MainForm.CurrentSceneFile.SceneGuid
								== sceneInfo.SceneGuid)
						{
							currentSceneInfo = sceneInfo;
							currentSceneFile = sceneFile;
						}
						progress.Step();
					}

					errorReport.AddInfo("Complete", "Updated matching text");
					progress.End();
				}
				catch (Exception exception)
				{
					// Have to manually end the progress to prevent 2 progress tasks running
					errorReport.AddError(
						"Unexpected error occurred",
						String.Format(
							"An unexpected exception was thrown" +
							" while importing CSV. \"{0}\"",
							exception.Message));
					progress.End();
				}

				// Auto-show is restored, and any info or error gathered during the import is
				// shown.
				errorReport.AutoShowOnNewMessage(true);
				errorReport.ShowIfNotEmpty();
			}

			// Update the scene that is currently open
			if (currentSceneFile != null)
			{
				IProgressReport progress = null;
				try
				{
					// EditScene receives this progress object, so the 21-step total covers its
					// steps plus the two taken here.
					progress = ProgressTask.Start(
						"Updating current scene...",
						21);

					progress.Step();
					mainForm.EditScene(
						currentSceneInfo,
						currentSceneFile,
						progress);

					progress.Step();
					progress.End();
				}
				catch (Exception exception)
				{
					errorReport.AddError(
						"Unexpected error occurred",
						String.Format(
						"An unexpected exception was thrown" +
						" while updating current scene." +
						"\"{0}\"",
						exception.Message));
					progress.End();
				}
			}
		}

		/// <summary>
		/// Select a new Collection resource
		/// </summary>
		private void OnSelectCollectionLayout(
			object sender,
			EventArgs e)
		{
			// The selection dialog opens with the current GUID preselected. Only OK replaces the
			// field and refreshes the text box, and journeyFile is not touched until the OK
			// button.
			using (ThemeResourceSelectionForm selectionForm
				= new ThemeResourceSelectionForm(
					ThemeResourceSelectionForm.ThemeResource.Collection,
					selectedCollectionLayoutGuid))
			{
				if (selectionForm.ShowDialog() == DialogResult.OK)
				{
					selectedCollectionLayoutGuid = selectionForm.SelectedResourceGuid;
					RefreshResourceTextBox(
						textBoxCollection,
						MainForm.CollectionLayoutPackagePair,
						selectedCollectionLayoutGuid);
				}
			}
		}

		/// <summary>
		/// Select a new Communication Layout resource
		/// </summary>
		private void OnSelectCommunicationLayout(
			object sender,
			EventArgs e)
		{
			// Follows the same pattern as the collection selector, for the communication layout.
			using (ThemeResourceSelectionForm selectionForm
				= new ThemeResourceSelectionForm(
					ThemeResourceSelectionForm.ThemeResource.Communication,
					selectedCommunicationLayoutGuid))
			{
				if (selectionForm.ShowDialog() == DialogResult.OK)
				{
					selectedCommunicationLayoutGuid
						= selectionForm.SelectedResourceGuid;
					RefreshResourceTextBox(
						textBoxCommunication,
						MainForm.CommunicationLayoutPackagePair,
						selectedCommunicationLayoutGuid);
				}
			}
		}

		/// <summary>
		/// Select a new Conversation Layout resource
		/// </summary>
		private void OnSelectConversationLayout(
			object sender,
			EventArgs e)
		{
			// Disposes the dialog in a finally block, which does the same as the using blocks in
			// the other selectors.
			ThemeResourceSelectionForm selectionForm
				= new ThemeResourceSelectionForm(
					ThemeResourceSelectionForm.ThemeResource.Conversation,
					selectedConversationLayoutGuid);
			try
			{
				if (selectionForm.ShowDialog() == DialogResult.OK)
				{
					selectedConversationLayoutGuid
						= selectionForm.SelectedResourceGuid;
					RefreshResourceTextBox(
						textBoxConversation,
						MainForm.ConversationLayoutPackagePair,
						selectedConversationLayoutGuid);
				}
			}
			finally
			{
				if (selectionForm != null)
				{
					selectionForm.Dispose();
				}
			}
		}

		/// <summary>
		/// Select a new HUD resource
		/// </summary>
		private void OnSelectHUD(object sender, EventArgs e)
		{
			// Follows the same pattern as the other selectors, for the HUD resource.
			using (ThemeResourceSelectionForm selectionForm
				= new ThemeResourceSelectionForm(
					ThemeResourceSelectionForm.ThemeResource.HUD,
					selectedHUDGuid))
			{
				if (selectionForm.ShowDialog() == DialogResult.OK)
				{
					selectedHUDGuid = selectionForm.SelectedResourceGuid;
					RefreshResourceTextBox(
						textBoxHUD,
						MainForm.HUDPackagePair,
						selectedHUDGuid);
				}
			}
		}

		/// <summary>
		/// Select a new Loading Screen resource
		/// </summary>
		private void OnSelectLoadingScreen(
			object sender,
			EventArgs e)
		{
			// Follows the same pattern as the other selectors, for the loading screen resource.
			using (ThemeResourceSelectionForm selectionForm
				= new ThemeResourceSelectionForm(
					ThemeResourceSelectionForm.ThemeResource.LoadingScreen,
					selectedLoadingScreenGuid))
			{
				if (selectionForm.ShowDialog() == DialogResult.OK)
				{
					selectedLoadingScreenGuid = selectionForm.SelectedResourceGuid;
					RefreshResourceTextBox(
						textBoxLoadingScreen,
						MainForm.LoadingScreenPackagePair,
						selectedLoadingScreenGuid);
				}
			}
		}

		/// <summary>
		/// Select a new Inventory resource
		/// </summary>
		private void OnSelectInventory(object sender, EventArgs e)
		{
			// Follows the same pattern as the other selectors, for the inventory resource.
			using (ThemeResourceSelectionForm selectionForm
				= new ThemeResourceSelectionForm(
					ThemeResourceSelectionForm.ThemeResource.Inventory,
					selectedInventoryGuid))
			{
				if (selectionForm.ShowDialog() == DialogResult.OK)
				{
					selectedInventoryGuid = selectionForm.SelectedResourceGuid;
					RefreshResourceTextBox(
						textBoxInventory,
						MainForm.InventoryPackagePair,
						selectedInventoryGuid);
				}
			}
		}

		/// <summary>
		/// Called when the full screen check box is changed
		/// </summary>
		private void checkBoxFullScreen_CheckedChanged(
			object sender,
			EventArgs e)
		{
			// Want to disable fullscreen to edit width/height
			numericWidth.Enabled = !checkBoxFullScreen.Checked;
			// VSync can only be checked in fullscreen, while width and height can only be edited
			// in windowed mode.
			numericHeight.Enabled = !checkBoxFullScreen.Checked;
			checkBoxVSyncLock.Enabled = checkBoxFullScreen.Checked;
			if (checkBoxFullScreen.Checked)
			{
				// The fields show 1024x768, the same size the OK button stores for fullscreen.
				numericWidth.NumericValue = 1024;
				numericHeight.NumericValue = 768;
			}
			else
			{
				// If in a window then VSync doesnt work
				checkBoxVSyncLock.Checked = false;
			}
		}

		private void checkBoxCScriptDebug_CheckedChanged(
			object sender,
			EventArgs e)
		{
		}

		private void listViewLocales_SelectedIndexChanged(
			object sender,
			EventArgs e)
		{
			// Selection changes re-run validation so the locale buttons follow the current
			// selection.
			ValidateForm();
		}

		/// <summary>
		/// Called to validate the form
		/// </summary>
		private void ValidateForm()
		{
			ValidateLocaleTab();
			ValidateThemeTab();
		}

		/// <summary>
		/// Validate the locale tab
		/// </summary>
		private void ValidateLocaleTab()
		{
			// Edit and rename need a selected locale.
			buttonEdit.Enabled =
			buttonRename.Enabled =
				listViewLocales.SelectedIndices.Count > 0;
			// Delete also needs more than one locale in the list, so the last locale can never be
			// deleted.
			buttonDelete.Enabled =
				listViewLocales.SelectedIndices.Count > 0
				&& listViewLocales.Items.Count > 1;
			// Set as current is disabled when the selected locale is already the current one.
			buttonSetAsCurrent.Enabled =
				listViewLocales.SelectedIndices.Count > 0
				&& GetSelectedGuid() != currentLocaleGuid;
			buttonRename.Enabled =
				listViewLocales.SelectedIndices.Count > 0;
		}

		/// <summary>
		/// Validate the theme tab
		/// </summary>
		private void ValidateThemeTab()
		{
		}
	}
}
