/*
 * Gives the rest of MainForm a flat set of static helpers. Each helper casts its arguments to a
 * concrete editor, engine, WinForms or System.IO type and then makes a single call, property read
 * or property write. Arguments and most results are typed as object, so callers cast results back
 * to the real type, and a wrong type surfaces as InvalidCastException at the cast here. No state
 * is kept. The only stored data read are the AudioPackagePair, VideoPackagePair and
 * CommunicationLayoutPackagePair members, which are returned as they are. Every method is marked
 * NoInlining, so the JIT keeps each one as its own call frame in stack traces.
 */
namespace JalleNix
{
    using System;
    using System.Collections;
    using Dratavex.Engine;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Dratavex.Error;
    using Dratavex.IO;
    using Dratavex.Maths;
    using Dratavex.Resource;
    using Dratavex.Theme;
    using ICSharpCode.SharpZipLib.Zip;
    using Dratavex.Utils;

    public partial class MainForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Casts to LocaleInfo and returns LocaleName. If LocaleInfo is a reference type, a null
        /// argument passes the cast and then fails with NullReferenceException on the read. Every
        /// other instance-member forwarder below follows the same cast-then-access pattern and
        /// fails in the same ways.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLocaleName(object locale)
        {
            return ((LocaleInfo)locale).LocaleName;
        }

        /// <summary>
        /// Returns LastExportDirectory typed as object, so the caller has to cast it back to the
        /// property's own type before using it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLastExportDirectory(object journey)
        {
            return ((LearningJourneyFile)journey).LastExportDirectory;
        }

        /// <summary>
        /// Unlike the object-typed getters, this returns a Guid, so callers get the value without
        /// boxing or a cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Guid GetExportedLocaleGuid(object form)
        {
            return ((ExportJourneyForm)form).ExportedLocaleGuid;
        }

        /// <summary>
        /// Forwards to CommandManager.Undo. ExecuteManagedCommand sends commands in through
        /// DoCommand on a manager of the same type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UndoLastCommand(object commandManager)
        {
            ((CommandManager)commandManager).Undo();
        }

        /// <summary>
        /// Returns the container's ActiveControl, which WinForms leaves null when no child control
        /// is active, so callers must check for null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetActiveControl(object container)
        {
            return ((ContainerControl)container).ActiveControl;
        }

        /// <summary>
        /// Control.Focused is true only when this control itself has input focus. A focused child
        /// does not count.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsControlFocused(object control)
        {
            return ((System.Windows.Forms.Control)control).Focused;
        }

        /// <summary>
        /// C# string concatenation treats a null operand as empty, so "a" + null + "c" gives "ac",
        /// and the result is never null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second, object third)
        {
            return ((string)first) + ((string)second) + ((string)third);
        }

        /// <summary>
        /// Reads ModelPathName from a CompiledCharacterFile, which is a different type from the
        /// CharacterFile used by the two getters further down.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCompiledModelPathName(object characterFile)
        {
            return ((CompiledCharacterFile)characterFile).ModelPathName;
        }

        /// <summary>
        /// Reads the character path chosen in a NewNPCWizardForm.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNpcWizardCharacterPathName(object wizard)
        {
            return ((NewNPCWizardForm)wizard).CharacterPathName;
        }

