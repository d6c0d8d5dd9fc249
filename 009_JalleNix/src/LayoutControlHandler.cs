/*
 * Turns stored control data into editor layout controls and copies existing controls through an
 * internal clipboard. Two dispatchers pick a builder by the run-time type of the file data. One
 * returns bare controls with no handlers attached here. The other returns controls whose
 * dimension, image, font, colour, alignment or justification events call the editor form's
 * RedrawCanvas. Each builder has a short overload that reuses the stored UID, name and mandatory
 * flag, and a long one that takes them as arguments. Cloning reads a control's own file data back
 * through the bare builders with a fresh Guid, an editor-supplied name and a false mandatory flag,
 * while CanBeCloned rules per control type and editor mode whether copying is allowed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Dratavex.Utils;
using Dratavex.IO;

namespace JalleNix
{
    /// <summary>
    /// Class to create and clone LayoutControl objects
    /// </summary>
    class LayoutControlHandler
    {
        /// <summary>
        /// Editor mode fixed at construction; it is assigned only in the constructor and read only
        /// by CanBeCloned, which compares it against each control type to decide whether a copy is
        /// allowed.
        /// </summary>
        private LayoutEditorForm.UserControls userControls;
        /// <summary>
        /// Owning editor form, used for two things: it supplies a unique name for every clone
        /// through GetUniqueControlName, and its RedrawCanvas method is the handler every Form
        /// builder subscribes to the control events it wires.
        /// </summary>
        private LayoutEditorForm editorForm;
        /// <summary>
        /// Holds clones, never the originals, so edits made to a source control after it was copied
        /// do not reach what will later be pasted. Items are only added by the two Add methods and
        /// only removed by ClearClipboard.
        /// </summary>
        private List<LayoutControl> clipboard;

        /// <summary>
        /// Stores the editor form and mode and starts with an empty clipboard. The form reference
        /// must be usable before any clone or Form builder runs, since both call into it. Every
        /// member here carries MethodImplOptions.NoInlining, so the JIT keeps each one as its own
        /// call.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControlHandler(LayoutEditorForm editorForm, LayoutEditorForm.UserControls userControls)
        {
            this.editorForm = editorForm;
            this.userControls = userControls;
            this.clipboard = new List<LayoutControl>();
        }

        /// <summary>
        /// A stored image path is either below the program folder with a leading "\" or "/"
        /// (the default layouts) or a full path (the layout controls store it so).
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static string FromStartupPath(string pathName)
        {
            // Appending an empty string turns a null path into an empty one, so nothing below sees
            // null. An empty path then fails the StartsWith test, and Path.Combine with an empty
            // second part returns the program folder itself. This is why many builders keep an
            // empty stored path empty instead of calling here.
            pathName += "";
            // A path already under Application.StartupPath is returned unchanged. Otherwise
            // backslashes become forward slashes and leading slashes are trimmed, so Path.Combine
            // treats the rest as relative. With a program folder of C:\App, \Layouts\bg.png
            // becomes Layouts/bg.png and then C:\App\Layouts/bg.png. D:\Art\x.png instead becomes
            // D:/Art/x.png, which is rooted, so Path.Combine returns it unchanged.
            return pathName.StartsWith(Application.StartupPath) ? pathName : System.IO.Path.Combine(Application.StartupPath, pathName.Replace('\\', '/').TrimStart('/'));
        }

        /// <summary>
        /// Copies one control by cloning it at the moment of copying and appending the clone, so a
        /// later paste reproduces the control as it was then. The clone already carries a new Guid
        /// and an editor-supplied name before it reaches the clipboard.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal void AddControlToClipboard(LayoutControl control)
        {
            // For a type CloneControl has no branch for, such as a check box or thumbnail,
            // ApplicationException is thrown before the Add, so the clipboard is left as it was.
            LayoutControl clonedControl = CloneControl(control);

            clipboard.Add(clonedControl);
        }

        /// <summary>
        /// Appends one clone per control in list order without clearing first, so repeated calls
        /// build up the clipboard. A caller that wants only the new selection stored calls
        /// ClearClipboard before this. An empty list leaves the clipboard untouched.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal void AddControlsToClipboard(List<LayoutControl> controls)
        {
            foreach (LayoutControl layoutControl in controls)
            {
                // If CloneControl throws partway through the list, clones added by earlier
                // iterations stay on the clipboard and the remaining controls are not copied.
                LayoutControl addingControl = CloneControl(layoutControl);

                clipboard.Add(addingControl);
            }
        }

        /// <summary>
        /// Returns fresh clones of everything on the clipboard rather than the stored items, so
        /// pasting the same clipboard twice yields two sets of distinct controls, each with its own
        /// new Guid and newly requested name. The clipboard itself is not changed, and an empty
        /// clipboard gives an empty list.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal List<LayoutControl> CloneClipboard()
        {
            List<LayoutControl> clonedClipboard = new List<LayoutControl>();

            foreach (LayoutControl layoutControl in clipboard)
            {
                // The name handed to the editor form here is the clipboard item's own name, which
                // was already made unique when it was copied. A second paste therefore asks again
                // from that same stored name.
                LayoutControl addingControl = CloneControl(layoutControl);

                clonedClipboard.Add(addingControl);
            }

            return clonedClipboard;
        }

        /// <summary>
        /// Drops all stored clones. This is the only way items leave the clipboard.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal void ClearClipboard()
        {
            clipboard.Clear();
        }

        /// <summary>
        /// Number of stored clones, zero right after construction or ClearClipboard. A caller can
        /// test it to decide whether a paste has anything to offer.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal int ClipboardCount()
        {
            return clipboard.Count;
        }

        /// <summary>
        /// Decides from the control's run-time type and the editor mode whether copying is allowed.
        /// The first matching is-test wins, so if a listed type derived from an earlier one, the
        /// earlier branch would decide. Check boxes and both thumbnail types are refused in every
        /// mode. Any control type not listed throws ApplicationException rather than returning
        /// false, so adding a new control type needs a branch here.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal bool CanBeCloned(LayoutControl control)
        {
            if (control is LayoutButton)
            {
                // Buttons copy freely in FreeformBranch mode. In Hud mode only non-mandatory ones
                // copy, and in every other mode none do. Because clones are built with mandatory
                // false, a copy made in Hud mode can itself be copied again.
                if (userControls == LayoutEditorForm.UserControls.FreeformBranch || userControls == LayoutEditorForm.UserControls.FreeformBranch)
                    return true;
                else if (userControls == LayoutEditorForm.UserControls.Hud)
                    return !control.Mandatory;
                else
                    return false;
            }
            else if (control is LayoutCheckBox)
            {
                // Check boxes are refused in every mode. CloneControl has no check-box branch
                // either, so this keeps a check box away from that exception.
                return false;
            }
            else if (control is LayoutImage)
            {
                // Plain images copy in the FreeformBranch, Standard, Label and OptionList modes
                // and are refused in the rest, such as Hud and Custom.
                if (userControls == LayoutEditorForm.UserControls.FreeformBranch ||
                    userControls == LayoutEditorForm.UserControls.FreeformBranch ||
                    userControls == LayoutEditorForm.UserControls.Standard ||
                    userControls == LayoutEditorForm.UserControls.Label ||
                    userControls == LayoutEditorForm.UserControls.OptionList
                    )
                {
                    return true;
                }
                else
                    return false;
            }
            else if (control is LayoutBitmapImage)
            {
                // Bitmap images follow the same mode list as plain images.
                if (userControls == LayoutEditorForm.UserControls.FreeformBranch ||
                    userControls == LayoutEditorForm.UserControls.FreeformBranch ||
                    userControls == LayoutEditorForm.UserControls.Standard ||
                    userControls == LayoutEditorForm.UserControls.Label ||
                    userControls == LayoutEditorForm.UserControls.OptionList
                    )
                {
                    return true;
                }
                else
                    return false;
            }
            else if (control is LayoutAdvancedImage)
            {
                // Advanced images share that list too, so the three non-Hud image kinds behave
                // alike in every mode.
                if (userControls == LayoutEditorForm.UserControls.FreeformBranch ||
                    userControls == LayoutEditorForm.UserControls.FreeformBranch ||
                    userControls == LayoutEditorForm.UserControls.Standard ||
                    userControls == LayoutEditorForm.UserControls.Label ||
                    userControls == LayoutEditorForm.UserControls.OptionList
                    )
                    return true;
                else
                    return false;
            }
            else if (control is LayoutTextBox)
            {
                // Text boxes copy in Label, FreeformBranch and Custom modes. Unlike images, they
                // are refused in Standard and OptionList, and unlike Hud text boxes they ignore
                // the mandatory flag.
                if (userControls == LayoutEditorForm.UserControls.Label || userControls == LayoutEditorForm.UserControls.FreeformBranch || userControls == LayoutEditorForm.UserControls.Custom)
                    return true;
                else
                    return false;
            }
            else if (control is LayoutLocalisedTextBox)
            {
                // Localised text boxes follow exactly the plain text-box rule.
                if (userControls == LayoutEditorForm.UserControls.Label || userControls == LayoutEditorForm.UserControls.FreeformBranch || userControls == LayoutEditorForm.UserControls.Custom)
                    return true;
                else
                    return false;
            }
            else if (control is LayoutTextInput)
            {
                // Text inputs copy only in Custom mode, whatever their mandatory flag.
                return userControls == LayoutEditorForm.UserControls.Custom;
            }
            else if (control is LayoutLabelItem)
            {
                // Label items copy only in Label mode.
                return userControls == LayoutEditorForm.UserControls.Label;
            }
            else if (control is LayoutLabelSlot)
            {
                // Label slots use the same Label-only rule as label items.
                return userControls == LayoutEditorForm.UserControls.Label;
            }
            else if(control is LayoutProgressBar)
            {
                // Progress bars copy only in Custom mode; the bitmap kind below uses the same
                // rule.
                return userControls == LayoutEditorForm.UserControls.Custom;
            }
            else if (control is LayoutBitmapProgressBar)
            {
                // Same Custom-only rule as the plain progress bar.
                return userControls == LayoutEditorForm.UserControls.Custom;
            }
            else if (control is LayoutHudImage)
            {
                // Hud images copy only in Hud mode and only when not mandatory. A control loaded
                // with Mandatory true therefore cannot be duplicated through this check, while one
                // created by cloning can be.
                if (userControls == LayoutEditorForm.UserControls.Hud)
                    return !control.Mandatory;
                else
                    return false;
            }
            else if (control is LayoutHudBitmapImage)
            {
                // Same Hud-only, non-mandatory rule as Hud images.
                if (userControls == LayoutEditorForm.UserControls.Hud)
                    return !control.Mandatory;
                else
                    return false;
            }
            else if (control is LayoutHudAdvancedImage)
            {
                // Same Hud-only, non-mandatory rule as the other Hud image kinds.
                if (userControls == LayoutEditorForm.UserControls.Hud)
                    return !control.Mandatory;
                else
                    return false;
            }
            else if (control is LayoutHudTextBox || control is LayoutHudLocalisedTextBox)
            {
                // Both Hud text-box kinds share one branch with the Hud-only, non-mandatory rule.
                if (userControls == LayoutEditorForm.UserControls.Hud)
                    return !control.Mandatory;
                else
                    return false;
            }
            else if (control is LayoutHudProgressBar || control is LayoutHudBitmapProgressBar)
            {
                // Both Hud progress-bar kinds share one branch with the Hud-only, non-mandatory
                // rule.
                if (userControls == LayoutEditorForm.UserControls.Hud)
                    return !control.Mandatory;
                else
                    return false;
            }
            else if (control is LayoutThumbnail)
            {
                // Thumbnails are refused in every mode; CloneControl has no thumbnail branch.
                return false;
            }
            else if (control is LayoutThumbnailName)
            {
                // Thumbnail names are refused in every mode as well.
                return false;
            }
            else
                throw new ApplicationException("Unrecognised control");
        }

        /// <summary>
        /// Makes an independent copy. It asks the control for its file data, then feeds that data
        /// to the bare builder for its type with a new Guid, an editor-supplied name and mandatory
        /// false. Because the bare builders are used, the clone has no RedrawCanvas handlers
        /// attached. Types without a branch, such as check boxes and thumbnails, throw
        /// ApplicationException. CanBeCloned refuses those same types, so checking it first avoids
        /// the exception.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CloneControl(LayoutControl controlToClone)
        {
            LayoutControl clonedControl;
            // The name is requested before the type is known, so even a control that ends in the
            // exception at the bottom has already asked the editor form for a name.
            string clonedName = editorForm.GetUniqueControlName(controlToClone.Name);

            if (controlToClone is LayoutButton)
            {
                // The cast relies on GetFileData of a LayoutButton returning LayoutButtonFileData;
                // any other data type would throw InvalidCastException here. Each branch below
                // relies on the same pairing between a control type and its file-data type.
                LayoutButtonFileData buttonFileData = (LayoutButtonFileData)controlToClone.GetFileData();

                // The new Guid keeps the copy's identity apart from the source's, and passing
                // false clears the mandatory flag whatever the source had.
                clonedControl = CreateButtonFromFileData(buttonFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutImage)
            {
                LayoutImageFileData imageFileData = (LayoutImageFileData)controlToClone.GetFileData();

                clonedControl = CreateImageFromFileData(imageFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutBitmapImage)
            {
                LayoutBitmapImageFileData imageFileData = (LayoutBitmapImageFileData)controlToClone.GetFileData();

                clonedControl = CreateBitmapImageFromFileData(imageFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutAdvancedImage)
            {
                LayoutAdvancedImageFileData imageFileData = (LayoutAdvancedImageFileData)controlToClone.GetFileData();

                clonedControl = CreateAdvancedImageFromFileData(imageFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutTextBox)
            {
                LayoutTextBoxFileData textBoxFileData = (LayoutTextBoxFileData)controlToClone.GetFileData();

                clonedControl = CreateTextBoxFromFileData(textBoxFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutLocalisedTextBox)
            {
                LayoutLocalisedTextBoxFileData textBoxFileData = (LayoutLocalisedTextBoxFileData)controlToClone.GetFileData();

                clonedControl = CreateLocalisedTextBoxFromFileData(textBoxFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutTextInput)
            {
                LayoutTextInputFileData textInputFileData = (LayoutTextInputFileData)controlToClone.GetFileData();

                clonedControl = CreateTextInputFromFileData(textInputFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutLabelItem)
            {
                LayoutLabelItemFileData labelItemFileData = (LayoutLabelItemFileData)controlToClone.GetFileData();

                clonedControl = CreateLabelItemFromFileData(labelItemFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutLabelSlot)
            {
                LayoutLabelSlotFileData labelSlotFileData = (LayoutLabelSlotFileData)controlToClone.GetFileData();

                clonedControl = CreateLabelSlotFromFileData(labelSlotFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutProgressBar)
            {
                LayoutProgressBarFileData progressBarFileData = (LayoutProgressBarFileData)controlToClone.GetFileData();

                clonedControl = CreateProgressBarFromFileData(progressBarFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutBitmapProgressBar)
            {
                LayoutBitmapProgressBarFileData progressBarFileData = (LayoutBitmapProgressBarFileData)controlToClone.GetFileData();

                clonedControl = CreateBitmapProgressBarFromFileData(progressBarFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutHudImage)
            {
                // Hud image kinds go through their Hud builders, which also carry
                // HideDuringInteraction across to the copy.
                LayoutHudImageFileData imageFileData = (LayoutHudImageFileData)controlToClone.GetFileData();

                clonedControl = CreateHudImageFromFileData(imageFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutHudBitmapImage)
            {
                LayoutHudBitmapImageFileData imageFileData = (LayoutHudBitmapImageFileData)controlToClone.GetFileData();

                clonedControl = CreateHudBitmapImageFromFileData(imageFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutHudAdvancedImage)
            {
                LayoutHudAdvancedImageFileData imageFileData = (LayoutHudAdvancedImageFileData)controlToClone.GetFileData();

                clonedControl = CreateHudAdvancedImageFromFileData(imageFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutHudTextBox)
            {
                LayoutHudTextBoxFileData textBoxFileData = (LayoutHudTextBoxFileData)controlToClone.GetFileData();

                clonedControl = CreateHudTextBoxFromFileData(textBoxFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutHudLocalisedTextBox)
            {
                LayoutHudLocalisedTextBoxFileData textBoxFileData = (LayoutHudLocalisedTextBoxFileData)controlToClone.GetFileData();

                clonedControl = CreateHudLocalisedTextBoxFromFileData(textBoxFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutHudProgressBar)
            {
                LayoutHudProgressBarFileData progressBarFileData = (LayoutHudProgressBarFileData)controlToClone.GetFileData();

                clonedControl = CreateHudProgressBarFromFileData(progressBarFileData, Guid.NewGuid(), clonedName, false);
            }
            else if (controlToClone is LayoutHudBitmapProgressBar)
            {
                LayoutHudBitmapProgressBarFileData progressBarFileData = (LayoutHudBitmapProgressBarFileData)controlToClone.GetFileData();

                clonedControl = CreateHudBitmapProgressBarFromFileData(progressBarFileData, Guid.NewGuid(), clonedName, false);
            }
            else
                throw new ApplicationException("Unrecognised control data");

            return clonedControl;
        }

        /// <summary>
        /// Builds an editor-canvas control from stored data, keeping the UID, name and mandatory
        /// flag held in that data. The result has its redraw handlers already wired by the matching
        /// Form builder.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormControlFromFileData(LayoutControlFileData controlFileData)
        {
            return CreateFormControlFromFileData(controlFileData, controlFileData.UID, controlFileData.Name, controlFileData.Mandatory);
        }

        /// <summary>
        /// Chooses the Form builder by the run-time type of the file data. Each branch casts to the
        /// type it just tested, so the cast cannot fail. The first matching test wins: localised
        /// text-box data is tested before plain text-box data, and Hud localised before Hud plain.
        /// Data of any other type throws ApplicationException, so each new data type needs a branch
        /// here.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormControlFromFileData(LayoutControlFileData controlFileData, Guid uid, string controlName, bool mandatory)
        {
            if (controlFileData is LayoutButtonFileData)
            {
                return CreateFormButtonFromFileData((LayoutButtonFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutCheckBoxFileData)
            {
                return CreateFormCheckBoxFromFileData((LayoutCheckBoxFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutImageFileData)
            {
                return CreateFormImageFromFileData((LayoutImageFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutAdvancedImageFileData)
            {
                return CreateFormAdvancedImageFromFileData((LayoutAdvancedImageFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutBitmapImageFileData)
            {
                return CreateFormBitmapImageFromFileData((LayoutBitmapImageFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutLocalisedTextBoxFileData)
            {
                return CreateFormLocalisedTextBoxFromFileData((LayoutLocalisedTextBoxFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutTextBoxFileData)
            {
                return CreateFormTextBoxFromFileData((LayoutTextBoxFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutTextInputFileData)
            {
                return CreateFormTextInputFromFileData((LayoutTextInputFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutThumbnailFileData)
            {
                return CreateFormThumbnailFromFileData((LayoutThumbnailFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutThumbnailNameFileData)
            {
                return CreateFormThumbnailNameFromFileData((LayoutThumbnailNameFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutLabelItemFileData)
            {
                return CreateFormLabelItemFromFileData((LayoutLabelItemFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutLabelSlotFileData)
            {
                return CreateFormLabelSlotFromFileData((LayoutLabelSlotFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutProgressBarFileData)
            {
                return CreateFormProgressBarFromFileData((LayoutProgressBarFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutBitmapProgressBarFileData)
            {
                return CreateFormBitmapProgressBarFromFileData((LayoutBitmapProgressBarFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudImageFileData)
            {
                return CreateFormHudImageFromFileData((LayoutHudImageFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudBitmapImageFileData)
            {
                return CreateFormHudBitmapImageFromFileData((LayoutHudBitmapImageFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudAdvancedImageFileData)
            {
                return CreateFormHudAdvancedImageFromFileData((LayoutHudAdvancedImageFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudLocalisedTextBoxFileData)
            {
                return CreateFormHudLocalisedTextBoxFromFileData((LayoutHudLocalisedTextBoxFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudTextBoxFileData)
            {
                return CreateFormHudTextBoxFromFileData((LayoutHudTextBoxFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudProgressBarFileData)
            {
                return CreateFormHudProgressBarFromFileData((LayoutHudProgressBarFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudBitmapProgressBarFileData)
            {
                return CreateFormHudBitmapProgressBarFromFileData((LayoutHudBitmapProgressBarFileData)controlFileData, uid, controlName, mandatory);
            }
            else
                throw new ApplicationException("Unrecognised control data");
        }

        /// <summary>
        /// Builds a bare control from stored data with the stored UID, name and mandatory flag,
        /// with no RedrawCanvas handlers attached.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateControlFromFileData(LayoutControlFileData controlFileData)
        {
            return CreateControlFromFileData(controlFileData, controlFileData.UID, controlFileData.Name, controlFileData.Mandatory);
        }

        /// <summary>
        /// Dispatches by file-data type to the bare builders, testing localised text-box data
        /// before plain text-box data as the Form dispatcher does. Unrecognised data throws
        /// ApplicationException.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateControlFromFileData(LayoutControlFileData controlFileData, Guid uid, string controlName, bool mandatory)
        {
            if (controlFileData is LayoutButtonFileData)
            {
                return CreateButtonFromFileData((LayoutButtonFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutCheckBoxFileData)
            {
                return CreateCheckBoxFromFileData((LayoutCheckBoxFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutImageFileData)
            {
                return CreateImageFromFileData((LayoutImageFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutBitmapImageFileData)
            {
                return CreateBitmapImageFromFileData((LayoutBitmapImageFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutAdvancedImageFileData)
            {
                return CreateAdvancedImageFromFileData((LayoutAdvancedImageFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutLocalisedTextBoxFileData)
            {
                return CreateLocalisedTextBoxFromFileData((LayoutLocalisedTextBoxFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutTextBoxFileData)
            {
                return CreateTextBoxFromFileData((LayoutTextBoxFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutThumbnailFileData)
            {
                return CreateThumbnailFromFileData((LayoutThumbnailFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutThumbnailNameFileData)
            {
                return CreateThumbnailNameFromFileData((LayoutThumbnailNameFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutLabelItemFileData)
            {
                return CreateLabelItemFromFileData((LayoutLabelItemFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutLabelSlotFileData)
            {
                return CreateLabelSlotFromFileData((LayoutLabelSlotFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutProgressBarFileData)
            {
                return CreateProgressBarFromFileData((LayoutProgressBarFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutBitmapProgressBarFileData)
            {
                return CreateBitmapProgressBarFromFileData((LayoutBitmapProgressBarFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudImageFileData)
            {
                return CreateHudImageFromFileData((LayoutHudImageFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudBitmapImageFileData)
            {
                return CreateHudBitmapImageFromFileData((LayoutHudBitmapImageFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudAdvancedImageFileData)
            {
                return CreateHudAdvancedImageFromFileData((LayoutHudAdvancedImageFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudLocalisedTextBoxFileData)
            {
                return CreateHudLocalisedTextBoxFromFileData((LayoutHudLocalisedTextBoxFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudTextBoxFileData)
            {
                return CreateHudTextBoxFromFileData((LayoutHudTextBoxFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudProgressBarFileData)
            {
                return CreateHudProgressBarFromFileData((LayoutHudProgressBarFileData)controlFileData, uid, controlName, mandatory);
            }
            else if (controlFileData is LayoutHudBitmapProgressBarFileData)
            {
                return CreateHudBitmapProgressBarFromFileData((LayoutHudBitmapProgressBarFileData)controlFileData, uid, controlName, mandatory);
            }
            else
                throw new ApplicationException("Unrecognised control data");
        }

        /// <summary>
        /// Bare button that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateButtonFromFileData(LayoutButtonFileData buttonFileData)
        {
            return CreateButtonFromFileData(buttonFileData, buttonFileData.UID, buttonFileData.Name, buttonFileData.Mandatory);
        }

        /// <summary>
        /// Copies bounds, the normal and highlighted image paths and the stretch flag. Both paths
        /// go through FromStartupPath with no empty check, so an empty stored path comes back as
        /// the program folder path.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateButtonFromFileData(LayoutButtonFileData buttonFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutButton control = new LayoutButton(uid, controlName, mandatory);

            control.Bounds = buttonFileData.Bounds;
            control.ImagePathName = FromStartupPath(buttonFileData.ImagePathName);
            control.HighlightedImagePathName = FromStartupPath(buttonFileData.HighlightImagePathName);
            control.StretchToFit = buttonFileData.StretchToFit;

            return control;
        }

        /// <summary>
        /// Form button that keeps the stored identity and is wired for redraw.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormButtonFromFileData(LayoutButtonFileData buttonFileData)
        {
            return CreateFormButtonFromFileData(buttonFileData, buttonFileData.UID, buttonFileData.Name, buttonFileData.Mandatory);
        }

        /// <summary>
        /// Builds through the bare overload, then subscribes RedrawCanvas to dimension and image
        /// changes, so resizing the button or swapping either image repaints the canvas. The
        /// property values were set inside the bare builder before these subscriptions, so building
        /// the control raises no redraw through these handlers.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormButtonFromFileData(LayoutButtonFileData buttonFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutButton control = (LayoutButton)CreateButtonFromFileData(buttonFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnImageChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare check box that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateCheckBoxFromFileData(LayoutCheckBoxFileData checkBoxFileData)
        {
            return CreateCheckBoxFromFileData(checkBoxFileData, checkBoxFileData.UID, checkBoxFileData.Name, checkBoxFileData.Mandatory);
        }

        /// <summary>
        /// Copies bounds and the unchecked and checked image paths. Both paths go through
        /// FromStartupPath with no empty check, so an empty one becomes the program folder path.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateCheckBoxFromFileData(LayoutCheckBoxFileData checkBoxFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutCheckBox control = new LayoutCheckBox(uid, controlName, mandatory);

            control.Bounds = checkBoxFileData.Bounds;
            control.ImagePathName = FromStartupPath(checkBoxFileData.ImagePathName);
            control.CheckedImagePathName = FromStartupPath(checkBoxFileData.CheckedImagePathName);

            return control;
        }

        /// <summary>
        /// Form check box that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormCheckBoxFromFileData(LayoutCheckBoxFileData checkBoxFileData)
        {
            return CreateFormCheckBoxFromFileData(checkBoxFileData, checkBoxFileData.UID, checkBoxFileData.Name, checkBoxFileData.Mandatory);
        }

        /// <summary>
        /// Wires dimension and image changes of the check box to RedrawCanvas after all properties
        /// have been set by the bare builder.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormCheckBoxFromFileData(LayoutCheckBoxFileData checkBoxFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutCheckBox control = (LayoutCheckBox)CreateCheckBoxFromFileData(checkBoxFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnImageChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare image that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateImageFromFileData(LayoutImageFileData imageFileData)
        {
            return CreateImageFromFileData(imageFileData, imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);
        }

        /// <summary>
        /// Copies bounds, the image path and the stored StretchImage flag, which becomes
        /// StretchToFit on the control.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateImageFromFileData(LayoutImageFileData imageFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutImage control = new LayoutImage(uid, controlName, mandatory);

            control.Bounds = imageFileData.Bounds;
            // An empty stored path is kept empty instead of going through FromStartupPath, so an
            // image with no picture does not end up pointing at the program folder. A null path
            // does not equal the empty string, so it takes the else branch, where FromStartupPath
            // turns it into the program folder path.
            if (imageFileData.ImagePathName == "")
                control.ImagePathName = "";
            else
                control.ImagePathName = FromStartupPath(imageFileData.ImagePathName);
            control.StretchToFit = imageFileData.StretchImage;

            return control;
        }

        /// <summary>
        /// Form image that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormImageFromFileData(LayoutImageFileData imageFileData)
        {
            return CreateFormImageFromFileData(imageFileData, imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);
        }

        /// <summary>
        /// Subscribes RedrawCanvas to dimension and image changes once the bare builder has filled
        /// in every property.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormImageFromFileData(LayoutImageFileData imageFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutImage control = (LayoutImage)CreateImageFromFileData(imageFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnImageChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare Hud image that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudImageFromFileData(LayoutHudImageFileData imageFileData)
        {
            return CreateHudImageFromFileData(imageFileData, imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);
        }

        /// <summary>
        /// Same steps as the plain image builder, with the same empty-path rule, plus
        /// HideDuringInteraction copied from the data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudImageFromFileData(LayoutHudImageFileData imageFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudImage control = new LayoutHudImage(uid, controlName, mandatory);

            control.Bounds = imageFileData.Bounds;
            if (imageFileData.ImagePathName == "")
                control.ImagePathName = "";
            else
                control.ImagePathName = FromStartupPath(imageFileData.ImagePathName);
            control.StretchToFit = imageFileData.StretchImage;
            control.HideDuringInteraction = imageFileData.HideDuringInteraction;

            return control;
        }

        /// <summary>
        /// Form Hud image that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudImageFromFileData(LayoutHudImageFileData imageFileData)
        {
            return CreateFormHudImageFromFileData(imageFileData, imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);
        }

        /// <summary>
        /// Redraw follows dimension and image changes, as for plain images.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudImageFromFileData(LayoutHudImageFileData imageFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudImage control = (LayoutHudImage)CreateHudImageFromFileData(imageFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnImageChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare bitmap image that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateBitmapImageFromFileData(LayoutBitmapImageFileData imageFileData)
        {
            return CreateBitmapImageFromFileData(imageFileData, imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);
        }

        /// <summary>
        /// Bitmap images take only bounds and an image path, with no stretch flag. An empty path
        /// stays empty rather than becoming the program folder.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateBitmapImageFromFileData(LayoutBitmapImageFileData imageFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutBitmapImage control = new LayoutBitmapImage(uid, controlName, mandatory);

            control.Bounds = imageFileData.Bounds;
            if (imageFileData.ImagePathName == "")
                control.ImagePathName = "";
            else
                control.ImagePathName = FromStartupPath(imageFileData.ImagePathName);

            return control;
        }

        /// <summary>
        /// Form bitmap image that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormBitmapImageFromFileData(LayoutBitmapImageFileData imageFileData)
        {
            return CreateFormBitmapImageFromFileData(imageFileData, imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);
        }

        /// <summary>
        /// Wires dimension and image changes of the bitmap image to RedrawCanvas.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormBitmapImageFromFileData(LayoutBitmapImageFileData imageFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutBitmapImage control = (LayoutBitmapImage)CreateBitmapImageFromFileData(imageFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnImageChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare Hud bitmap image that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudBitmapImageFromFileData(LayoutHudBitmapImageFileData imageFileData)
        {
            return CreateHudBitmapImageFromFileData(imageFileData, imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);
        }

        /// <summary>
        /// Bitmap image fields plus HideDuringInteraction, with the same empty-path rule as the
        /// other image builders.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudBitmapImageFromFileData(LayoutHudBitmapImageFileData imageFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudBitmapImage control = new LayoutHudBitmapImage(uid, controlName, mandatory);

            control.Bounds = imageFileData.Bounds;
            if (imageFileData.ImagePathName == "")
                control.ImagePathName = "";
            else
                control.ImagePathName = FromStartupPath(imageFileData.ImagePathName);
            control.HideDuringInteraction = imageFileData.HideDuringInteraction;

            return control;
        }

        /// <summary>
        /// Form Hud bitmap image that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudBitmapImageFromFileData(LayoutHudBitmapImageFileData imageFileData)
        {
            return CreateFormHudBitmapImageFromFileData(imageFileData, imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);
        }

        /// <summary>
        /// Wires dimension and image changes of the Hud bitmap image to RedrawCanvas.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudBitmapImageFromFileData(LayoutHudBitmapImageFileData imageFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudBitmapImage control = (LayoutHudBitmapImage)CreateHudBitmapImageFromFileData(imageFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnImageChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare advanced image that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateAdvancedImageFromFileData(LayoutAdvancedImageFileData imageFileData)
        {
            return CreateAdvancedImageFromFileData(imageFileData, imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);
        }

        /// <summary>
        /// Copies bounds and two image paths, normal and highlighted, each kept empty when stored
        /// empty and otherwise resolved through FromStartupPath. Then it copies the Widths,
        /// Heights, both texture-coordinate sets and the UseTextureCoords flag as stored.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateAdvancedImageFromFileData(LayoutAdvancedImageFileData imageFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutAdvancedImage control = new LayoutAdvancedImage(uid, controlName, mandatory);

            control.Bounds = imageFileData.Bounds;
            if (imageFileData.ImagePathName == "")
                control.ImagePathName = "";
            else
                control.ImagePathName = FromStartupPath(imageFileData.ImagePathName);
            if (imageFileData.HighlightImagePathName == "")
                control.HighlightImagePathName = "";
            else
                control.HighlightImagePathName = FromStartupPath(imageFileData.HighlightImagePathName);
            control.Widths = imageFileData.Widths;
            control.Heights = imageFileData.Heights;
            control.TextureCoords = imageFileData.TextureCoords;
            control.HighlightTextureCoords = imageFileData.HighLightTextureCoords;
            control.UseTextureCoords = imageFileData.UseTextureCoords;

            return control;
        }

        /// <summary>
        /// Form advanced image that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormAdvancedImageFromFileData(LayoutAdvancedImageFileData imageFileData)
        {
            return CreateFormAdvancedImageFromFileData(imageFileData, imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);
        }

        /// <summary>
        /// Only dimension and image events are wired, so redraw follows resizing and image swaps.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormAdvancedImageFromFileData(LayoutAdvancedImageFileData imageFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutAdvancedImage control = (LayoutAdvancedImage)CreateAdvancedImageFromFileData(imageFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnImageChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare Hud advanced image that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudAdvancedImageFromFileData(LayoutHudAdvancedImageFileData imageFileData)
        {
            return CreateHudAdvancedImageFromFileData(imageFileData, imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);
        }

        /// <summary>
        /// Same steps as the advanced image builder, plus HideDuringInteraction taken from the data
        /// before UseTextureCoords is set.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudAdvancedImageFromFileData(LayoutHudAdvancedImageFileData imageFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudAdvancedImage control = new LayoutHudAdvancedImage(uid, controlName, mandatory);

            control.Bounds = imageFileData.Bounds;
            if (imageFileData.ImagePathName == "")
                control.ImagePathName = "";
            else
                control.ImagePathName = FromStartupPath(imageFileData.ImagePathName);
            if (imageFileData.HighlightImagePathName == "")
                control.HighlightImagePathName = "";
            else
                control.HighlightImagePathName = FromStartupPath(imageFileData.HighlightImagePathName);
            control.Widths = imageFileData.Widths;
            control.Heights = imageFileData.Heights;
            control.TextureCoords = imageFileData.TextureCoords;
            control.HighlightTextureCoords = imageFileData.HighLightTextureCoords;
            control.HideDuringInteraction = imageFileData.HideDuringInteraction;
            control.UseTextureCoords = imageFileData.UseTextureCoords;

            return control;
        }

        /// <summary>
        /// Form Hud advanced image that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudAdvancedImageFromFileData(LayoutHudAdvancedImageFileData imageFileData)
        {
            return CreateFormHudAdvancedImageFromFileData(imageFileData, imageFileData.UID, imageFileData.Name, imageFileData.Mandatory);
        }

        /// <summary>
        /// Wires dimension and image changes of the Hud advanced image to RedrawCanvas.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudAdvancedImageFromFileData(LayoutHudAdvancedImageFileData imageFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudAdvancedImage control = (LayoutHudAdvancedImage)CreateHudAdvancedImageFromFileData(imageFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnImageChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare text box that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateTextBoxFromFileData(LayoutTextBoxFileData textBoxFileData)
        {
            return CreateTextBoxFromFileData(textBoxFileData, textBoxFileData.UID, textBoxFileData.Name, textBoxFileData.Mandatory);
        }

        /// <summary>
        /// The display name goes to the constructor together with the identity. Colour, bounds,
        /// both alignments, shadow and text justification are then assigned from the data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateTextBoxFromFileData(LayoutTextBoxFileData textBoxFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutTextBox control = new LayoutTextBox(uid, controlName, mandatory, textBoxFileData.DisplayName);

            // A new DratavexFont is built around the stored font, so the control does not hold the
            // file data's font wrapper itself. The cast throws if the stored font is not a
            // DratavexFont.
            control.Font = new DratavexFont(((DratavexFont)textBoxFileData.Font).Font);
            control.Color = textBoxFileData.Color;
            control.Bounds = textBoxFileData.Bounds;
            control.XAlignment = textBoxFileData.XAlignment;
            control.YAlignment = textBoxFileData.YAlignment;
            control.Shadow = textBoxFileData.Shadow;
            control.TextJustification = textBoxFileData.TextJustification;

            return control;
        }

        /// <summary>
        /// Form text box that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormTextBoxFromFileData(LayoutTextBoxFileData textBoxFileData)
        {
            return CreateFormTextBoxFromFileData(textBoxFileData, textBoxFileData.UID, textBoxFileData.Name, textBoxFileData.Mandatory);
        }

        /// <summary>
        /// Subscribes RedrawCanvas to five events: dimensions, font, colour, alignment and text
        /// justification. This way each of those edits repaints the canvas after the bare builder
        /// has finished.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormTextBoxFromFileData(LayoutTextBoxFileData textBoxFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutTextBox control = (LayoutTextBox)CreateTextBoxFromFileData(textBoxFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnFontChanged += editorForm.RedrawCanvas;
            control.OnColorChanged += editorForm.RedrawCanvas;
            control.OnAlignmentChanged += editorForm.RedrawCanvas;
            control.OnTextJustificationChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare localised text box. The constructor takes the uid, the name and the stored TextGuid
        /// instead of a display name. The font is wrapped anew as for plain text boxes, and the
        /// same appearance settings follow.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateLocalisedTextBoxFromFileData(LayoutLocalisedTextBoxFileData textBoxFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutLocalisedTextBox control = new LayoutLocalisedTextBox(uid, controlName, textBoxFileData.TextGuid);

            // The cast to DratavexFont throws if the stored font is of another type, as in the
            // plain text-box builder.
            control.Font = new DratavexFont(((DratavexFont)textBoxFileData.Font).Font);
            control.Color = textBoxFileData.Color;
            control.Bounds = textBoxFileData.Bounds;
            control.XAlignment = textBoxFileData.XAlignment;
            control.YAlignment = textBoxFileData.YAlignment;
            control.Shadow = textBoxFileData.Shadow;
            control.TextJustification = textBoxFileData.TextJustification;

            return control;
        }

        /// <summary>
        /// Builds through the bare localised builder and wires the same five redraw events as a
        /// plain text box.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormLocalisedTextBoxFromFileData(LayoutLocalisedTextBoxFileData textBoxFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutLocalisedTextBox control = (LayoutLocalisedTextBox)CreateLocalisedTextBoxFromFileData(textBoxFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnFontChanged += editorForm.RedrawCanvas;
            control.OnColorChanged += editorForm.RedrawCanvas;
            control.OnAlignmentChanged += editorForm.RedrawCanvas;
            control.OnTextJustificationChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare text input that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateTextInputFromFileData(LayoutTextInputFileData textInputFileData)
        {
            return CreateTextInputFromFileData(textInputFileData, textInputFileData.UID, textInputFileData.Name, textInputFileData.Mandatory);
        }

        /// <summary>
        /// Text inputs take the plain text settings except justification, plus MaxLength,
        /// VariableName, ErrorFlagName and CursorFlashFrequency.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateTextInputFromFileData(LayoutTextInputFileData textInputFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutTextInput control = new LayoutTextInput(uid, controlName, mandatory);

            // Here the stored font's Font member is cast to System.Drawing.Font before it is
            // wrapped, instead of casting the stored font to DratavexFont as the text-box builders
            // do. The result is still a new DratavexFont.
            control.Font = new DratavexFont((Font)(textInputFileData.Font).Font);
            control.Color = textInputFileData.Color;
            control.Bounds = textInputFileData.Bounds;
            control.XAlignment = textInputFileData.XAlignment;
            control.YAlignment = textInputFileData.YAlignment;
            control.Shadow = textInputFileData.Shadow;
            control.MaxLength = textInputFileData.MaxLength;
            control.VariableName = textInputFileData.VariableName;
            control.ErrorFlagName = textInputFileData.ErrorFlagName;
            control.CursorFlashFrequency = textInputFileData.CursorFlashFrequency;

            return control;
        }

        /// <summary>
        /// Form text input that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormTextInputFromFileData(LayoutTextInputFileData textInputFileData)
        {
            return CreateFormTextInputFromFileData(textInputFileData, textInputFileData.UID, textInputFileData.Name, textInputFileData.Mandatory);
        }

        /// <summary>
        /// Wires dimensions, font, colour and alignment to RedrawCanvas. Text inputs have no
        /// justification setting copied, and no justification event is wired.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormTextInputFromFileData(LayoutTextInputFileData textInputFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutTextInput control = (LayoutTextInput)CreateTextInputFromFileData(textInputFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnFontChanged += editorForm.RedrawCanvas;
            control.OnColorChanged += editorForm.RedrawCanvas;
            control.OnAlignmentChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare Hud text box that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudTextBoxFromFileData(LayoutHudTextBoxFileData textBoxFileData)
        {
            return CreateHudTextBoxFromFileData(textBoxFileData, textBoxFileData.UID, textBoxFileData.Name, textBoxFileData.Mandatory);
        }

        /// <summary>
        /// Same settings as a plain text box, with shadow assigned before bounds, plus
        /// HideDuringInteraction from the data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudTextBoxFromFileData(LayoutHudTextBoxFileData textBoxFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudTextBox control = new LayoutHudTextBox(uid, controlName, mandatory, textBoxFileData.DisplayName);

            // The stored font must be a DratavexFont or the cast throws; a new wrapper is built
            // around its inner font.
            control.Font = new DratavexFont(((DratavexFont)textBoxFileData.Font).Font);
            control.Color = textBoxFileData.Color;
            control.Shadow = textBoxFileData.Shadow;
            control.Bounds = textBoxFileData.Bounds;
            control.XAlignment = textBoxFileData.XAlignment;
            control.YAlignment = textBoxFileData.YAlignment;
            control.HideDuringInteraction = textBoxFileData.HideDuringInteraction;
            control.TextJustification = textBoxFileData.TextJustification;

            return control;
        }

        /// <summary>
        /// Form Hud text box that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudTextBoxFromFileData(LayoutHudTextBoxFileData textBoxFileData)
        {
            return CreateFormHudTextBoxFromFileData(textBoxFileData, textBoxFileData.UID, textBoxFileData.Name, textBoxFileData.Mandatory);
        }

        /// <summary>
        /// Wires the same five redraw events as a plain text box.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudTextBoxFromFileData(LayoutHudTextBoxFileData textBoxFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudTextBox control = (LayoutHudTextBox)CreateHudTextBoxFromFileData(textBoxFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnFontChanged += editorForm.RedrawCanvas;
            control.OnColorChanged += editorForm.RedrawCanvas;
            control.OnAlignmentChanged += editorForm.RedrawCanvas;
            control.OnTextJustificationChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare Hud localised text box. The constructor takes the uid, the name and the stored
        /// TextGuid, and then it copies the Hud text-box settings including HideDuringInteraction.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudLocalisedTextBoxFromFileData(LayoutHudLocalisedTextBoxFileData textBoxFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudLocalisedTextBox control = new LayoutHudLocalisedTextBox(uid, controlName, textBoxFileData.TextGuid);

            control.Font = new DratavexFont(((DratavexFont)textBoxFileData.Font).Font);
            control.Color = textBoxFileData.Color;
            control.Shadow = textBoxFileData.Shadow;
            control.Bounds = textBoxFileData.Bounds;
            control.XAlignment = textBoxFileData.XAlignment;
            control.YAlignment = textBoxFileData.YAlignment;
            control.HideDuringInteraction = textBoxFileData.HideDuringInteraction;
            control.TextJustification = textBoxFileData.TextJustification;

            return control;
        }

        /// <summary>
        /// Builds through the bare Hud localised builder and wires the five text-box redraw events.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudLocalisedTextBoxFromFileData(LayoutHudLocalisedTextBoxFileData textBoxFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudLocalisedTextBox control = (LayoutHudLocalisedTextBox)CreateHudLocalisedTextBoxFromFileData(textBoxFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnFontChanged += editorForm.RedrawCanvas;
            control.OnColorChanged += editorForm.RedrawCanvas;
            control.OnAlignmentChanged += editorForm.RedrawCanvas;
            control.OnTextJustificationChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare thumbnail that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateThumbnailFromFileData(LayoutThumbnailFileData thumbnailFileData)
        {
            return CreateThumbnailFromFileData(thumbnailFileData, thumbnailFileData.UID, thumbnailFileData.Name, thumbnailFileData.Mandatory);
        }

        /// <summary>
        /// Thumbnails take only their bounds from the data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateThumbnailFromFileData(LayoutThumbnailFileData thumbnailFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutThumbnail control = new LayoutThumbnail(uid, controlName, mandatory);

            control.Bounds = thumbnailFileData.Bounds;

            return control;
        }

        /// <summary>
        /// Form thumbnail that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormThumbnailFromFileData(LayoutThumbnailFileData thumbnailFileData)
        {
            return CreateFormThumbnailFromFileData(thumbnailFileData, thumbnailFileData.UID, thumbnailFileData.Name, thumbnailFileData.Mandatory);
        }

        /// <summary>
        /// Only dimension changes trigger a redraw, since bounds are the only setting a thumbnail
        /// carries here.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormThumbnailFromFileData(LayoutThumbnailFileData thumbnailFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutThumbnail control = (LayoutThumbnail)CreateThumbnailFromFileData(thumbnailFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare thumbnail name that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateThumbnailNameFromFileData(LayoutThumbnailNameFileData thumbnailNameFileData)
        {
            return CreateThumbnailNameFromFileData(thumbnailNameFileData, thumbnailNameFileData.UID, thumbnailNameFileData.Name, thumbnailNameFileData.Mandatory);
        }

        /// <summary>
        /// Copies the font, colour, bounds, shadow and text justification, with no alignment
        /// settings.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateThumbnailNameFromFileData(LayoutThumbnailNameFileData thumbnailNameFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutThumbnailName control = new LayoutThumbnailName(uid, controlName, mandatory);

            // No cast is applied: the stored font's Font member is passed straight to a new
            // DratavexFont.
            control.Font = new DratavexFont(thumbnailNameFileData.Font.Font);
            control.Color = thumbnailNameFileData.Color;
            control.Bounds = thumbnailNameFileData.Bounds;
            control.Shadow = thumbnailNameFileData.Shadow;
            control.TextJustification = thumbnailNameFileData.TextJustification;

            return control;
        }

        /// <summary>
        /// Form thumbnail name that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormThumbnailNameFromFileData(LayoutThumbnailNameFileData thumbnailNameFileData)
        {
            return CreateFormThumbnailNameFromFileData(thumbnailNameFileData, thumbnailNameFileData.UID, thumbnailNameFileData.Name, thumbnailNameFileData.Mandatory);
        }

        /// <summary>
        /// Redraw follows dimension, font, colour and justification changes.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormThumbnailNameFromFileData(LayoutThumbnailNameFileData thumbnailNameFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutThumbnailName control = (LayoutThumbnailName)CreateThumbnailNameFromFileData(thumbnailNameFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnFontChanged += editorForm.RedrawCanvas;
            control.OnColorChanged += editorForm.RedrawCanvas;
            control.OnTextJustificationChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare label item that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateLabelItemFromFileData(LayoutLabelItemFileData labelItemFileData)
        {
            return CreateLabelItemFromFileData(labelItemFileData, labelItemFileData.UID, labelItemFileData.Name, labelItemFileData.Mandatory);
        }

        /// <summary>
        /// Sets the image path, then the list of valid slot UIDs, then the bounds. An empty image
        /// path stays empty rather than resolving to the program folder.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateLabelItemFromFileData(LayoutLabelItemFileData labelItemFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutLabelItem control = new LayoutLabelItem(uid, controlName, mandatory);
            if (labelItemFileData.ImagePathName == "")
                control.ImagePathName = "";
            else
                control.ImagePathName = FromStartupPath(labelItemFileData.ImagePathName);
            // When slots are stored, they are copied into a new array, so the control does not
            // hold the file data's own array object.
            if (labelItemFileData.ValidSlotUIDs != null)
            {
                // The new array's length comes from the ValidSlotUIDs array the freshly
                // constructed control already holds, not from the stored list.
                Guid[] clonedValidSlotUIDs = new Guid[control.ValidSlotUIDs.Length];

                int index = 0;
                foreach (Guid validSlotUID in labelItemFileData.ValidSlotUIDs)
                {
                    // Elements are taken by position, starting at index 0 and advancing one per
                    // loop pass, and each is cast to Guid.
                    clonedValidSlotUIDs[index] = (Guid)labelItemFileData.ValidSlotUIDs[index];
                    index++;
                }
                control.ValidSlotUIDs = clonedValidSlotUIDs;
            }
            else
                control.ValidSlotUIDs = new Guid[]{Guid.Empty, Guid.Empty, Guid.Empty,
                                                        Guid.Empty, Guid.Empty, Guid.Empty,
                                                        Guid.Empty, Guid.Empty, Guid.Empty,
                                                        Guid.Empty};

            // Bounds come last, after the image and slot list are in place.
            control.Bounds = labelItemFileData.Bounds;

            return control;
        }

        /// <summary>
        /// Form label item that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormLabelItemFromFileData(LayoutLabelItemFileData labelItemFileData)
        {
            return CreateFormLabelItemFromFileData(labelItemFileData, labelItemFileData.UID, labelItemFileData.Name, labelItemFileData.Mandatory);
        }

        /// <summary>
        /// Wires dimension and image changes of the label item to RedrawCanvas.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormLabelItemFromFileData(LayoutLabelItemFileData labelItemFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutLabelItem control = (LayoutLabelItem)CreateLabelItemFromFileData(labelItemFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnImageChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare label slot that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateLabelSlotFromFileData(LayoutLabelSlotFileData labelSlotFileData)
        {
            return CreateLabelSlotFromFileData(labelSlotFileData, labelSlotFileData.UID, labelSlotFileData.Name, labelSlotFileData.Mandatory);
        }

        /// <summary>
        /// Label slots carry only an image path, kept empty when stored empty, and bounds.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateLabelSlotFromFileData(LayoutLabelSlotFileData labelSlotFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutLabelSlot control = new LayoutLabelSlot(uid, controlName, mandatory);
            if (labelSlotFileData.ImagePathName == "")
                control.ImagePathName = "";
            else
                control.ImagePathName = FromStartupPath(labelSlotFileData.ImagePathName);

            control.Bounds = labelSlotFileData.Bounds;

            return control;
        }

        /// <summary>
        /// Form label slot that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormLabelSlotFromFileData(LayoutLabelSlotFileData labelSlotFileData)
        {
            return CreateFormLabelSlotFromFileData(labelSlotFileData, labelSlotFileData.UID, labelSlotFileData.Name, labelSlotFileData.Mandatory);
        }

        /// <summary>
        /// Wires dimension and image changes of the label slot to RedrawCanvas.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormLabelSlotFromFileData(LayoutLabelSlotFileData labelSlotFileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutLabelSlot control = (LayoutLabelSlot)CreateLabelSlotFromFileData(labelSlotFileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnImageChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Form progress bar that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormProgressBarFromFileData(LayoutProgressBarFileData fileData)
        {
            return CreateFormProgressBarFromFileData(fileData, fileData.UID, fileData.Name, fileData.Mandatory);
        }

        /// <summary>
        /// Builds through the bare progress-bar builder and then wires dimension and image changes
        /// to RedrawCanvas.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormProgressBarFromFileData(LayoutProgressBarFileData fileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutProgressBar control = (LayoutProgressBar)CreateProgressBarFromFileData(fileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnImageChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare progress bar that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateProgressBarFromFileData(LayoutProgressBarFileData fileData)
        {
            return CreateProgressBarFromFileData(fileData, fileData.UID, fileData.Name, fileData.Mandatory);
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so both a null and an empty stored path give an empty image path
        /// rather than the program folder. Bounds, Orientation, Minimum, Maximum and VariableName
        /// are copied as stored.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateProgressBarFromFileData(LayoutProgressBarFileData fileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutProgressBar control = new LayoutProgressBar(uid, controlName, mandatory);

            if (string.IsNullOrEmpty(fileData.ImagePathName))
                control.ImagePathName = "";
            else
                control.ImagePathName = FromStartupPath(fileData.ImagePathName);
            control.Bounds = fileData.Bounds;
            control.Orientation = fileData.Orientation;
            control.Minimum = fileData.Minimum;
            control.Maximum = fileData.Maximum;
            control.VariableName = fileData.VariableName;

            return control;
        }

        /// <summary>
        /// Form Hud progress bar that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudProgressBarFromFileData(LayoutHudProgressBarFileData fileData)
        {
            return CreateFormHudProgressBarFromFileData(fileData, fileData.UID, fileData.Name, fileData.Mandatory);
        }

        /// <summary>
        /// Wires dimension and image changes to RedrawCanvas after the bare Hud builder has set
        /// every property, HideDuringInteraction included.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudProgressBarFromFileData(LayoutHudProgressBarFileData fileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudProgressBar control = (LayoutHudProgressBar)CreateHudProgressBarFromFileData(fileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnImageChanged += editorForm.RedrawCanvas;
            control.HideDuringInteraction = fileData.HideDuringInteraction;

            return control;
        }

        /// <summary>
        /// Bare Hud progress bar that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudProgressBarFromFileData(LayoutHudProgressBarFileData fileData)
        {
            return CreateHudProgressBarFromFileData(fileData, fileData.UID, fileData.Name, fileData.Mandatory);
        }

        /// <summary>
        /// Same steps as the plain progress bar, including the null-or-empty image rule, plus
        /// HideDuringInteraction.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudProgressBarFromFileData(LayoutHudProgressBarFileData fileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudProgressBar control = new LayoutHudProgressBar(uid, controlName, mandatory);

            if (string.IsNullOrEmpty(fileData.ImagePathName))
                control.ImagePathName = "";
            else
                control.ImagePathName = FromStartupPath(fileData.ImagePathName);
            control.Bounds = fileData.Bounds;
            control.Orientation = fileData.Orientation;
            control.Minimum = fileData.Minimum;
            control.Maximum = fileData.Maximum;
            control.VariableName = fileData.VariableName;
            control.HideDuringInteraction = fileData.HideDuringInteraction;

            return control;
        }

        /// <summary>
        /// Form bitmap progress bar that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormBitmapProgressBarFromFileData(LayoutBitmapProgressBarFileData fileData)
        {
            return CreateFormBitmapProgressBarFromFileData(fileData, fileData.UID, fileData.Name, fileData.Mandatory);
        }

        /// <summary>
        /// Redraw follows dimension changes and changes to either the filled or the empty image.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormBitmapProgressBarFromFileData(LayoutBitmapProgressBarFileData fileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutBitmapProgressBar control = (LayoutBitmapProgressBar)CreateBitmapProgressBarFromFileData(fileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnFilledImageChanged += editorForm.RedrawCanvas;
            control.OnEmptyImageChanged += editorForm.RedrawCanvas;

            return control;
        }

        /// <summary>
        /// Bare bitmap progress bar that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateBitmapProgressBarFromFileData(LayoutBitmapProgressBarFileData fileData)
        {
            return CreateBitmapProgressBarFromFileData(fileData, fileData.UID, fileData.Name, fileData.Mandatory);
        }

        /// <summary>
        /// The stored ImagePathName becomes the filled image and EmptyPathName the empty image.
        /// Neither is checked for empty, so an empty entry resolves to the program folder path
        /// through FromStartupPath.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateBitmapProgressBarFromFileData(LayoutBitmapProgressBarFileData fileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutBitmapProgressBar control = new LayoutBitmapProgressBar(uid, controlName, mandatory);

            control.FilledImagePathName = FromStartupPath(fileData.ImagePathName);
            control.EmptyImagePathName = FromStartupPath(fileData.EmptyPathName);
            control.Bounds = fileData.Bounds;

            return control;
        }

        /// <summary>
        /// Form Hud bitmap progress bar that keeps the stored identity.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudBitmapProgressBarFromFileData(LayoutHudBitmapProgressBarFileData fileData)
        {
            return CreateFormHudBitmapProgressBarFromFileData(fileData, fileData.UID, fileData.Name, fileData.Mandatory);
        }

        /// <summary>
        /// Wires dimension, filled-image and empty-image changes to RedrawCanvas, then assigns
        /// HideDuringInteraction from the data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateFormHudBitmapProgressBarFromFileData(LayoutHudBitmapProgressBarFileData fileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudBitmapProgressBar control = (LayoutHudBitmapProgressBar)CreateHudBitmapProgressBarFromFileData(fileData, uid, controlName, mandatory);
            control.OnDimensionsChanged += editorForm.RedrawCanvas;
            control.OnFilledImageChanged += editorForm.RedrawCanvas;
            control.OnEmptyImageChanged += editorForm.RedrawCanvas;
            control.HideDuringInteraction = fileData.HideDuringInteraction;

            return control;
        }

        /// <summary>
        /// Bare Hud bitmap progress bar that keeps the identity stored in its data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudBitmapProgressBarFromFileData(LayoutHudBitmapProgressBarFileData fileData)
        {
            return CreateHudBitmapProgressBarFromFileData(fileData, fileData.UID, fileData.Name, fileData.Mandatory);
        }

        /// <summary>
        /// Bitmap progress-bar fields, with the same unconditional path resolution, plus
        /// HideDuringInteraction from the data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal LayoutControl CreateHudBitmapProgressBarFromFileData(LayoutHudBitmapProgressBarFileData fileData, Guid uid, string controlName, bool mandatory)
        {
            LayoutHudBitmapProgressBar control = new LayoutHudBitmapProgressBar(uid, controlName, mandatory);

            control.FilledImagePathName = FromStartupPath(fileData.ImagePathName);
            control.EmptyImagePathName = FromStartupPath(fileData.EmptyPathName);
            control.Bounds = fileData.Bounds;
            control.HideDuringInteraction = fileData.HideDuringInteraction;

            return control;
        }
    }
}
