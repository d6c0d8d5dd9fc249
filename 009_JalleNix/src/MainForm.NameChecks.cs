/*
 * Finds logic variables and interactions in a scene whose names fail validation and lets the user
 * rename each one through a dialog, pushing every rename into node properties and nested logic
 * group databases. It also reports HUD properties whose resources can't be found, and it handles
 * mouse input over the viewport. The mouse handlers scale cursor coordinates into viewport units
 * and share the button flags and the last known position. Each move event uses these to work out a
 * delta and pick a handler for the current button state.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.Maths;
using Dratavex.Utils;
using Dratavex.Engine;
using Dratavex.Error;
using Dratavex.IO;

namespace JalleNix
{
	public partial class MainForm : Dratavex.Theme.Form
	{
		/// <summary>
		/// Returns false if the user declines the rename prompt or cancels any rename dialog, and
		/// true when there is nothing to fix or every rename was accepted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HandleInvalidVariableNames(SceneFile sceneFile)
		{
			List<LogicVariableData> invalidVariables = new List<LogicVariableData>();
			CheckInvalidVariableNames(sceneFile, invalidVariables);
			
			// The list is passed to CheckInvalidVariableNames above and then read here, so only
			// its entries drive the prompt.
			if (invalidVariables.Count > 0)
			{
				string warningMessage = "Scene \"" + sceneFile.Name + "\" contains variables with invalid names. Would you like to rename them?";
				if (MessageBox.Show(warningMessage, "Rename variables", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					List<string> allCurrentNames = new List<string>();
					// Names from both the journey and the scene are gathered and passed to the
					// rename dialog as the set of existing names.
					foreach (LogicVariableData logicVariable in currentJourneyFile.LogicVariables) 
						allCurrentNames.Add(logicVariable.Name);
					foreach (LogicVariableData logicVariable in sceneFile.LogicVariables) 
						allCurrentNames.Add(logicVariable.Name);

					// The scene being checked is made current while its dialogs run. A cancel
					// restores the previous scene, but after a full run of renames the current
					// scene is set to null instead.
					SceneFile previousSceneFile = currentSceneFile;
					currentSceneFile = sceneFile;
					foreach (LogicVariableData logicVariable in invalidVariables)
					{
						using (UpdateStringForm form = new UpdateStringForm("Rename Variable", "New Name:", logicVariable.Name, allCurrentNames, false, false))
						{
							if (form.ShowDialog() == DialogResult.OK)
							{
								string oldName = logicVariable.Name;
								logicVariable.Name = form.NewText;
								
								// Keeps the name list up to date, so later dialogs in this loop
								// see the new name and not the old one.
								allCurrentNames.Remove(oldName);
								allCurrentNames.Add(form.NewText);

								// Plain variable properties are matched by their old name. Logic
								// group properties hand the rename to their own database, so
								// references inside nested groups are updated too.
								foreach (LogicNodeSaveData nodeData in sceneFile.NodeData)
								{
									foreach (NodeProperty nodeProperty in nodeData.Properties)
									{
										if (nodeProperty is VariableProperty)
										{
											VariableProperty property = (VariableProperty) nodeProperty;
											if (property.VariableName == oldName)
											{
												property.VariableName = form.NewText;
											}
										}
										else if (nodeProperty is LogicGroupProperty)
										{
											LogicGroupProperty groupProperty = (LogicGroupProperty) nodeProperty;
											groupProperty.LogicDatabase.UpdateVariableReferences(oldName, form.NewText);
										}
									}
								}

								// and now update the variables!
								foreach (LogicVariableData logicVariableToModify in sceneFile.LogicVariables)
								{
									if (logicVariableToModify.Name == logicVariable.Name)
										logicVariableToModify.Name = form.NewText;	// caution: don't use local "foreach" variable, use new one.
								}
							}
							else
							{
								currentSceneFile = previousSceneFile;
								return false;
							}
						}
					}
					currentSceneFile = null;
				}
				else 
				{
					return false;
				}
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasInvalidInteractionNames(SceneFile sceneFile, List<string> invalidInteractions)
		{
			// A name is invalid when its first character is a digit. For example, "3door" is
			// collected and "door3" is not. An empty key would make Key[0] throw.
			foreach (KeyValuePair<string, InteractionData> pair in sceneFile.InteractionData)
				if (Char.IsDigit(pair.Key[0]))
					invalidInteractions.Add(pair.Key);
			if (invalidInteractions.Count > 0)
				return true;
			return false;
		}

		/// <summary>
		/// Unlike the variable check, declining the prompt here returns true, so only cancelling a
		/// rename dialog gives false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HandleInvalidInteractionNames(SceneFile sceneFile)
		{
			List<string> invalidInteractions = new List<string>();
			HasInvalidInteractionNames(sceneFile, invalidInteractions);

			if (invalidInteractions.Count > 0)
			{
				string warningMessage = "Scene \"" + sceneFile.Name + "\" contains interactions with invalid names. Would you like to rename them?";
				if (MessageBox.Show(warningMessage, "Rename Interactions?", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					List<string > allCurrentNames = new List<string>();
					foreach (KeyValuePair<string, InteractionData> pair in sceneFile.InteractionData)
						allCurrentNames.Add(pair.Key);

					foreach (string invalidInteraction in invalidInteractions)
					{
						// Every interaction key in the scene is passed as an existing name. This
						// includes the invalid names still waiting to be renamed.
						using (UpdateStringForm uForm = new UpdateStringForm("Rename Interaction", "New Name:", invalidInteraction, allCurrentNames, false, false))
						{
							if (uForm.ShowDialog() == DialogResult.OK)
							{
								allCurrentNames.Remove(invalidInteraction);
								allCurrentNames.Add(uForm.NewText);
								
								// fix interactions in this scene
								InteractionData data = sceneFile.InteractionData[invalidInteraction];
								// The entry's key can't be changed in place, so the data is
								// removed under the old name and added back under the new one.
								sceneFile.InteractionData.Remove(invalidInteraction);
								sceneFile.InteractionData.Add(uForm.NewText, data);

								// fix interactions in logic trees
								foreach (LogicNodeSaveData nodeData in sceneFile.NodeData)
								{
									foreach (NodeProperty nodeProperty in nodeData.Properties)
									{
										if (nodeProperty is InteractionProperty)
										{
											InteractionProperty property = (InteractionProperty) nodeProperty;
											if (property.InteractionName == invalidInteraction)
											{
												// perform interaction update
												property.InteractionName = uForm.NewText;
											}
										}
										else if (nodeProperty is LogicGroupProperty)
										{
											LogicGroupProperty groupProperty = (LogicGroupProperty) nodeProperty;
											groupProperty.LogicDatabase.UpdateInteractionControlNodes(invalidInteraction, uForm.NewText);
										}
									}
								}	

								// The scene is saved after each single rename. If a later dialog
								// is cancelled, the renames already made stay saved and the
								// journey stays marked dirty.
								sceneFile.Save(sceneFile.PathName);
								MarkCurrentJourneyDirty(true);
							}
							else
								return false;
						}
					}
				}
				else
					return true;
			}

			return true;
		}

		/// <summary>
		/// Walks the nodes of the logicDatabase field rather than anything read from sceneFile, and
		/// adds one error per HUD property whose resource check fails. It returns true in every
		/// case, so missing resources only show up in the error report.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HandleMissingEmbeddedResources(SceneFile sceneFile)
		{
			// embedded resources of any kind must exist - they can't be created everytime and besides, who wants to search
			// the entire train, or the user campus to find the darned thing when magically something doesn't seem to be there anymore?
			LogicNode logicNode = null;
			foreach (TalraTec.Node node in logicDatabase.Nodes)
			{
				logicNode = (LogicNode)node;
				for (int i = 0; i < logicNode.Properties.Count; i++)
				{
					if (logicNode.Properties[i] is HudProperty)
					{
						HudProperty prop = (HudProperty)logicNode.Properties[i];
						string hudName = prop.HudName;
						if (!prop.CheckResourceExists())
							errorReport.AddError("Missing HUD resource", "The required HUD resource \"" + hudName + "\" could not be found.", logicNode);
					}
					
				}
			}
			return true;
		}
		#region Viewport ("Mouse Handling") functions
		/// <summary>
		/// Selecting the button moves keyboard focus off the viewport, so key events can arrive
		/// after a click.
		/// </summary>
		private void OnViewportMouseClick(object sender, MouseEventArgs e)
		{
			// <HACK> I don't know why the focus is not set onto the form or the viewport, but in order to
			// receive key down events and its ilk, the middle button needs to be clicked ... and yes, the
			// form does know about the down event, but the up event will not propagate unless another button
			// has been clicked ... I have a feeling that the viewport is not receiving this focus due to the
			// fact that it is bound within another controller.
			// </HACK>
			buttonMouseWheel.Select();
		}

		/// <summary>
		/// Only the left-drag state is cleared when the cursor leaves. A middle-button toggle stays
		/// active.
		/// </summary>
		private void OnMouseLeaveViewport(object sender, EventArgs e)
		{
			if (leftButtonDown)
				leftButtonDown = false;
			this.Cursor = Cursors.Default;
		}

		private void OnMouseMoveOverViewport(object sender, MouseEventArgs e)
		{
			Point mousePostion = new Point();
			// This 800x600 mapping is overwritten by the next two lines, which scale by the start
			// size. For example, with a viewport 400 wide, viewPortStartW 800 and a cursor X of
			// 100, X becomes 200 after integer truncation.
			mousePostion = new Point((int)((float)e.Location.X * 800 / viewport.ClientSize.Width), (int)((float)e.Location.Y * 600 / viewport.ClientSize.Height));
			mousePostion.X = (int)((float)e.Location.X * viewPortStartW / viewport.Width);
			mousePostion.Y = (int)((float)e.Location.Y * viewPortStartH / viewport.Height);

			// Returns before lastKnownMousePosition is updated, so no world means no position
			// tracking.
			if (theWorld == null)
				return;

			// The delta is last minus current. Moving from (200,100) to (210,100) gives (-10,0).
			Point deltaMouse = lastKnownMousePosition - (Size) mousePostion;

			// get mouse status
			if (middleButtonDown)
			{
				OnMouseMoveOverViewportWithMiddleButtonDown(deltaMouse, mousePostion);
			}
			else if (leftButtonDown)
			{
				OnMouseMoveOverViewportWithLeftButtonDown(deltaMouse, mousePostion);
			}
			else
			{
				OnMouseMoveOverViewportWithNoButtonDown(deltaMouse, mousePostion);
			}
			// Stored so the next move event can work out its delta from this point.
			lastKnownMousePosition = mousePostion;
		}

		private void OnMouseDownOverViewport(object sender, MouseEventArgs e)
		{
			Point mousePostion = new Point();
            mousePostion = new Point((int)((float)e.Location.X * 800 / viewport.ClientSize.Width), 
                                     (int)((float)e.Location.Y * 600 / viewport.ClientSize.Height));
			mousePostion.X = (int)((float)e.Location.X * viewPortStartW / viewport.Width);
			// The middle button works as a toggle. While it is on, any press, even a left one,
			// turns it off and is otherwise ignored. A middle press turns it on.
			if (middleButtonDown)
			{
				middleButtonDown = false;
				if (this.Cursor == Cursors.NoMoveVert)
					this.Cursor = Cursors.Default;
				return;
			}
			else if (e.Button == MouseButtons.Middle)
			{
				middleButtonDown = true;
				return;
			}
			// Y is scaled only after the toggle checks. The middle-button paths return before
			// using the position.
			mousePostion.Y = (int)((float)e.Location.Y * viewPortStartH / viewport.Height);

			if (theWorld == null)
				return;

			// Resetting the last position to the press point makes the first drag delta start from
			// where the button went down.
			lastKnownMousePosition = new Point(mousePostion.X, mousePostion.Y);
			
			if (e.Button == MouseButtons.Left)	
			{
				leftButtonDown = true;
				// it's a left click! We're may be clicking a node.
				OnLeftMouseDownOverViewport(mousePostion);
			}
		}
		#endregion
	}
}