        /// <summary>
        /// Reads GeometryFileName from a CharacterFile. GetCharacterMainModelFileName reads the
        /// second file name from the same type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCharacterGeometryFileName(object characterFile)
        {
            return ((CharacterFile)characterFile).GeometryFileName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCharacterMainModelFileName(object characterFile)
        {
            return ((CharacterFile)characterFile).MainModelFileName;
        }

        /// <summary>
        /// Uses string equality, which is ordinal and case-sensitive: "Idle" against "idle" is
        /// false, two nulls are true, and null against any non-null string is false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AreStringsEqual(object first, object second)
        {
            return ((string)first) == ((string)second);
        }

        /// <summary>
        /// Calls the static factory on EntityDefinitionContainer with the name, so no container
        /// instance is needed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateEntityDefinitionByName(object name)
        {
            return EntityDefinitionContainer.CreateEntityDefinition((string)name);
        }

        /// <summary>
        /// Writes IdleAnimation. The value is cast to string before the assignment, so a non-string
        /// leaves the old value in place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDefinitionIdleAnimation(object definition, object animation)
        {
            ((EntityDefinition)definition).IdleAnimation = (string)animation;
        }

        /// <summary>
        /// Reads Entity from an EntityConstructionData. SetConstructionEntity writes the same
        /// property.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetConstructionEntity(object constructionData)
        {
            return ((EntityConstructionData)constructionData).Entity;
        }

        /// <summary>
        /// Reads NewEntityName from a NewNPCWizardForm. The billboard and spline wizards have their
        /// own getters for this name because each casts to a different form type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNpcWizardEntityName(object wizard)
        {
            return ((NewNPCWizardForm)wizard).NewEntityName;
        }

        /// <summary>
        /// One of four EntityConstructionData setters here. Each writes one property and leaves the
        /// others as they were.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetConstructionDisplayName(object constructionData, object displayName)
        {
            ((EntityConstructionData)constructionData).EntityDisplayName = (string)displayName;
        }

        /// <summary>
        /// Writes EntityPathName after casting the value to string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetConstructionPathName(object constructionData, object pathName)
        {
            ((EntityConstructionData)constructionData).EntityPathName = (string)pathName;
        }

        /// <summary>
        /// The flag is passed as bool, so it is not boxed and does not need a cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetConstructionIsCollidable(object constructionData, bool value)
        {
            ((EntityConstructionData)constructionData).EntityIsCollidable = value;
        }

        /// <summary>
        /// Returns the NPC wizard's visibility choice as a plain bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetNpcWizardEntityIsVisible(object wizard)
        {
            return ((NewNPCWizardForm)wizard).NewEntityIsVisible;
        }

        /// <summary>
        /// Calls InitialiseSkeleton on a Model and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitialiseModelSkeleton(object model)
        {
            ((Model)model).InitialiseSkeleton();
        }

        /// <summary>
        /// Reads ObjectPathName from a NewObjectWizardForm.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetObjectWizardPathName(object wizard)
        {
            return ((NewObjectWizardForm)wizard).ObjectPathName;
        }

        /// <summary>
        /// Calls the static EntityContainer.CreateInteractionEntity with the name and returns the
        /// created entity typed as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateInteractionEntityByName(object name)
        {
            return EntityContainer.CreateInteractionEntity((string)name);
        }

        /// <summary>
        /// The value is cast to RenderableEntity before it is assigned, so a wrong type throws and
        /// leaves the current Entity unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetConstructionEntity(object constructionData, object entity)
        {
            ((EntityConstructionData)constructionData).Entity = (RenderableEntity)entity;
        }

        /// <summary>
        /// Reads Geometry from an EntityDefinition.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDefinitionGeometry(object definition)
        {
            return ((EntityDefinition)definition).Geometry;
        }

        /// <summary>
        /// Returns the length in UTF-16 code units, for example 5 for "hello". A null string throws
        /// NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// Reads NewEntityDisplayName from a NewObjectWizardForm.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetObjectWizardDisplayName(object wizard)
        {
            return ((NewObjectWizardForm)wizard).NewEntityDisplayName;
        }

        /// <summary>
        /// Casts the entity to RenderableEntity and the child to Node, then calls AddChild. Both
        /// casts run before the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddChildToEntity(object entity, object child)
        {
            ((RenderableEntity)entity).AddChild((Node)child);
        }

        /// <summary>
        /// Reads NewEntityName from a NewBillboardWizardForm.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBillboardWizardEntityName(object wizard)
        {
            return ((NewBillboardWizardForm)wizard).NewEntityName;
        }

        /// <summary>
        /// Casts the entity to Entity and the value to EntityDefinition, then assigns Definition.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEntityDefinition(object entity, object definition)
        {
            ((Entity)entity).Definition = (EntityDefinition)definition;
        }

        /// <summary>
        /// Reads PathName from a CompiledBillboardFile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCompiledBillboardPathName(object billboardFile)
        {
            return ((CompiledBillboardFile)billboardFile).PathName;
        }

        /// <summary>
        /// Reads the display name typed into the billboard wizard.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBillboardWizardDisplayName(object wizard)
        {
            return ((NewBillboardWizardForm)wizard).NewEntityDisplayName;
        }

        /// <summary>
        /// Reads SelectedBillboardFile from the billboard wizard and returns it typed as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSelectedBillboardFile(object wizard)
        {
            return ((NewBillboardWizardForm)wizard).SelectedBillboardFile;
        }

        /// <summary>
        /// Reads SceneGraph from a World. The result has the type that SnapEntityDown casts its
        /// second argument to.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetWorldSceneGraph(object world)
        {
            return ((World)world).SceneGraph;
        }

        /// <summary>
        /// Reads Translation from a ToolCamera.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCameraTranslation(object camera)
        {
            return ((ToolCamera)camera).Translation;
        }

        /// <summary>
        /// Takes and returns float, so nothing is boxed. The three values reach
        /// Clipper.ClipValueWithOverflow unchanged and in the same order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static float ClipWithOverflow(float value, float minimum, float maximum)
        {
            return Clipper.ClipValueWithOverflow(value, minimum, maximum);
        }

        /// <summary>
        /// Casts the value to Vector3 and then assigns it to Rotation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEntityRotation(object entity, object rotation)
        {
            ((Entity)entity).Rotation = (Vector3)rotation;
        }

        /// <summary>
        /// Sets Distance on a ToolCamera from a float, without boxing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCameraDistance(object camera, float value)
        {
            ((ToolCamera)camera).Distance = value;
        }

        /// <summary>
        /// Casts the command to the ICommand interface, so any object that implements it is
        /// accepted, and then calls DoCommand.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExecuteManagedCommand(object commandManager, object command)
        {
            ((CommandManager)commandManager).DoCommand((ICommand)command);
        }

        /// <summary>
        /// Shows a modal box with only an OK button and blocks until it is dismissed, so the
        /// returned DialogResult is OK.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessage(object text)
        {
            return MessageBox.Show((string)text);
        }

        /// <summary>
        /// Casts both arguments and then calls the static AssignGeometryToRenderableEntity, reached
        /// without qualification from MainForm.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AssignGeometryToEntity(object entity, object geometryPath)
        {
            AssignGeometryToRenderableEntity((RenderableEntity)entity, (string)geometryPath);
        }

        /// <summary>
        /// Asks the static EntityContainer whether an entity with this name exists, without
        /// fetching it. GetEntityByName fetches it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DoesEntityExistByName(object name)
        {
            return EntityContainer.DoesEntityExist((string)name);
        }

        /// <summary>
        /// Reads NewEntityName from a NewSplineWizardForm.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSplineWizardEntityName(object wizard)
        {
            return ((NewSplineWizardForm)wizard).NewEntityName;
        }

        /// <summary>
        /// Calls Clear through the IReport interface, so any implementation of it can be passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearReport(object report)
        {
            ((IReport)report).Clear();
        }

        /// <summary>
        /// Reads CharacterFilePath from PlayerCharacterData. GetScenePlayerCharacterData returns an
        /// object of that type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPlayerCharacterFilePath(object playerData)
        {
            return ((PlayerCharacterData)playerData).CharacterFilePath;
        }

        /// <summary>
        /// String.EndsWith with one string argument compares with the current culture and is
        /// case-sensitive, so "Scene.XML" does not end with ".xml". A null suffix throws
        /// ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StringEndsWith(object text, object suffix)
        {
            return ((string)text).EndsWith((string)suffix);
        }

        /// <summary>
        /// Reads PlayerCharacterData from a SceneFile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetScenePlayerCharacterData(object sceneFile)
        {
            return ((SceneFile)sceneFile).PlayerCharacterData;
        }

        /// <summary>
        /// Path.Combine joins with the platform separator, so "Journeys" and "scene1" give
        /// "Journeys\scene1" on Windows. If the second part is rooted, such as "C:\x", it is
        /// returned alone. A null part throws ArgumentNullException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CombinePaths(object first, object second)
        {
            return System.IO.Path.Combine((string)first, (string)second);
        }

        /// <summary>
        /// Reads EnvironmentData from a SceneFile. GetEnvironmentFilePath takes an object of that
        /// type, so the two calls chain from a scene to its environment file path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSceneEnvironmentData(object sceneFile)
        {
            return ((SceneFile)sceneFile).EnvironmentData;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEnvironmentFilePath(object environmentData)
        {
            return ((EnvironmentData)environmentData).EnvironmentFilePath;
        }

        /// <summary>
        /// Reads LastAssetDirectory from the Settings instance passed in, not from a fixed static
        /// one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLastAssetDirectory(object settings)
        {
            return ((global::JalleNix.Properties.Settings)settings).LastAssetDirectory;
        }

        /// <summary>
        /// Assigns the menu to the control. Passing null removes any context menu the control had.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlContextMenuStrip(object control, object menu)
        {
            ((System.Windows.Forms.Control)control).ContextMenuStrip = (System.Windows.Forms.ContextMenuStrip)menu;
        }

        /// <summary>
        /// With recursive false, Directory.Delete throws IOException if the directory is not empty.
        /// A missing directory throws DirectoryNotFoundException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteDirectory(object path, bool recursive)
        {
            System.IO.Directory.Delete((string)path, recursive);
        }

        /// <summary>
        /// Directory.Exists does not throw. It returns false for null, malformed or inaccessible
        /// paths, as well as for missing ones.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object path)
        {
            return System.IO.Directory.Exists((string)path);
        }

        /// <summary>
        /// Returns a string[] typed as object. It holds only the immediate subdirectories, each
        /// prefixed with the given path, in no guaranteed order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSubdirectories(object path)
        {
            return System.IO.Directory.GetDirectories((string)path);
        }

        /// <summary>
        /// Reads Name from a Node.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNodeName(object node)
        {
            return ((Node)node).Name;
        }

        /// <summary>
        /// Reads CharacterChanged from a SceneSettingsForm.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetSceneSettingsCharacterChanged(object form)
        {
            return ((SceneSettingsForm)form).CharacterChanged;
        }

        /// <summary>
        /// Reads Name from a LearningJourneyFile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetJourneyName(object journey)
        {
            return ((LearningJourneyFile)journey).Name;
        }

        /// <summary>
        /// Reads Name from a LogicVariableData. The next getter reads VariableName from a
        /// VariableProperty, which is a different type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLogicVariableName(object variable)
        {
            return ((LogicVariableData)variable).Name;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPropertyVariableName(object property)
        {
            return ((VariableProperty)property).VariableName;
        }

        /// <summary>
        /// Returns the result of the static EntityContainer.GetEntity for the name, typed as
        /// object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEntityByName(object name)
        {
            return EntityContainer.GetEntity((string)name);
        }

        /// <summary>
        /// Takes no argument and reads the static ThemeManager.ProductName.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetThemeProductName()
        {
            return ThemeManager.ProductName;
        }

        /// <summary>
        /// Control.ProductName comes from the product attribute of the assembly that holds the
        /// control's type, so its value can differ from ThemeManager.ProductName.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControlProductName(object control)
        {
            return ((System.Windows.Forms.Control)control).ProductName;
        }

        /// <summary>
        /// Reads RelativePathName from a SceneInfo.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSceneInfoRelativePathName(object sceneInfo)
        {
            return ((SceneInfo)sceneInfo).RelativePathName;
        }

        /// <summary>
        /// Returns the AudioPackagePair member as it is, so repeated calls return the same object
        /// until that member is reassigned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAudioPackagePair()
        {
            return AudioPackagePair;
        }

        /// <summary>
        /// Returns the VideoPackagePair member as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetVideoPackagePair()
        {
            return VideoPackagePair;
        }

        /// <summary>
        /// Reads AreAdvancedFeaturesEnabled through the IFeatureSetManager interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetAdvancedFeaturesEnabled(object featureSetManager)
        {
            return ((IFeatureSetManager)featureSetManager).AreAdvancedFeaturesEnabled;
        }

        /// <summary>
        /// string.Format("{0} of {1}", 3, 7) gives "3 of 7". A {2} placeholder throws
        /// FormatException, because only two arguments are supplied.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object firstArgument, object secondArgument)
        {
            return string.Format((string)format, firstArgument, secondArgument);
        }

        /// <summary>
        /// With MessageBoxButtons.YesNo, the result is Yes or No, depending on the button the user
        /// presses.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult ShowMessageWithCaption(object text, object caption, System.Windows.Forms.MessageBoxButtons buttons)
        {
            return MessageBox.Show((string)text, (string)caption, buttons);
        }

        /// <summary>
        /// Returns the CommunicationLayoutPackagePair member as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCommunicationLayoutPackagePair()
        {
            return CommunicationLayoutPackagePair;
        }

        /// <summary>
        /// Casts the path and all nine package pairs, then passes them to SceneFile.Load by
        /// position, so the caller's argument order must match Load's parameter order. Any failed
        /// cast throws before Load runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LoadSceneFile(object pathName, object packagePair1, object packagePair2, object packagePair3, object packagePair4, object packagePair5,
            object packagePair6, object packagePair7, object packagePair8, object packagePair9)
        {
            return SceneFile.Load((string)pathName, (ResourcePackagePair)packagePair1, (ResourcePackagePair)packagePair2, (ResourcePackagePair)packagePair3,
                (ResourcePackagePair)packagePair4, (ResourcePackagePair)packagePair5, (ResourcePackagePair)packagePair6, (ResourcePackagePair)packagePair7,
                (ResourcePackagePair)packagePair8, (ResourcePackagePair)packagePair9);
        }

        /// <summary>
        /// Reads Name from a SceneFile. GetSceneFilePathName reads its PathName.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSceneFileName(object sceneFile)
        {
            return ((SceneFile)sceneFile).Name;
        }

        /// <summary>
        /// TreeNode.ExpandAll expands the node and every node beneath it, not just its direct
        /// children.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExpandAllTreeNodes(object treeNode)
        {
            ((TreeNode)treeNode).ExpandAll();
        }

        /// <summary>
        /// Returns the SceneGuid of a SceneFile as a Guid. GetSceneInfoGuid returns the SceneGuid
        /// of a SceneInfo, and AreGuidsEqual can compare the two without boxing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Guid GetSceneFileGuid(object sceneFile)
        {
            return ((SceneFile)sceneFile).SceneGuid;
        }

        /// <summary>
        /// Returns TreeView.SelectedNode, which is null when no node is selected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSelectedTreeNode(object treeView)
        {
            return ((System.Windows.Forms.TreeView)treeView).SelectedNode;
        }

        /// <summary>
        /// Compares the two Guids by value across all 128 bits.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AreGuidsEqual(Guid first, Guid second)
        {
            return first == second;
        }

        /// <summary>
        /// Reads PathName from a SceneFile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSceneFilePathName(object sceneFile)
        {
            return ((SceneFile)sceneFile).PathName;
        }

        /// <summary>
        /// Path.GetFileName drops the directory part, so "Scenes\forest.scene" gives
        /// "forest.scene".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFileNameOfPath(object path)
        {
            return Path.GetFileName((string)path);
        }

        /// <summary>
        /// Passing an owner window parents the box to that window, so it is modal to that window
        /// and shown in front of it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult ShowOwnedMessage(object owner, object text, object caption,
            System.Windows.Forms.MessageBoxButtons buttons)
        {
            return MessageBox.Show((IWin32Window)owner, (string)text, (string)caption, buttons);
        }

        /// <summary>
        /// Reads SceneGuid from a SceneInfo.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Guid GetSceneInfoGuid(object sceneInfo)
        {
            return ((SceneInfo)sceneInfo).SceneGuid;
        }

        /// <summary>
        /// Returns the result of Position.Clone typed as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ClonePosition(object position)
        {
            return ((Position)position).Clone();
        }

        /// <summary>
        /// Sets the Checked state of a ToolStripMenuItem.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMenuItemChecked(object menuItem, bool isChecked)
        {
            ((System.Windows.Forms.ToolStripMenuItem)menuItem).Checked = isChecked;
        }

        /// <summary>
        /// Casts the entity to RenderableEntity and the scene graph to SceneGraph, then returns the
        /// result of CollisionGeometryContainer.SnapDown typed as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SnapEntityDown(object entity, object sceneGraph)
        {
            return CollisionGeometryContainer.SnapDown((RenderableEntity)entity, (SceneGraph)sceneGraph);
        }

        /// <summary>
        /// Reads Translation from an Entity. The Rotation and Scale getters below read the other
        /// two transform properties the same way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEntityTranslation(object entity)
        {
            return ((Entity)entity).Translation;
        }

        /// <summary>
        /// Reads Y from a Position as a float, without boxing. The Z and X getters below work the
        /// same way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static float GetPositionY(object position)
        {
            return ((Position)position).Y;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static float GetPositionZ(object position)
        {
            return ((Position)position).Z;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEntityRotation(object entity)
        {
            return ((Entity)entity).Rotation;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEntityScale(object entity)
        {
            return ((Entity)entity).Scale;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static float GetPositionX(object position)
        {
            return ((Position)position).X;
        }

        /// <summary>
        /// The tag is stored without a cast, so any object, or null, can be attached to the node.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTreeNodeTag(object treeNode, object tag)
        {
            ((TreeNode)treeNode).Tag = tag;
        }

        /// <summary>
        /// TreeNode.Parent is null for a top-level node, so a walk up the tree stops there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTreeNodeParent(object treeNode)
        {
            return ((TreeNode)treeNode).Parent;
        }

        /// <summary>
        /// Sets TreeView.SelectedNode. Assigning null clears the selection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSelectedTreeNode(object treeView, object treeNode)
        {
            ((System.Windows.Forms.TreeView)treeView).SelectedNode = (TreeNode)treeNode;
        }

        /// <summary>
        /// In WinForms, disabling a control also disables every control it contains.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlEnabled(object control, bool enabled)
        {
            ((System.Windows.Forms.Control)control).Enabled = enabled;
        }

        /// <summary>
        /// The enumerator starts before the first node, so MoveEnumeratorNext must return true
        /// before the current node is read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTreeNodesEnumerator(object nodes)
        {
            return ((TreeNodeCollection)nodes).GetEnumerator();
        }

        /// <summary>
        /// Returns false once the enumerator has moved past the last element.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool MoveEnumeratorNext(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// Reads the static FileSystem.LastUsedJourneyDirectory and takes no argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLastUsedJourneyDirectory()
        {
            return FileSystem.LastUsedJourneyDirectory;
        }

        /// <summary>
        /// The first of four Settings getters that return a Guid directly. The HUD, loading screen
        /// and inventory getters below read the same instance in the same way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Guid GetCommunicationLayoutGuid(object settings)
        {
            return ((global::JalleNix.Properties.Settings)settings).CommunicationLayoutGuid;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Guid GetHudGuid(object settings)
        {
            return ((global::JalleNix.Properties.Settings)settings).HUDGuid;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Guid GetLoadingScreenGuid(object settings)
        {
            return ((global::JalleNix.Properties.Settings)settings).LoadingScreenGuid;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Guid GetInventoryGuid(object settings)
        {
            return ((global::JalleNix.Properties.Settings)settings).InventoryGuid;
        }

        /// <summary>
        /// Only the last extension is removed, so "Scenes\forest.v2.scene" gives "forest.v2".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFileNameOfPathWithoutExtension(object path)
        {
            return Path.GetFileNameWithoutExtension((string)path);
        }

        /// <summary>
        /// Casts the directory to string and assigns LastJourneyDirectory on the Settings instance
        /// passed in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLastJourneyDirectory(object settings, object directory)
        {
            ((global::JalleNix.Properties.Settings)settings).LastJourneyDirectory = (string)directory;
        }

        /// <summary>
        /// Returns the node's own Nodes collection, not a copy. AddTreeNode and
        /// GetTreeNodesEnumerator both take a collection of this type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTreeNodeChildren(object treeNode)
        {
            return ((TreeNode)treeNode).Nodes;
        }

        /// <summary>
        /// Casts the path to string and calls Save on the SceneFile with it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SaveSceneFile(object sceneFile, object pathName)
        {
            ((SceneFile)sceneFile).Save((string)pathName);
        }

        /// <summary>
        /// TreeNode.Remove detaches the node, together with its subtree, from whatever tree or
        /// parent holds it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveTreeNode(object treeNode)
        {
            ((TreeNode)treeNode).Remove();
        }

        /// <summary>
        /// Reads PlayerStartX as a float. The Y getter and setter below read and write PlayerStartY
        /// on the same type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static float GetPlayerStartX(object playerData)
        {
            return ((PlayerCharacterData)playerData).PlayerStartX;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static float GetPlayerStartY(object playerData)
        {
            return ((PlayerCharacterData)playerData).PlayerStartY;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPlayerStartY(object playerData, float value)
        {
            ((PlayerCharacterData)playerData).PlayerStartY = value;
        }

        /// <summary>
        /// Returns the control's Height in pixels.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetControlHeight(object control)
        {
            return ((System.Windows.Forms.Control)control).Height;
        }

        /// <summary>
        /// Reads IsDirty from a LearningJourneyFile. The next getter reads IsDirty from a
        /// SceneFile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsJourneyDirty(object journey)
        {
            return ((LearningJourneyFile)journey).IsDirty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsSceneFileDirty(object sceneFile)
        {
            return ((SceneFile)sceneFile).IsDirty;
        }

        /// <summary>
        /// TreeNodeCollection.Add(string) creates a node with that text and returns it typed as
        /// object, so the caller can tag it or add children to it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddTreeNode(object nodes, object text)
        {
            return ((TreeNodeCollection)nodes).Add((string)text);
        }

        /// <summary>
        /// Casts all three arguments and then calls the static
        /// SceneFileUpdater.UpdateEmbeddedHudsFromDatabase. Any failed cast throws before the
        /// update runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateSceneEmbeddedHuds(object sceneFile, object logicDatabase, object packagePair)
        {
            SceneFileUpdater.UpdateEmbeddedHudsFromDatabase((SceneFile)sceneFile, (LogicDatabase)logicDatabase, (ResourcePackagePair)packagePair);
        }
    }
}
