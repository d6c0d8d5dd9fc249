/*
 * Lets the user create, edit, rename, clone and remove the interactions of a scene through modal
 * dialogs, and stores the results in the InteractionManager given to the constructor.
 * AddInteraction first shows a type picker and then hands off to a private Create method for the
 * chosen type. That method opens the editor form for the type and adds the data only when the form
 * returns DialogResult.OK. EditInteraction looks up existing data by name, chooses an editor from
 * its runtime type, and on OK stores the data under the name the form reports. Every change that
 * reaches the manager marks the current scene dirty through MainForm.TheMainForm, and renames are
 * passed on to the logic database. RemoveInteraction also clears the interaction field on any NPC,
 * character or object in the current scene that names the removed interaction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.IO;
using Dratavex.Resource;
using Dratavex.Utils;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace JalleNix
{
    /// <summary>
    /// Holds no state of its own apart from the manager reference. Each public method reads and
    /// writes that shared manager, along with the static MainForm members for the scene-dirty flag,
    /// the logic database and the current scene file.
    /// </summary>
    public class InteractionHandler
    {
        /// <summary>
        /// The shared store of interactions, keyed by name. Every add, delete, lookup and name
        /// check in this class goes through it.
        /// </summary>
        InteractionManager interactionManager;

        /// <summary>
        /// The manager is stored as given. Later calls dereference it without any null check.
        /// </summary>
        public InteractionHandler(InteractionManager interactionManager)
        {
            this.interactionManager = interactionManager;
        }

        /// <summary>
        /// The name passed in is only the starting name given to the form. The entry is stored
        /// under the form's InteractionName, which can differ from it. Closing the dialog with any
        /// result other than OK leaves the manager and the dirty flag untouched and returns false.
        /// The using block disposes the form in both cases.
        /// </summary>
        public bool CreateCommunicationInteraction(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile,
            string newInteractionName
        )
        {
            using (CommunicationInteractionForm newInteractionForm =
                new CommunicationInteractionForm(
                    journeyFile,
                    sceneFile,
                    interactionManager,
                    newInteractionName
                )
            )
            {
                if (newInteractionForm.ShowDialog() == DialogResult.OK)
                {
                    // The name and data are read from the form before the using block disposes it,
                    // so they are still available here.
                    interactionManager.AddInteraction(
                        newInteractionForm.InteractionName,
                        newInteractionForm.InteractionData
                    );
                    MainForm.TheMainForm.MarkCurrentSceneDirty(true);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Follows the same pattern as the communication case, but hands the form two fixed
        /// strings, "Player" and an empty string. EditInteraction passes two empty strings in those
        /// places instead.
        /// </summary>
        private bool CreateConversationInteraction(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile,
            string newInteractionName
        )
        {
            using (ConversationInteractionForm conversationInteractionForm =
                new ConversationInteractionForm(
                    journeyFile,
                    sceneFile,
                    interactionManager,
                    newInteractionName,
                    "Player",
                    ""
                )
            )
            {
                if (conversationInteractionForm.ShowDialog() == DialogResult.OK)
                {
                    interactionManager.AddInteraction(
                        conversationInteractionForm.InteractionName,
                        conversationInteractionForm.InteractionData
                    );
                    ((MainForm)MainForm.TheMainForm).MarkCurrentSceneDirty(true);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike its siblings, this takes the current locale Guid and the scene's localised string
        /// table rather than the journey and scene files. AddInteraction pulls these two values out
        /// of those files before the call.
        /// </summary>
        private bool CreateMCQInteraction(
            Guid currentLocaleGuid,
            LocalisedStringTable localisedStringTable,
            string newInteractionName
        )
        {
            using (MCQInteractionForm mcqInteractionForm = new MCQInteractionForm(
                    currentLocaleGuid,
                    localisedStringTable,
                    interactionManager,
                    newInteractionName
                )
            )
            {
                if (mcqInteractionForm.ShowDialog() == DialogResult.OK)
                {
                    interactionManager.AddInteraction(
                        mcqInteractionForm.InteractionName,
                        mcqInteractionForm.InteractionData
                    );
                    MainForm.TheMainForm.MarkCurrentSceneDirty(true);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Shows the option-list form for the proposed name. Data is added only when the form
        /// returns OK, and the return value tells AddInteraction whether anything was created.
        /// </summary>
        private bool CreateOptionListInteraction(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile,
            string newInteractionName
        )
        {
            using (OptionListInteractionForm optionListInteractionForm =
                new OptionListInteractionForm(
                    journeyFile,
                    sceneFile,
                    interactionManager,
                    newInteractionName
                )
            )
            {
                if (optionListInteractionForm.ShowDialog() == DialogResult.OK)
                {
                    interactionManager.AddInteraction(
                        optionListInteractionForm.InteractionName,
                        optionListInteractionForm.InteractionData
                    );
                    MainForm.TheMainForm.MarkCurrentSceneDirty(true);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Shows the check-list form for the proposed name. On OK it adds the form's name and data,
        /// marks the scene dirty and returns true; otherwise it returns false.
        /// </summary>
        private bool CreateCheckListInteraction(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile,
            string newInteractionName
        )
        {
            using (CheckListInteractionForm checkListInteractionForm =
                new CheckListInteractionForm(
                    journeyFile,
                    sceneFile,
                    interactionManager,
                    newInteractionName
                )
            )
            {
                if (checkListInteractionForm.ShowDialog() == DialogResult.OK)
                {
                    interactionManager.AddInteraction(
                        checkListInteractionForm.InteractionName,
                        checkListInteractionForm.InteractionData
                    );
                    MainForm.TheMainForm.MarkCurrentSceneDirty(true);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Shows the branch form for the proposed name. On OK it adds the form's name and data,
        /// marks the scene dirty and returns true; otherwise it returns false.
        /// </summary>
        private bool CreateBranchInteraction(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile,
            string newInteractionName
        )
        {
            using (BranchInteractionForm branchInteractionForm =
                new BranchInteractionForm(
                    journeyFile,
                    sceneFile,
                    interactionManager,
                    newInteractionName
                )
            )
            {
                if (branchInteractionForm.ShowDialog() == DialogResult.OK)
                {
                    interactionManager.AddInteraction(
                        branchInteractionForm.InteractionName,
                        branchInteractionForm.InteractionData
                    );
                    MainForm.TheMainForm.MarkCurrentSceneDirty(true);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The default label data is built first so that its LayoutData can be handed to the
        /// generic layout editor. On OK the same interactionData object is stored, not anything
        /// produced by the form, under the form's LayoutName.
        /// </summary>
        private bool CreateLabelInteraction(string newInteractionName)
        {
            LabelInteractionData interactionData = this.CreateDefaultLabelInteraction();

            using (LayoutEditorForm layoutEditorForm = new LayoutEditorForm(
                        newInteractionName,
                        interactionData.LayoutData,
                        LayoutEditorForm.UserControls.Label
                    )
                )
            {
                if (layoutEditorForm.ShowDialog() == DialogResult.OK)
                {
                    this.interactionManager.AddInteraction(
                        layoutEditorForm.LayoutName,
                        interactionData
                    );
                    ((MainForm)MainForm.TheMainForm).MarkCurrentSceneDirty(true);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Works like the label case, but starts from the three-control freeform-branch default and
        /// opens the editor in its FreeformBranch mode.
        /// </summary>
        private bool CreateFreeformBranchInteraction(string newInteractionName)
        {
            FreeformBranchInteractionData interactionData =
                this.CreateDefaultFreeformBranchInteraction();

            using (LayoutEditorForm layoutEditorForm = new LayoutEditorForm(
                        newInteractionName,
                        interactionData.LayoutData,
                        LayoutEditorForm.UserControls.FreeformBranch
                    )
                )
            {
                if (layoutEditorForm.ShowDialog() == DialogResult.OK)
                {
                    this.interactionManager.AddInteraction(
                        layoutEditorForm.LayoutName,
                        interactionData
                    );
                    MainForm.TheMainForm.MarkCurrentSceneDirty(true);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Works like the label case, but starts from the two-control custom default and opens the
        /// editor in its Custom mode.
        /// </summary>
        private bool CreateCustomInteraction(string newInteractionName)
        {
            CustomInteractionData interactionData = this.CreateDefaultCustomInteraction();

            using (LayoutEditorForm layoutEditorForm = new LayoutEditorForm(
                        newInteractionName,
                        interactionData.LayoutData,
                        LayoutEditorForm.UserControls.Custom
                    )
                )
            {
                if (layoutEditorForm.ShowDialog() == DialogResult.OK)
                {
                    this.interactionManager.AddInteraction(
                        layoutEditorForm.LayoutName,
                        interactionData
                    );
                    MainForm.TheMainForm.MarkCurrentSceneDirty(true);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The current interaction names are copied from the manager's dictionary keys and given to
        /// a rename dialog. That dialog is set up to refuse empty strings and to offer no cancel.
        /// If the dialog still returns something other than OK, the method returns an empty string.
        /// </summary>
        private string GetNewInteractionName(string initialInteractionName)
        {
            List<string> interactionNames = new List<string>();

            foreach (KeyValuePair<string, InteractionData> interactionData in
                this.interactionManager.InteractionData)
            {
                interactionNames.Add(interactionData.Key);
            }

            using (RenameForm updateStringForm = new RenameForm(
                    "New Interaction",
                    "Interaction Name:",
                    initialInteractionName,
                    interactionNames,
                    false /* allowEmptyStrings */,
                    false /* canCancel */))
            {
                if (updateStringForm.ShowDialog() == DialogResult.OK)
                {
                    return updateStringForm.NewText;
                }
            }

            return "";
        }

        /// <summary>
        /// Returns a string that is unique across the learning journey.
        /// </summary>
        /// <param name="type">The interaction type.</param>
        /// <returns>A string that uniquely identifies the target object name.
        /// </returns>
        public string GetUnqiueInteractionName(Interaction.Type type)
        {
            // Builds the candidate as the type's text with all spaces removed, followed by a
            // counter that starts at 1. For example, a type text of "Option List" yields
            // "OptionList1" first. If that name exists, the loop tries "OptionList2",
            // "OptionList3" and so on.
            string interactionName = Interaction.TypeAsString(type);
            interactionName = interactionName.Replace(" ", "");
            int index = 1;
            string uniqueName = String.Format(interactionName + "{0}", index);

            // The loop always ends, because the counter rises by one on each pass and the manager
            // holds only a finite number of names. The result is unique only among the names in
            // this manager at the moment of the call.
            while (this.interactionManager.InteractionExists(uniqueName))
            {
                index++;
                uniqueName = String.Format(interactionName + "{0}", index);
            }

            return uniqueName;
        }

        /// <summary>
        /// Builds a label layout of two controls: a wide background image and a confirm button. The
        /// background spans x 0 to 1024 and y 128 to 640. The button spans x 794 to 858 and y 546
        /// to 610, so it lies inside the lower right of the background.
        /// </summary>
        private LabelInteractionData CreateDefaultLabelInteraction()
        {
            LabelInteractionData interactionData = new LabelInteractionData();

            // Each control gets a fresh Guid from Guid.NewGuid. The image is built with false for
            // its boolean argument, and the button further down is built with true.
            LayoutImageFileData backgroundControl = new LayoutImageFileData(
                Guid.NewGuid(),
                "Background",
                false,
                new Rectangle(0, 128, 1024, 512),
                @"\Textures\Common\Label\WideBackground.dds"
            );
            LayoutButtonFileData confirmButton = new LayoutButtonFileData(
                Guid.NewGuid(),
                "ConfirmButton",
                true,
                new Rectangle(794, 546, 64, 64),
                @"\Textures\Common\Label\Confirm.dds",
                @"\Textures\Common\Label\ConfirmHighlight.dds"
            );

            // The order in which controls are added is the order they take in LayoutControls. The
            // background goes first, then the button.
            interactionData.LayoutData.LayoutControls.Add(backgroundControl);
            interactionData.LayoutData.LayoutControls.Add(confirmButton);

            return interactionData;
        }

        /// <summary>
        /// Builds a full-screen background with two stacked option buttons. The Guids are created
        /// up front because each one must appear twice: once in its control and once in the
        /// ControlIDs map at the end.
        /// </summary>
        private FreeformBranchInteractionData CreateDefaultFreeformBranchInteraction()
        {
            FreeformBranchInteractionData interactionData = new FreeformBranchInteractionData();

            Guid backgroundControlGuid = Guid.NewGuid();
            Guid optionButton1ControlGuid = Guid.NewGuid();
            Guid optionButton2ControlGuid = Guid.NewGuid();

            LayoutImageFileData backgroundControl = new LayoutImageFileData(
                backgroundControlGuid,
                "Background",
                false,
                new Rectangle(0, 0, 1024, 768),
                @"\Textures\Common\Freeform Branch\FreeformBackground.dds"
            );

            // Button 1 spans x 256 to 768 and is centred in the 1024-wide background. Its 64-pixel
            // height ends at y 348, which is exactly where button 2 starts, so the two buttons
            // touch with no gap.
            LayoutButtonFileData optionButton1Control = new LayoutButtonFileData(
                optionButton1ControlGuid,
                "OptionButton1",
                true,
                new Rectangle(256, 284, 512, 64),
                @"\Textures\Common\Freeform Branch\ButtonOption1.dds",
                @"\Textures\Common\Freeform Branch\ButtonOption1Highlight.dds"
            );

            LayoutButtonFileData optionButton2Control = new LayoutButtonFileData(
                optionButton2ControlGuid,
                "OptionButton2",
                true,
                new Rectangle(256, 348, 512, 64),
                @"\Textures\Common\Freeform Branch\ButtonOption2.dds",
                @"\Textures\Common\Freeform Branch\ButtonOption2Highlight.dds"
            );

            interactionData.LayoutData.LayoutControls.Add(backgroundControl);
            interactionData.LayoutData.LayoutControls.Add(optionButton1Control);
            interactionData.LayoutData.LayoutControls.Add(optionButton2Control);

            // The map keys repeat the control names given above, and the values are the same
            // Guids. Renaming a control, or making a new Guid for one, without updating this map
            // would leave the two out of step.
            Dictionary<string, Guid> ControlIDs = new Dictionary<string, Guid>();

            ControlIDs.Add("Background", backgroundControlGuid);
            ControlIDs.Add("OptionButton1", optionButton1ControlGuid);
            ControlIDs.Add("OptionButton2", optionButton2ControlGuid);

            interactionData.ControlIDs = ControlIDs;

            return interactionData;
        }

        /// <summary>
        /// Builds a 512 by 512 background centred horizontally, spanning x 256 to 768 and y 128 to
        /// 640. It adds a 64 by 64 Continue button at x 682 to 746 and y 555 to 619, inside the
        /// background's lower right. The button textures come from the Common folder rather than a
        /// Label subfolder.
        /// </summary>
        private CustomInteractionData CreateDefaultCustomInteraction()
        {
            CustomInteractionData interactionData = new CustomInteractionData();

            LayoutImageFileData backgroundControl = new LayoutImageFileData(
                    Guid.NewGuid(),
                    "Background",
                    false,
                    new Rectangle(256, 128, 512, 512),
                    @"\Textures\Common\CustomInteraction\DefaultCustomBackground.dds"
                );

            LayoutButtonFileData continueButton = new LayoutButtonFileData(
                    Guid.NewGuid(),
                    "Continue",
                    true,
                    new Rectangle(682, 555, 64, 64),
                    @"\Textures\Common\Confirm.dds",
                    @"\Textures\Common\ConfirmHighlight.dds"
                );

            interactionData.LayoutData.LayoutControls.Add(backgroundControl);
            interactionData.LayoutData.LayoutControls.Add(continueButton);

            return interactionData;
        }

        /// <summary>
        /// Edits the selected interaction.
        /// </summary>
        /// <param name="journeyFile">The learning journey file.</param>
        /// <param name="sceneFile">The current scene file.</param>
        /// <returns>An updated interaction name.</returns>
        public string EditInteraction(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile,
            string interactionName
        )
        {
            // Returns the original name when the user cancels. It returns the name the form
            // reports when the user confirms, and callers should use that returned value
            // afterwards.
            InteractionData interactionData = null;
            string updatedInteractionName = interactionName;

            // Uses the dictionary indexer, so a name the manager does not hold throws
            // KeyNotFoundException before any dialog opens.
            interactionData = this.interactionManager.InteractionData[interactionName];

            // The type checks run in this order and the first match wins. A null value matches
            // none of them and reaches the exception at the end.
            if (interactionData is ConversationInteractionData)
            {
                // Only this case and the communication case hand the existing data object to their
                // form. The list-style and branch forms below receive only the manager and the
                // name.
                using (ConversationInteractionForm conversationInteractionForm =
                        new ConversationInteractionForm(
                            journeyFile,
                            sceneFile,
                            interactionManager,
                            interactionName,
                            "",
                            "",
                            (ConversationInteractionData)interactionData
                        )
                )
                {
                    if (conversationInteractionForm.ShowDialog() == DialogResult.OK)
                    {
                        updatedInteractionName = conversationInteractionForm.InteractionName;
                        this.ReplaceInteraction(
                            interactionName,
                            updatedInteractionName,
                            conversationInteractionForm.InteractionData
                        );
                    }
                }
            }
            else if (interactionData is CommunicationInteractionData)
            {
                using (CommunicationInteractionForm communicationInteractionForm
                    = new CommunicationInteractionForm(
                        journeyFile,
                        sceneFile,
                        interactionManager,
                        interactionName,
                        (CommunicationInteractionData)interactionData
                    )
                )
                {
                    if (communicationInteractionForm.ShowDialog() == DialogResult.OK)
                    {
                        // Update name of interaction.
                        updatedInteractionName = communicationInteractionForm.InteractionName;

                        // Replace the old interaction with the new interaction.
                        interactionManager.DeleteInteraction(interactionName, null);
                        // The entry is re-added from the form's InteractionData, not from the
                        // interactionData object looked up earlier.
                        interactionManager.AddInteraction(
                            updatedInteractionName,
                            communicationInteractionForm.InteractionData
                        );
                        MainForm.TheMainForm.MarkCurrentSceneDirty(true);

                        // Update all references to that interaction
                        foreach (DisplayCommunicationNode node in
                            ((MainForm)MainForm.TheMainForm).LogicDatabase.NodesOfType
                            <DisplayCommunicationNode>())
                        {
                            // Compares against the old name, which was captured before the edit.
                            // Nodes still pointing to it are switched to the new name even when
                            // the two names are equal.
                            if (node.InteractionName == interactionName)
                            {
                                node.InteractionName =
                                    communicationInteractionForm.InteractionName;
                            }
                        }
                    }
                }
            }
            else if (interactionData is MCQInteractionData)
            {
                // The locale Guid and string table are taken from the journey and scene files,
                // matching what AddInteraction passes when it creates an MCQ interaction.
                using (MCQInteractionForm multipleChoiceQuestionInteractionForm
                    = new MCQInteractionForm(
                        journeyFile.CurrentLocaleGuid,
                        sceneFile.LocalisedStringTable,
                        interactionManager,
                        interactionName
                    )
                )
                {
                    if (multipleChoiceQuestionInteractionForm.ShowDialog() == DialogResult.OK)
                    {
                        updatedInteractionName = multipleChoiceQuestionInteractionForm.InteractionName;
                        this.ReplaceInteraction(
                            interactionName,
                            updatedInteractionName,
                            multipleChoiceQuestionInteractionForm.InteractionData
                        );
                    }
                }

                // This early return, like the similar ones in the option-list and check-list
                // cases, yields the same value the method would return at its end.
                return updatedInteractionName;
            }
            else if (interactionData is OptionListInteractionData)
            {
                // Shows the option-list form for the existing name. On OK, ReplaceInteraction
                // swaps the entry under the form's name and passes the rename to the logic
                // database.
                using (OptionListInteractionForm optionListInteractionForm =
                            new OptionListInteractionForm(
                                    journeyFile,
                                    sceneFile,
                                    interactionManager,
                                    interactionName)
                )
                {
                    if (optionListInteractionForm.ShowDialog() == DialogResult.OK)
                    {
                        updatedInteractionName = optionListInteractionForm.InteractionName;
                        this.ReplaceInteraction(
                            interactionName,
                            updatedInteractionName,
                            optionListInteractionForm.InteractionData
                        );
                    }
                }

                return updatedInteractionName;
            }
            else if (interactionData is CheckListInteractionData)
            {
                // Shows the check-list form for the existing name. On OK, ReplaceInteraction swaps
                // the entry under the form's name and passes the rename to the logic database.
                using (CheckListInteractionForm checkListInteractionForm =
                            new CheckListInteractionForm(
                                    journeyFile,
                                    sceneFile,
                                    interactionManager,
                                    interactionName)
                )
                {
                    if (checkListInteractionForm.ShowDialog() == DialogResult.OK)
                    {
                        updatedInteractionName = checkListInteractionForm.InteractionName;
                        this.ReplaceInteraction(
                            interactionName,
                            updatedInteractionName,
                            checkListInteractionForm.InteractionData
                        );
                    }
                }

                return updatedInteractionName;
            }
            else if (interactionData is BranchInteractionData)
            {
                // Shows the branch form for the existing name. On OK it replaces the entry through
                // ReplaceInteraction, then falls through to the common return.
                using (BranchInteractionForm branchInteractionForm =
                        new BranchInteractionForm(
                            journeyFile,
                            sceneFile,
                            interactionManager,
                            interactionName
                        )
                )
                {
                    if (branchInteractionForm.ShowDialog() == DialogResult.OK)
                    {
                        updatedInteractionName = branchInteractionForm.InteractionName;
                        this.ReplaceInteraction(
                            interactionName,
                            updatedInteractionName,
                            branchInteractionForm.InteractionData
                        );
                    }
                }
            }
            else if (interactionData is LabelInteractionData)
            {
                // The existing object's LayoutData is handed to the editor. On OK that same data
                // object is put back under the editor's LayoutName.
                using (LayoutEditorForm layoutEditorForm =
                        new LayoutEditorForm(
                                interactionName,
                                ((LabelInteractionData)interactionData).LayoutData,
                                LayoutEditorForm.UserControls.Label)
                )
                {
                    if (layoutEditorForm.ShowDialog() == DialogResult.OK)
                    {
                        updatedInteractionName = layoutEditorForm.LayoutName;
                        this.ReplaceInteraction(
                            interactionName,
                            updatedInteractionName,
                            (LabelInteractionData)interactionData);
                    }
                }
            }
            else if (interactionData is FreeformBranchInteractionData)
            {
                // Handled the same way as the label case, with the editor opened in FreeformBranch
                // mode. The object's ControlIDs map is stored again unchanged.
                using (LayoutEditorForm layoutEditorForm =
                        new LayoutEditorForm(
                            interactionName,
                            ((FreeformBranchInteractionData)interactionData).LayoutData,
                            LayoutEditorForm.UserControls.FreeformBranch)
                )
                {
                    if (layoutEditorForm.ShowDialog() == DialogResult.OK)
                    {
                        updatedInteractionName = layoutEditorForm.LayoutName;
                        this.ReplaceInteraction(
                            interactionName,
                            updatedInteractionName,
                            (FreeformBranchInteractionData)interactionData);
                    }
                }
            }
            else if (interactionData is CustomInteractionData)
            {
                // Handled the same way as the label case, with the editor opened in Custom mode on
                // the existing object's LayoutData.
                using (LayoutEditorForm layoutEditorForm =
                        new LayoutEditorForm(
                            interactionName,
                            ((CustomInteractionData)interactionData).LayoutData,
                            LayoutEditorForm.UserControls.Custom)
                )
                {
                    if (layoutEditorForm.ShowDialog() == DialogResult.OK)
                    {
                        updatedInteractionName = layoutEditorForm.LayoutName;
                        this.ReplaceInteraction(
                            interactionName,
                            updatedInteractionName,
                            (CustomInteractionData)interactionData);
                    }
                }
            }
            else
            {
                // Reached for a null entry or for any data type not covered above. In that case no
                // dialog has opened and nothing has changed.
                throw new ApplicationException("Unrecognised interaction data type");
            }

            return updatedInteractionName;
        }

        /// <summary>
        /// Makes a deep copy by writing the whole object graph through BinaryFormatter into memory
        /// and reading it back. Every object reachable from the interaction must therefore be
        /// serialisable. The copy is not added to the manager; callers store it themselves if they
        /// want to keep it.
        /// </summary>
        public InteractionData CloneInteraction(InteractionData interaction)
        {
            BinaryFormatter serialiser = new BinaryFormatter();
            MemoryStream memoryStream = new MemoryStream();
            serialiser.Serialize(memoryStream, interaction);
            memoryStream.Flush();
            // The stream must be rewound to position 0 after writing. Otherwise Deserialize would
            // start reading at the end of the written data.
            memoryStream.Position = 0;
            interaction = (InteractionData)serialiser.Deserialize(memoryStream);
            // After the copy is made, OnShallowClone receives the current scene's localised string
            // table. This means MainForm.CurrentSceneFile must be set before cloning.
            interaction.OnShallowClone(MainForm.CurrentSceneFile.LocalisedStringTable);
            return interaction;
        }

        /// <summary>
        /// The parameters come in the order new name, then old name. ReplaceInteraction takes old
        /// then new, so the call below swaps them back. Callers must pass the new name first.
        /// </summary>
        public void RenameInteraction(
            string newName,
            string oldName,
            InteractionData interactionData
        )
        {
            this.ReplaceInteraction(oldName, newName, interactionData);
        }

        /// <summary>
        /// Removes the old entry, adds the new data, marks the scene dirty and renames
        /// logic-database references, in that order. Deleting first means that when the name is
        /// unchanged, the old entry is already gone before the same key is added again.
        /// </summary>
        private void ReplaceInteraction(
            string oldName,
            string newName,
            InteractionData newData
        )
        {
            // Passes null where RemoveInteraction passes the current scene's localised string
            // table. The delete behaves differently for a replacement than for a removal.
            this.interactionManager.DeleteInteraction(
                oldName,
                null
            );

            this.interactionManager.AddInteraction(newName, newData);
            MainForm.TheMainForm.MarkCurrentSceneDirty(true);
            MainForm.TheMainForm.LogicDatabase.UpdateInteractionControlNodes(
                oldName,
                newName
            );
        }

        /// <summary>
        /// Deletes the interaction together with the current scene's string table. It then blanks
        /// any NPC, character or object field that still names the interaction. References in the
        /// logic database are not updated here.
        /// </summary>
        public void RemoveInteraction(string interactionName)
        {
            interactionManager.DeleteInteraction(
                interactionName,
                MainForm.CurrentSceneFile.LocalisedStringTable
            );
            MainForm.TheMainForm.MarkCurrentSceneDirty(true);

            foreach (KeyValuePair<string, NPCData> npc in
                MainForm.CurrentSceneFile.NPCData)
            {
                if (npc.Value.Interaction == interactionName)
                {
                    // A blank string stands for "no interaction", the same value that is set in
                    // the two loops that follow.
                    npc.Value.Interaction = "";
                }
            }

            foreach (KeyValuePair<string, SelrovelCharacterData> selrovelCharacter in
                MainForm.CurrentSceneFile.SelrovelCharacterData)
            {
                if (selrovelCharacter.Value.Interaction == interactionName)
                {
                    selrovelCharacter.Value.Interaction = "";
                }
            }

            foreach (KeyValuePair<string, ObjectData> objectData in
                MainForm.CurrentSceneFile.ObjectData)
            {
                if (objectData.Value.Interaction == interactionName)
                {
                    objectData.Value.Interaction = "";
                }
            }
        }

        /// <summary>
        /// Offers a fixed list of nine interaction types, in this display order, to the type
        /// picker. It returns the picker's name only when the chosen Create method reports success.
        /// Cancelling the picker, cancelling the editor, or choosing a type that has no case below
        /// all return an empty string.
        /// </summary>
        public string AddInteraction(
            LearningJourneyFile journeyFile,
            SceneFile sceneFile
        )
        {
            List<Dratavex.IO.Interaction.Type> interactionTypes =
                new List<Dratavex.IO.Interaction.Type>();

            interactionTypes.Add(Interaction.Type.MCQ);
            interactionTypes.Add(Interaction.Type.Branch);
            interactionTypes.Add(Interaction.Type.Communication);
            interactionTypes.Add(Interaction.Type.Conversation);
            interactionTypes.Add(Interaction.Type.Custom);
            interactionTypes.Add(Interaction.Type.CheckList);
            interactionTypes.Add(Interaction.Type.OptionList);
            interactionTypes.Add(Interaction.Type.Label);
            interactionTypes.Add(Interaction.Type.FreeformBranch);

            string newInteractionName = "";

            // Select interaction type.
            using (NewInteractionForm newInteractionForm = new NewInteractionForm(this,
                interactionTypes))
            {
                bool interactionCreated = false;

                if (newInteractionForm.ShowDialog() == DialogResult.OK)
                {
                    // This is the name that AddInteraction returns on success. The Create methods,
                    // however, store their entry under whatever name their own form finally
                    // reports.
                    newInteractionName = newInteractionForm.InteractionName;
                    Interaction.Type type = newInteractionForm.InteractionType;

                    switch (type)
                    {
                        case Interaction.Type.Communication:
                            interactionCreated = CreateCommunicationInteraction(
                                journeyFile,
                                sceneFile,
                                newInteractionName
                            );
                            break;
                        case Interaction.Type.Conversation:
                            interactionCreated = CreateConversationInteraction(
                                journeyFile,
                                sceneFile,
                                newInteractionName
                            );
                            break;
                        case Interaction.Type.MCQ:
                            interactionCreated = CreateMCQInteraction(
                                journeyFile.CurrentLocaleGuid,
                                sceneFile.LocalisedStringTable,
                                newInteractionName
                            );
                            break;
                        case Interaction.Type.CheckList:
                            interactionCreated = CreateCheckListInteraction(
                                journeyFile,
                                sceneFile,
                                newInteractionName
                            );
                            break;
                        case Interaction.Type.OptionList:
                            interactionCreated = CreateOptionListInteraction(
                                journeyFile,
                                sceneFile,
                                newInteractionName
                            );
                            break;
                        case Interaction.Type.Branch:
                            interactionCreated = CreateBranchInteraction(
                                journeyFile,
                                sceneFile,
                                newInteractionName
                            );
                            break;
                        case Interaction.Type.Label:
                            interactionCreated = CreateLabelInteraction(newInteractionName);
                            break;
                        case Interaction.Type.FreeformBranch:
                            interactionCreated = CreateFreeformBranchInteraction(
                                newInteractionName);
                            break;
                        case Interaction.Type.Custom:
                            interactionCreated = CreateCustomInteraction(newInteractionName);
                            break;
                    }

                    // interactionCreated starts as false, so any type without a matching case in
                    // the switch ends up here as not created.
                    if (interactionCreated)
                    {
                        return newInteractionName;
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Checks the manager's dictionary keys directly. A name counts as taken only on an exact
        /// key match under that dictionary's comparer.
        /// </summary>
        public bool IsInteractionNameInUse(string interactionName)
        {
            return this.interactionManager.InteractionData.ContainsKey(interactionName);
        }
    }
}
