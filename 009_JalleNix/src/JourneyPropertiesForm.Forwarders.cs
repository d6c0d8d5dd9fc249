/*
 * Gives the journey properties form a flat set of static one-step forwarders. Most take their
 * target as object, cast it to the concrete type, and do a single property read or write, method
 * call or event subscription. Every method carries NoInlining, so the JIT keeps each one a real
 * call rather than folding it into its caller. The methods share no state and connect only through
 * values the caller passes along: a string list sorted, turned into an array and added to a combo
 * box; a progress object started, stepped and ended; package pairs read from MainForm and handed
 * to the scene loader. A wrong argument type surfaces as an InvalidCastException inside the
 * forwarder, not at the call site.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dratavex.Forms;
using Dratavex.IO;
using Dratavex.Progress;
using Dratavex.Resource;
using Dratavex.Utils;

namespace JalleNix
{
    public partial class JourneyPropertiesForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Static, so one bold 8.25-point font is created when the type initializes and is shared
        /// by every instance of the form rather than built per form.
        /// </summary>
        private static Font currentLocaleFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);

        /// <summary>
        /// Constant true with no arguments or side effects; because inlining is blocked, the call
        /// still happens at run time even though its result never varies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnsTrue()
        {
            return true;
        }

        /// <summary>
        /// Counterpart of ReturnsTrue: likewise a real call at run time that always yields false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnsFalse()
        {
            return false;
        }

        /// <summary>
        /// Same numeric text box type as SetAllowDecimal and SetNumericMaxValue further down; any
        /// other control type fails at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNumericValue(object textBox, float value)
        {
            ((DratavexNumericTextBox)textBox).NumericValue = value;
        }

        /// <summary>
        /// The ConfigSettings forwarders below (GetVSyncLock, SetFullscreen, SetDisplayWidth and
        /// the rest) cast their settings argument to ConfigSettings, so this result can be passed
        /// to them only if the property holds that type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConfigSettings(object journey)
        {
            return ((LearningJourneyFile)journey).ConfigSettings;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetVSyncLock(object settings)
        {
            return ((ConfigSettings)settings).VSyncLock;
        }

        /// <summary>
        /// List.Sort with no comparer uses the default string comparer, which is culture-sensitive,
        /// so the order follows the current culture rather than raw code units; the list is sorted
        /// in place and nothing is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SortStringList(object list)
        {
            ((List<string>)list).Sort();
        }

        /// <summary>
        /// values is cast to object[]; a string[] such as the one StringListToArray returns passes
        /// that cast through array covariance, so a list can go from SortStringList through
        /// StringListToArray straight into the combo box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddComboItems(object items, object values)
        {
            ((ComboBox.ObjectCollection)items).AddRange((object[])values);
        }

        /// <summary>
        /// ToArray copies the elements into a new array, so later changes to the list do not reach
        /// an array already handed to AddComboItems.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StringListToArray(object list)
        {
            return ((List<string>)list).ToArray();
        }

        /// <summary>
        /// Returns the combo box's live item collection, which is what AddComboItems expects as its
        /// items argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetComboItems(object comboBox)
        {
            return ((ComboBox)comboBox).Items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CScriptKeyboard.KeyboardKey GetPlayerLeftKey(object settings)
        {
            return ((ConfigSettings)settings).PlayerLeftKey;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboSelectedItem(object comboBox, object item)
        {
            ((ComboBox)comboBox).SelectedItem = item;
        }

        /// <summary>
        /// The result is what SetDefaultCamera expects, since that method casts its first argument
        /// to DefaultSceneSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultSceneSettings(object journey)
        {
            return ((LearningJourneyFile)journey).DefaultSceneSettings;
        }

        /// <summary>
        /// Guid is a struct, so this getter and the three below return the value directly instead
        /// of as object, and callers need no cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetCommunicationLayoutGuid(object journey)
        {
            return ((LearningJourneyFile)journey).CommunicationLayoutGuid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetConversationLayoutGuid(object journey)
        {
            return ((LearningJourneyFile)journey).ConversationLayoutGuid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetHUDGuid(object journey)
        {
            return ((LearningJourneyFile)journey).HUDGuid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetLoadingScreenGuid(object journey)
        {
            return ((LearningJourneyFile)journey).LoadingScreenGuid;
        }

        /// <summary>
        /// Each package-pair getter reads a MainForm static at call time, so the result reflects
        /// whatever MainForm holds at that moment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInventoryPackagePair()
        {
            return MainForm.InventoryPackagePair;
        }

        /// <summary>
        /// The text is cast, not converted with ToString, so a non-string object throws
        /// InvalidCastException, while null passes through as a null Text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceEntryName(object entry)
        {
            return ((ResourcePackageEntry)entry).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUpdateStringMaxLength(object form, int value)
        {
            ((RenameForm)form).MaxLength = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLocaleName(object localeInfo, object name)
        {
            ((LocaleInfo)localeInfo).LocaleName = (string)name;
        }

        /// <summary>
        /// Returns a fresh random identifier on every call, unlike the Guid getters above, which
        /// read stored values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid NewGuid()
        {
            return Guid.NewGuid();
        }

        /// <summary>
        /// The object must implement IDisposable or the cast throws before Dispose runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFormLocaleInfo(object form)
        {
            return ((LocalePropertiesForm)form).LocaleInfo;
        }

        /// <summary>
        /// SelectedItems is a live view of the list view's current selection, not a snapshot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListViewSelectedItems(object listView)
        {
            return ((ListView)listView).SelectedItems;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCurrentLocaleGuid(object journey, Guid guid)
        {
            ((LearningJourneyFile)journey).CurrentLocaleGuid = guid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCollectionLayoutPackagePair()
        {
            return MainForm.CollectionLayoutPackagePair;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetConversationLayoutPackagePair()
        {
            return MainForm.ConversationLayoutPackagePair;
        }

        /// <summary>
        /// Unlike the plain setters, the HUD guid is applied through SetHUDGuid together with a
        /// package pair, so the caller must also supply a ResourcePackagePair.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetJourneyHUDGuid(object journey, Guid guid, object packagePair)
        {
            ((LearningJourneyFile)journey).SetHUDGuid(guid, (ResourcePackagePair)packagePair);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetCheckBoxChecked(object checkBox)
        {
            return ((CheckBox)checkBox).Checked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFullscreen(object settings, bool value)
        {
            ((ConfigSettings)settings).Fullscreen = value;
        }

        /// <summary>
        /// Width and height are uint, so negative sizes cannot be passed; a 1280 by 720 display
        /// takes two calls, this one with 1280 and SetDisplayHeight with 720.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDisplayWidth(object settings, uint value)
        {
            ((ConfigSettings)settings).DisplayWidth = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDisplayHeight(object settings, uint value)
        {
            ((ConfigSettings)settings).DisplayHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVirtualDPad(object settings, bool value)
        {
            ((ConfigSettings)settings).VirtualDPad = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPlayerForwardKey(object settings, CScriptKeyboard.KeyboardKey key)
        {
            ((ConfigSettings)settings).PlayerForwardKey = key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDefaultCamera(object sceneSettings, DefaultSceneSettings.Camera camera)
        {
            ((DefaultSceneSettings)sceneSettings).DefaultCamera = camera;
        }

        /// <summary>
        /// On a form shown with ShowDialog, setting DialogResult to anything other than None closes
        /// the form and makes ShowDialog return that value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormDialogResult(object form, DialogResult result)
        {
            ((System.Windows.Forms.Form)form).DialogResult = result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentSceneFile()
        {
            return MainForm.CurrentSceneFile;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStartupPath()
        {
            return Application.StartupPath;
        }

        /// <summary>
        /// Start gets the title and the number of steps. StepProgress, StepProgressWithText and
        /// EndProgress cast their argument to IProgressReport, so the returned object must
        /// implement that interface before they will accept it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartProgressTask(object title, int steps)
        {
            return ProgressTask.Start((string)title, steps);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StepProgressWithText(object progress, object text)
        {
            ((IProgressReport)progress).Step((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAudioPackagePair()
        {
            return MainForm.AudioPackagePair;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAnimationPackagePair()
        {
            return MainForm.AnimationPackagePair;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCommunicationLayoutPackagePair()
        {
            return MainForm.CommunicationLayoutPackagePair;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFlashPackagePair()
        {
            return MainForm.FlashPackagePair;
        }

        /// <summary>
        /// MessageBox.Show blocks until the user answers and returns the button pressed, for
        /// example Yes or No with MessageBoxButtons.YesNo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show((string)text, (string)caption, buttons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSceneInfoCount(object scenes)
        {
            return ((List<SceneInfo>)scenes).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StepProgress(object progress)
        {
            ((IProgressReport)progress).Step();
        }

        /// <summary>
        /// The path comes first, then nine package pairs forwarded by position, each cast to
        /// ResourcePackagePair. Their order must match SceneFile.Load's parameter order; a null
        /// pair passes the cast unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoadSceneFile(object path, object pair1, object pair2, object pair3, object pair4, object pair5, object pair6, object pair7, object pair8, object pair9)
        {
            return SceneFile.Load((string)path, (ResourcePackagePair)pair1, (ResourcePackagePair)pair2, (ResourcePackagePair)pair3, (ResourcePackagePair)pair4, (ResourcePackagePair)pair5, (ResourcePackagePair)pair6, (ResourcePackagePair)pair7, (ResourcePackagePair)pair8, (ResourcePackagePair)pair9);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetSceneGuid(object sceneFile)
        {
            return ((SceneFile)sceneFile).SceneGuid;
        }

        /// <summary>
        /// The report must implement Dratavex.Error.IReport, the same type SetReportAutoShow casts
        /// to; title and message are cast as strings, not converted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddReportError(object report, object title, object message)
        {
            ((Dratavex.Error.IReport)report).AddError((string)title, (string)message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndProgress(object progress)
        {
            ((IProgressReport)progress).End();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetReportAutoShow(object report, bool value)
        {
            ((Dratavex.Error.IReport)report).AutoShowOnNewMessage(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }

        /// <summary>
        /// Because arg is typed object, the single-argument string.Format overload is chosen. Only
        /// {0} may appear: "Scene {0} failed" with "intro" gives "Scene intro failed", a {1}
        /// placeholder throws FormatException, and an object[] arg is not spread across
        /// placeholders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object arg)
        {
            return string.Format((string)format, arg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetSelectedResourceGuid(object form)
        {
            return ((ThemeResourceSelectionForm)form).SelectedResourceGuid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLoadingScreenPackagePair()
        {
            return MainForm.LoadingScreenPackagePair;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlEnabled(object control, bool value)
        {
            ((Control)control).Enabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListViewItems(object listView)
        {
            return ((ListView)listView).Items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLocaleName(object localeInfo)
        {
            return ((LocaleInfo)localeInfo).LocaleName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListViewItemTag(object item)
        {
            return ((ListViewItem)item).Tag;
        }

        /// <summary>
        /// Zero-based: "abc" with index 1 gives 'b'; an index outside 0 to Length-1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char GetCharAt(object text, int index)
        {
            return ((string)text)[index];
        }

        /// <summary>
        /// char.IsLetter checks Unicode letter categories, so 'é' and 'Ж' count as letters while
        /// '5' and '_' do not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsLetter(char c)
        {
            return char.IsLetter(c);
        }

        /// <summary>
        /// The flags byte is passed on unchanged to StringValidator, as in the other two validator
        /// forwarders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidatorAllowLetters(byte flags)
        {
            return StringValidator.AllowLetters(flags);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidatorAllowDigits(byte flags)
        {
            return StringValidator.AllowDigits(flags);
        }

        /// <summary>
        /// string.Concat treats null as empty, so "ab" and null give "ab" rather than throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// Length counts UTF-16 code units, so a character outside the Basic Multilingual Plane
        /// counts as two; a null text throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidatorAllowEmptyString(byte flags)
        {
            return StringValidator.AllowEmptyString(flags);
        }

        /// <summary>
        /// SuspendLayout raises a suspension count on the control, and layout stays deferred until
        /// ResumeControlLayout has been called once for each suspend, so the two must stay paired.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        /// <summary>
        /// Takes the collection returned by GetControls, not the parent control itself; the child
        /// is cast to Control before it is added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControl(object controls, object control)
        {
            ((Control.ControlCollection)controls).Add((Control)control);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object control)
        {
            return ((Control)control).Controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageLocation(object tabPage, Point location)
        {
            ((TabPage)tabPage).Location = location;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object control, Size size)
        {
            ((Control)control).Size = size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageUseVisualStyleBackColor(object tabPage, bool value)
        {
            ((TabPage)tabPage).UseVisualStyleBackColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlTabIndex(object control, int index)
        {
            ((Control)control).TabIndex = index;
        }

        /// <summary>
        /// Each call adds one subscription, so adding the same handler twice makes it run twice per
        /// click; a delegate of any type other than EventHandler fails at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddClickHandler(object control, object handler)
        {
            ((Control)control).Click += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object control, Point location)
        {
            ((Control)control).Location = location;
        }

        /// <summary>
        /// The cast is to ButtonBase, so Button, CheckBox and RadioButton are all accepted here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonUseVisualStyleBackColor(object button, bool value)
        {
            ((ButtonBase)button).UseVisualStyleBackColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetControlTextColor()
        {
            return SystemColors.ControlText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlForeColor(object control, Color color)
        {
            ((Control)control).ForeColor = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListViewCompatibleStateImageBehavior(object listView, bool value)
        {
            ((ListView)listView).UseCompatibleStateImageBehavior = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxTabStop(object groupBox, bool value)
        {
            ((GroupBox)groupBox).TabStop = value;
        }

        /// <summary>
        /// ListControl is the base of ComboBox and ListBox, so either may be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattingEnabled(object listControl, bool value)
        {
            ((ListControl)listControl).FormattingEnabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlAutoSize(object control, bool value)
        {
            ((Control)control).AutoSize = value;
        }

        /// <summary>
        /// With ComboBoxStyle.DropDownList the user can only pick existing items and cannot type
        /// free text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetComboDropDownStyle(object comboBox, ComboBoxStyle style)
        {
            ((ComboBox)comboBox).DropDownStyle = style;
        }

        /// <summary>
        /// Same subscription rule as AddClickHandler: repeated calls stack handlers, and the target
        /// must be a CheckBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCheckedChangedHandler(object checkBox, object handler)
        {
            ((CheckBox)checkBox).CheckedChanged += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAllowDecimal(object textBox, bool value)
        {
            ((DratavexNumericTextBox)textBox).AllowDecimal = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNumericMaxValue(object textBox, float value)
        {
            ((DratavexNumericTextBox)textBox).MaxValue = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextAlign(object textBox, HorizontalAlignment alignment)
        {
            ((TextBox)textBox).TextAlign = alignment;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlAnchor(object control, AnchorStyles anchor)
        {
            ((Control)control).Anchor = anchor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetControlColor()
        {
            return SystemColors.Control;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaximizeBox(object form, bool value)
        {
            ((System.Windows.Forms.Form)form).MaximizeBox = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShowIcon(object form, bool value)
        {
            ((System.Windows.Forms.Form)form).ShowIcon = value;
        }

        /// <summary>
        /// The Load handler runs before the form is first shown, after layout set up through these
        /// forwarders has been applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLoadHandler(object form, object handler)
        {
            ((System.Windows.Forms.Form)form).Load += (EventHandler)handler;
        }

        /// <summary>
        /// With performLayout true, pending layout runs at once; with false it waits for
        /// PerformControlLayout or the next layout event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        /// <summary>
        /// Forces an immediate layout pass, for example after ResumeControlLayout was called with
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object control)
        {
            ((Control)control).PerformLayout();
        }
    }
}
