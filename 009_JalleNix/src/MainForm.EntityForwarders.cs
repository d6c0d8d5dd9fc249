/*
 * Static one-line forwarders for MainForm, each taking most of its arguments as object, casting
 * them to one concrete engine, file-data, wizard or Windows Forms type, and then reading a
 * property, assigning one, calling one method or converting a number. Every method carries
 * MethodImplOptions.NoInlining, so the JIT keeps each as a real call with its own stack frame
 * rather than folding it into the caller. No method keeps state of its own; the only shared object
 * reached is AssetManager.Instance, which GetAssetManager hands out and GetCompiledCharacter and
 * GetCompiledBillboard take back as their first argument. Many getters return object so their
 * result can be passed straight into a matching setter here, which casts it again. Because
 * parameters are object, a wrong type shows up only at run time as InvalidCastException, and a
 * null first argument whose member is used throws NullReferenceException.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;

using TalraTec;
using Dratavex.Theme;
using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Engine;
using Dratavex.Maths;
using Dratavex.Error;
using Dratavex.Resource;
using Dratavex.Asset;


namespace JalleNix
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : Dratavex.Theme.Form
	{
		/// <summary>
		/// Casts to World and calls IncrementUpdateCount; an argument that is not a World throws
		/// InvalidCastException before any count is touched.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void WorldIncrementUpdateCount(object world) { ((Dratavex.Engine.World)world).IncrementUpdateCount();  }

		/// <summary>
		/// Only a List&lt;string&gt; passes the cast; a string array, a List&lt;object&gt; or
		/// another IList throws InvalidCastException, and null throws NullReferenceException when
		/// Count is read.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int GetStringListCount(object list) { return ((System.Collections.Generic.List<string>)list).Count;  }

		/// <summary>
		/// Unlike most forwarders here, the logic context comes back already typed as
		/// LogicData.Context, so the caller needs no further cast.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Dratavex.IO.LogicData.Context GetSceneLogicContext(object sceneFile) { return ((Dratavex.IO.SceneFile)sceneFile).LogicContext;  }

		/// <summary>
		/// Reads the canvas centre stored on a SceneFile; its CanvasPoint result matches the
		/// parameter type of SetCanvasCentre, so the value can be passed straight on.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static TalraTec.CanvasPoint GetSceneCanvasCentre(object sceneFile) { return ((Dratavex.IO.SceneFile)sceneFile).CanvasCentre;  }

		/// <summary>
		/// Only the canvas is cast to TalraTec.Canvas; the CanvasPoint arrives already typed, so
		/// the cast on the first argument is the only point that can fail on type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetCanvasCentre(object canvas, TalraTec.CanvasPoint centre) { ((TalraTec.Canvas)canvas).Centre = centre;  }

		/// <summary>
		/// Returns the point of interest boxed as object; SetToolCameraPointOfInterest casts its
		/// position argument back to Position, so the two chain only when this property holds a
		/// Position.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetCameraDataPointOfInterest(object cameraData) { return ((Dratavex.IO.CameraData)cameraData).PointOfInterest;  }

		/// <summary>
		/// Both arguments are cast, the camera to ToolCamera and the position to
		/// Dratavex.Maths.Position, so any object that is not a Position fails the second cast with
		/// InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetToolCameraPointOfInterest(object camera, object position) { ((ToolCamera)camera).PointOfInterest = (Dratavex.Maths.Position)position;  }

		/// <summary>
		/// Reads the distance saved in CameraData, whereas GetToolCameraDistance reads the
		/// same-named value from the live ToolCamera.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static float GetCameraDataDistance(object cameraData) { return ((Dratavex.IO.CameraData)cameraData).Distance;  }

		/// <summary>
		/// Applies the + operator defined between Position and Direction and returns its result
		/// boxed; argument order matters, since the first must cast to Position and the second to
		/// Direction.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object AddPositionDirection(object position, object direction) { return (Dratavex.Maths.Position)position + (Dratavex.Maths.Direction)direction;  }

		/// <summary>
		/// Returns the camera's rotation angles as object with no cast on the result, leaving the
		/// caller to decide what type to treat them as.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetToolCameraRotationAngles(object camera) { return ((ToolCamera)camera).RotationAngles;  }

		/// <summary>
		/// Hands float values to Clipper.ClipValueToBounds; ClipDecimalToBounds reaches the
		/// same-named method with decimals, and the float parameter types here decide which one C#
		/// binds.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static float ClipFloatToBounds(float value, float lower, float upper) { return Dratavex.Utils.Clipper.ClipValueToBounds(value, lower, upper);  }

		/// <summary>
		/// Sets Control.Cursor; the cursor argument can be the result of any of the static cursor
		/// getters in this class or of GetControlCursor, all of which box a Cursor as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetControlCursor(object control, object cursor) { ((System.Windows.Forms.Control)control).Cursor = (System.Windows.Forms.Cursor)cursor;  }

		/// <summary>
		/// Returns the standard north-south resize cursor from Cursors, typed as object so it can
		/// go straight into SetControlCursor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetSizeNSCursor() { return System.Windows.Forms.Cursors.SizeNS;  }

		/// <summary>
		/// Returns the KeyStateInfo from KeyboardInfo.GetKeyState unchanged; the Keys value is
		/// passed through with no check here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static KeyStateInfo GetKeyboardKeyState(System.Windows.Forms.Keys key) { return KeyboardInfo.GetKeyState(key);  }

		/// <summary>
		/// Like the other cursor getters it takes no argument and only reads a static Cursors
		/// property, here NoMoveHoriz.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetNoMoveHorizCursor() { return System.Windows.Forms.Cursors.NoMoveHoriz;  }

		/// <summary>
		/// Toggles bounding-box drawing on a RenderableEntity; an Entity that is not renderable
		/// fails the cast with InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetRenderBoundingBox(object entity, bool render) { ((Dratavex.Engine.RenderableEntity)entity).RenderBoundingBox = render;  }

		/// <summary>
		/// Subscribes with +=, so calling this twice with the same delegate makes it run twice per
		/// move, and no method in this class removes it again. The handler must be a
		/// Dratavex.Engine.Entity.Move delegate; another delegate type with the same signature
		/// still fails the cast.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AddEntityMoveHandler(object entity, object handler) { ((Dratavex.Engine.Entity)entity).OnMove += (Dratavex.Engine.Entity.Move)handler;  }

		/// <summary>
		/// Returns the spline point's type enum directly, so the caller can compare or switch on it
		/// without unboxing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Dratavex.IO.SplinePointData.SplinePointType GetSplinePointType(object splinePoint) { return ((Dratavex.IO.SplinePointData)splinePoint).Type;  }

		/// <summary>
		/// Casts to SplineEntity, the engine entity, not to the SplineData used by the spline
		/// getters and setters further down; passing the data object fails the cast.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void TerminateSplineEntity(object spline) { ((Dratavex.Engine.SplineEntity)spline).Terminate();  }

		/// <summary>
		/// Returns the spline point's translation boxed as object, unlike GetSplinePointType which
		/// keeps its enum type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetSplinePointTranslation(object splinePoint) { return ((Dratavex.IO.SplinePointData)splinePoint).Translation;  }

		/// <summary>
		/// Returns the larger float via Math.Max: for 2.5f and 1f it gives 2.5f, and if either
		/// argument is NaN the result is NaN.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static float MaxFloat(float first, float second) { return System.Math.Max(first, second);  }

		/// <summary>
		/// Returns the trigger volume's name boxed as object, in the form StringsDiffer accepts.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetTriggerVolumeName(object triggerVolume) { return ((Dratavex.IO.TriggerVolumeData)triggerVolume).Name;  }

		/// <summary>
		/// Casts both to string and uses string inequality, which compares content ordinally rather
		/// than references: two separately built "a" strings give false, null against null gives
		/// false, and null against "" gives true.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool StringsDiffer(object first, object second) { return (string)first != (string)second;  }

		/// <summary>
		/// The explicit float-to-decimal cast keeps about seven significant digits, so 0.1f becomes
		/// 0.1m; NaN, infinity or a magnitude beyond decimal's range throws OverflowException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static decimal FloatToDecimal(float value) { return (decimal)value;  }

		/// <summary>
		/// Decimal counterpart of ClipFloatToBounds, handing the same three values to
		/// Clipper.ClipValueToBounds.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static decimal ClipDecimalToBounds(decimal value, decimal lower, decimal upper) { return Dratavex.Utils.Clipper.ClipValueToBounds(value, lower, upper);  }

		/// <summary>
		/// NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside the control's
		/// Minimum to Maximum range, so a value from FloatToDecimal may need ClipDecimalToBounds
		/// against those limits first.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetNumericUpDownValue(object control, decimal value) { ((System.Windows.Forms.NumericUpDown)control).Value = value;  }

		/// <summary>
		/// Casts to EntityConstructionData and calls Reset; GetConstructionEntityName reads from
		/// the same type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ResetEntityConstructionData(object data) { ((EntityConstructionData)data).Reset();  }

		/// <summary>
		/// Casts to World and calls Dispose; the reference the caller passed in is left as it was,
		/// since this method only disposes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DisposeWorld(object world) { ((Dratavex.Engine.World)world).Dispose();  }

		/// <summary>
		/// Only a ToolStripButton passes the cast; a ToolStripMenuItem from GetToolStripItemByKey
		/// fails it even though that type also has a Checked property.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetToolStripButtonChecked(object button, bool isChecked) { ((System.Windows.Forms.ToolStripButton)button).Checked = isChecked;  }

		/// <summary>
		/// Decimal's whole range fits inside float, so this explicit cast rounds to the nearest
		/// float, about seven significant digits, and does not throw.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static float DecimalToFloat(decimal value) { return (float)value;  }

		/// <summary>
		/// The entity is cast to the base Entity type, so any entity subtype is accepted, while the
		/// position must be a Position.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetEntityTranslation(object entity, object position) { ((Dratavex.Engine.Entity)entity).Translation = (Dratavex.Maths.Position)position;  }

		/// <summary>
		/// Returns the engine camera held inside a ToolCamera, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetEngineCamera(object camera) { return ((ToolCamera)camera).EngineCamera;  }

		/// <summary>
		/// Reads NumericUpDown.Value as decimal; DecimalToFloat turns such a value back into a
		/// float.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static decimal GetNumericUpDownValue(object control) { return ((System.Windows.Forms.NumericUpDown)control).Value;  }

		/// <summary>
		/// Returns the CanRedo flag of a CommandManager as a plain bool.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool GetCanRedo(object commandManager) { return ((Dratavex.Utils.CommandManager)commandManager).CanRedo;  }

		/// <summary>
		/// Reads BoundingRadius from a RenderableEntity; like SetRenderBoundingBox it rejects
		/// entities that are not renderable.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static float GetBoundingRadius(object entity) { return ((Dratavex.Engine.RenderableEntity)entity).BoundingRadius;  }

		/// <summary>
		/// Reads Distance from the ToolCamera itself, not from saved CameraData as
		/// GetCameraDataDistance does.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static float GetToolCameraDistance(object camera) { return ((ToolCamera)camera).Distance;  }

		/// <summary>
		/// Returns only the Y coordinate of the mouse event, in client coordinates of the control
		/// that raised it; GetMouseLocation returns both coordinates.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int GetMouseY(object args) { return ((System.Windows.Forms.MouseEventArgs)args).Y;  }

		/// <summary>
		/// Looks an item up by its Name key in a ToolStripItemCollection; when no item matches, the
		/// indexer returns null instead of throwing, so the result can be null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetToolStripItemByKey(object items, object key) { return ((System.Windows.Forms.ToolStripItemCollection)items)[(string)key];  }

		/// <summary>
		/// Passes the path and six ResourcePackagePair objects to LearningJourneyFile.Load in the
		/// order they arrive; swapping two pairs still casts but gives the loader a different
		/// package in that slot, and any pair that is not a ResourcePackagePair throws
		/// InvalidCastException before Load runs.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object LoadLearningJourneyFile(object path, object firstPair, object secondPair, object thirdPair, object fourthPair, object fifthPair, object sixthPair) { return Dratavex.IO.LearningJourneyFile.Load((string)path, (Dratavex.Resource.ResourcePackagePair)firstPair, (Dratavex.Resource.ResourcePackagePair)secondPair, (Dratavex.Resource.ResourcePackagePair)thirdPair, (Dratavex.Resource.ResourcePackagePair)fourthPair, (Dratavex.Resource.ResourcePackagePair)fifthPair, (Dratavex.Resource.ResourcePackagePair)sixthPair);  }

		/// <summary>
		/// Returns the wrapped exception or null when there is none, so repeated unwrapping ends at
		/// null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetInnerException(object exception) { return ((System.Exception)exception).InnerException;  }

		/// <summary>
		/// The args value must be an actual object[], so passing one bare value instead of an array
		/// throws InvalidCastException before LogFile.Add is called.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AddLogFileEntry(object format, object args) { Dratavex.Utils.LogFile.Add((string)format, (object[])args);  }

		/// <summary>
		/// Reads NewText from an UpdateStringForm; the object returned is what
		/// UpdateLogicVariableReferences and SetVariablePropertyName cast back to string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetUpdateStringNewText(object form) { return ((UpdateStringForm)form).NewText;  }

		/// <summary>
		/// Both names are cast to string, so a null name passes the cast and reaches
		/// UpdateVariableReferences as null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void UpdateLogicVariableReferences(object database, object oldName, object newName) { ((LogicDatabase)database).UpdateVariableReferences((string)oldName, (string)newName);  }

		/// <summary>
		/// Sets VariableName on a VariableProperty from a value cast to string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetVariablePropertyName(object property, object name) { ((VariableProperty)property).VariableName = (string)name;  }

		/// <summary>
		/// Uses char.IsDigit, which is true for every Unicode decimal digit, not only '0' to '9',
		/// so Arabic-Indic digits pass too.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool IsDigit(char character) { return char.IsDigit(character);  }

		/// <summary>
		/// Reads InteractionName from an InteractionProperty, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetInteractionName(object property) { return ((InteractionProperty)property).InteractionName;  }

		/// <summary>
		/// Writes the given flag as it is, so the same call both marks the scene dirty and clears
		/// the mark.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetSceneFileDirty(object sceneFile, bool isDirty) { ((Dratavex.IO.SceneFile)sceneFile).IsDirty = isDirty;  }

		/// <summary>
		/// Title and message are cast to string and the callback to IReportItemCallback; a null
		/// callback passes the cast and reaches AddError as null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AddReportError(object report, object title, object message, object callback) { ((Dratavex.Error.IReport)report).AddError((string)title, (string)message, (Dratavex.Error.IReportItemCallback)callback);  }

		/// <summary>
		/// Returns the control's client area size, which for a form excludes its borders and title
		/// bar.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.Size GetClientSize(object control) { return ((System.Windows.Forms.Control)control).ClientSize;  }

		/// <summary>
		/// Returns the mouse position as a Point in the client coordinates of the control that
		/// raised the event.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.Point GetMouseLocation(object args) { return ((System.Windows.Forms.MouseEventArgs)args).Location;  }

		/// <summary>
		/// MouseButtons is a flags enum, so the value returned can hold more than one button at
		/// once.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Windows.Forms.MouseButtons GetMouseButton(object args) { return ((System.Windows.Forms.MouseEventArgs)args).Button;  }

		/// <summary>
		/// Returns the control's current cursor boxed as object, so a caller can keep it and hand
		/// it back to SetControlCursor later.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetControlCursor(object control) { return ((System.Windows.Forms.Control)control).Cursor;  }

		/// <summary>
		/// Returns the standard hand cursor from Cursors as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetHandCursor() { return System.Windows.Forms.Cursors.Hand;  }

		/// <summary>
		/// Returns the standard east-west resize cursor from Cursors as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetSizeWECursor() { return System.Windows.Forms.Cursors.SizeWE;  }

		/// <summary>
		/// Returns Cursors.Default as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetDefaultCursor() { return System.Windows.Forms.Cursors.Default;  }

		/// <summary>
		/// Casts to SceneGraph and asks it to rebuild its octree in a single call.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RebuildSceneOctree(object sceneGraph) { ((Dratavex.Engine.SceneGraph)sceneGraph).RebuildOctree();  }

		/// <summary>
		/// Reads EntityName from an EntityConstructionData, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetConstructionEntityName(object data) { return ((EntityConstructionData)data).EntityName;  }

		/// <summary>
		/// Forwards to MainForm's own AssignModelToRenderableEntity after casting the entity to
		/// RenderableEntity and the path to string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AssignModel(object entity, object modelPath) { AssignModelToRenderableEntity((Dratavex.Engine.RenderableEntity)entity, (string)modelPath);  }

		/// <summary>
		/// Returns the Model of a RenderableEntity as object; GetModelBase casts such a value back
		/// to Model.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetRenderableModel(object entity) { return ((Dratavex.Engine.RenderableEntity)entity).Model;  }

		/// <summary>
		/// Reads Base from a Model; a null model throws NullReferenceException here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static float GetModelBase(object model) { return ((Dratavex.Engine.Model)model).Base;  }

		/// <summary>
		/// Returns the standard cross cursor from Cursors as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetCrossCursor() { return System.Windows.Forms.Cursors.Cross;  }

		/// <summary>
		/// Passes the amount straight to ToolCamera.Strafe with no scaling or clipping here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void StrafeCamera(object camera, float amount) { ((ToolCamera)camera).Strafe(amount);  }

		/// <summary>
		/// Same shape as StrafeCamera but calling ToolCamera.Raise, with the amount again passed
		/// unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RaiseCamera(object camera, float amount) { ((ToolCamera)camera).Raise(amount);  }

		/// <summary>
		/// Calls the protected ProcessDialogKey of a MainForm, which a static method of the same
		/// class may do on any MainForm instance; the bool says whether the key was handled.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool ProcessFormDialogKey(object form, System.Windows.Forms.Keys keyData) { return ((MainForm)form).ProcessDialogKey(keyData);  }

		/// <summary>
		/// Uses Clipper.ClipValueWithOverflow instead of ClipValueToBounds; they are separate
		/// Clipper methods, so this forwarder and ClipDecimalToBounds need not return the same
		/// value.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static decimal ClipDecimalWithOverflow(decimal value, decimal lower, decimal upper) { return Dratavex.Utils.Clipper.ClipValueWithOverflow(value, lower, upper);  }

		/// <summary>
		/// IEnumerator.Current only holds a meaningful element after MoveNext has returned true.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetEnumeratorCurrent(object enumerator) { return ((System.Collections.IEnumerator)enumerator).Current;  }

		/// <summary>
		/// Returns the scene's localised string table boxed as object, in the form EditLocaleString
		/// casts to LocalisedStringTable.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetSceneLocalisedStringTable(object sceneFile) { return ((Dratavex.IO.SceneFile)sceneFile).LocalisedStringTable;  }

		/// <summary>
		/// The first argument is cast to AssetManager, so the object from GetAssetManager fits
		/// here, and the path is cast to string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetCompiledCharacter(object assetManager, object path) { return ((AssetManager)assetManager).GetCompiledCharacter((string)path);  }

		/// <summary>
		/// Sets the definition's Model from a value cast to string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetEntityDefinitionModel(object definition, object model) { ((Dratavex.Engine.EntityDefinition)definition).Model = (string)model;  }

		/// <summary>
		/// Reads the display name entered on a NewNPCWizardForm, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetNPCWizardDisplayName(object wizard) { return ((NewNPCWizardForm)wizard).NewEntityDisplayName;  }

		/// <summary>
		/// Reads the collidable choice from a NewNPCWizardForm as a bool.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool GetNPCWizardIsCollidable(object wizard) { return ((NewNPCWizardForm)wizard).NewEntityIsCollidable;  }

		/// <summary>
		/// Reads the radar display setting from a NewNPCWizardForm, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetNPCWizardRadarDisplay(object wizard) { return ((NewNPCWizardForm)wizard).RadarDisplay;  }

		/// <summary>
		/// Reads the interaction distance from a NewNPCWizardForm as a float, the type
		/// SetCharacterInteractionDistance takes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static float GetNPCWizardInteractionDistance(object wizard) { return ((NewNPCWizardForm)wizard).NewEntityInteractionDistance;  }

		/// <summary>
		/// Returns Path.GetExtension of the path including its leading dot, such as ".obj" for
		/// "models/tree.obj"; a path with no extension gives an empty string and a null path gives
		/// null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetFileExtension(object path) { return System.IO.Path.GetExtension((string)path);  }

		/// <summary>
		/// Loads through the static CharacterFile.Load and returns the result boxed;
		/// GetIdleAnimation casts such a value to CharacterFile.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object LoadCharacterFile(object path) { return Dratavex.IO.CharacterFile.Load((string)path);  }

		/// <summary>
		/// Loads through the static ObjectFile.Load; GetObjectMainModelFileName casts its argument
		/// to ObjectFile.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object LoadObjectFile(object path) { return Dratavex.IO.ObjectFile.Load((string)path);  }

		/// <summary>
		/// Reads MainModelFileName from an ObjectFile, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetObjectMainModelFileName(object objectFile) { return ((Dratavex.IO.ObjectFile)objectFile).MainModelFileName;  }

		/// <summary>
		/// Reads the collectable choice from a NewObjectWizardForm as a bool.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool GetObjectWizardIsCollectable(object wizard) { return ((NewObjectWizardForm)wizard).NewEntityIsCollectable;  }

		/// <summary>
		/// Object-wizard counterpart of GetNPCWizardRadarDisplay, cast to NewObjectWizardForm
		/// instead.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetObjectWizardRadarDisplay(object wizard) { return ((NewObjectWizardForm)wizard).RadarDisplay;  }

		/// <summary>
		/// Object-wizard counterpart of GetNPCWizardInteractionDistance, returning a float.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static float GetObjectWizardInteractionDistance(object wizard) { return ((NewObjectWizardForm)wizard).NewEntityInteractionDistance;  }

		/// <summary>
		/// The entity must be a BillboardEntity and the value a Billboard; either cast can throw
		/// InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetBillboard(object entity, object billboard) { ((Dratavex.Engine.BillboardEntity)entity).Billboard = (Dratavex.Engine.Billboard)billboard;  }

		/// <summary>
		/// Returns the trigger volume data held by a NewTriggerVolumeWizardForm;
		/// GetTriggerVolumeShape and GetTriggerVolumeName both cast to TriggerVolumeData.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetWizardTriggerVolumeData(object wizard) { return ((NewTriggerVolumeWizardForm)wizard).TriggerVolumeData;  }

		/// <summary>
		/// Returns the shape enum already typed, so no unboxing is needed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Dratavex.IO.TriggerVolumeData.TriggerVolumeShape GetTriggerVolumeShape(object triggerVolume) { return ((Dratavex.IO.TriggerVolumeData)triggerVolume).Shape;  }

		/// <summary>
		/// Reads NewEntityName from a NewCameraWizardForm, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetCameraWizardEntityName(object wizard) { return ((NewCameraWizardForm)wizard).NewEntityName;  }

		/// <summary>
		/// Calls the static EntityContainer.CreateSplineEntity with the name cast to string and
		/// returns the result boxed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CreateSplineEntity(object name) { return Dratavex.Engine.EntityContainer.CreateSplineEntity((string)name);  }

		/// <summary>
		/// Rotation angles here must be a Vector3, whereas the camera point of interest setter
		/// takes a Position.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetSplineRotationAngles(object splineData, object angles) { ((Dratavex.IO.SplineData)splineData).RotationAngles = (Dratavex.Maths.Vector3)angles;  }

		/// <summary>
		/// Returns the spline's scale boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetSplineScale(object splineData) { return ((Dratavex.IO.SplineData)splineData).Scale;  }

		/// <summary>
		/// Calls Clone on a Vector3 and returns the result boxed; it goes into SetSplineScale or
		/// SetSplineRotationAngles only if Clone returns a Vector3.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CloneVector(object vector) { return ((Dratavex.Maths.Vector3)vector).Clone();  }

		/// <summary>
		/// Sets the spline's scale from a value that must be a Vector3.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetSplineScale(object splineData, object scale) { ((Dratavex.IO.SplineData)splineData).Scale = (Dratavex.Maths.Vector3)scale;  }

		/// <summary>
		/// Returns the spline's translation boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetSplineTranslation(object splineData) { return ((Dratavex.IO.SplineData)splineData).Translation;  }

		/// <summary>
		/// Reads RadarDisplay from NPCData, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetNPCRadarDisplay(object npcData) { return ((Dratavex.IO.NPCData)npcData).RadarDisplay;  }

		/// <summary>
		/// Reads InteractionDistance from NPCData as a float.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static float GetNPCInteractionDistance(object npcData) { return ((Dratavex.IO.NPCData)npcData).InteractionDistance;  }

		/// <summary>
		/// Reads Scale from NPCData, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetNPCScale(object npcData) { return ((Dratavex.IO.NPCData)npcData).Scale;  }

		/// <summary>
		/// Reads RotationAngles from NPCData, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetNPCRotationAngles(object npcData) { return ((Dratavex.IO.NPCData)npcData).RotationAngles;  }

		/// <summary>
		/// Sets InteractionDistance on a SelrovelCharacterData; the float from
		/// GetNPCInteractionDistance or the wizard getters has the matching type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetCharacterInteractionDistance(object characterData, float distance) { ((Dratavex.IO.SelrovelCharacterData)characterData).InteractionDistance = distance;  }

		/// <summary>
		/// Reads CharacterFilePath from a SelrovelCharacterData, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetCharacterFilePath(object characterData) { return ((Dratavex.IO.SelrovelCharacterData)characterData).CharacterFilePath;  }

		/// <summary>
		/// Returns the current locale Guid of a LearningJourneyFile, the type EditLocaleString
		/// takes as its locale argument.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Guid GetCurrentLocaleGuid(object journeyFile) { return ((Dratavex.IO.LearningJourneyFile)journeyFile).CurrentLocaleGuid;  }

		/// <summary>
		/// Writes the collidable flag on NPCData; GetNPCWizardIsCollidable returns a bool of
		/// matching type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetNPCIsCollidable(object npcData, bool isCollidable) { ((Dratavex.IO.NPCData)npcData).IsCollidable = isCollidable;  }

		/// <summary>
		/// Reads CharacterFilePath from NPCData rather than from SelrovelCharacterData, which has
		/// its own getter above.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetNPCCharacterFilePath(object npcData) { return ((Dratavex.IO.NPCData)npcData).CharacterFilePath;  }

		/// <summary>
		/// Reads GeometryPathName from a CompiledCharacterFile, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetCompiledCharacterGeometryPath(object compiledCharacter) { return ((Dratavex.IO.CompiledCharacterFile)compiledCharacter).GeometryPathName;  }

		/// <summary>
		/// Renames through the static EntityContainer.RenameEntity instead of a setter on the
		/// entity, with the new name cast to string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RenameEntity(object entity, object newName) { Dratavex.Engine.EntityContainer.RenameEntity((Dratavex.Engine.Entity)entity, (string)newName);  }

		/// <summary>
		/// Picks the string by string Guid and locale Guid in that order; both are Guid, so
		/// swapping them compiles and edits a different entry or none.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void EditLocaleString(object stringTable, System.Guid stringGuid, System.Guid localeGuid, object text) { ((Dratavex.IO.LocalisedStringTable)stringTable).EditLocaleString(stringGuid, localeGuid, (string)text);  }

		/// <summary>
		/// Sets the display-name string Guid on a SelrovelCharacterData; GetNPCDisplayNameGuid
		/// returns a Guid of matching type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetCharacterDisplayNameGuid(object characterData, System.Guid guid) { ((Dratavex.IO.SelrovelCharacterData)characterData).DisplayNameStringGuid = guid;  }

		/// <summary>
		/// Reads IsVisible from a SelrovelCharacterData as a bool.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool GetCharacterIsVisible(object characterData) { return ((Dratavex.IO.SelrovelCharacterData)characterData).IsVisible;  }

		/// <summary>
		/// Reads the display-name string Guid from NPCData.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Guid GetNPCDisplayNameGuid(object npcData) { return ((Dratavex.IO.NPCData)npcData).DisplayNameStringGuid;  }

		/// <summary>
		/// Reads IdleAnimation from a CharacterFile, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetIdleAnimation(object characterFile) { return ((Dratavex.IO.CharacterFile)characterFile).IdleAnimation;  }

		/// <summary>
		/// Object-wizard counterpart of GetCameraWizardEntityName, cast to NewObjectWizardForm.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetObjectWizardEntityName(object wizard) { return ((NewObjectWizardForm)wizard).NewEntityName;  }

		/// <summary>
		/// Reads ObjectFilePath from ObjectData, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetObjectFilePath(object objectData) { return ((Dratavex.IO.ObjectData)objectData).ObjectFilePath;  }

		/// <summary>
		/// Reads the inventory description entered on a NewObjectWizardForm, boxed as object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetObjectWizardInventoryDescription(object wizard) { return ((NewObjectWizardForm)wizard).NewEntityInventoryDescription;  }

		/// <summary>
		/// Reads the visibility choice from a NewObjectWizardForm as a bool, the type
		/// SetObjectIsVisible takes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool GetObjectWizardIsVisible(object wizard) { return ((NewObjectWizardForm)wizard).NewEntityIsVisible;  }

		/// <summary>
		/// Writes IsVisible on ObjectData with the given flag.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetObjectIsVisible(object objectData, bool isVisible) { ((Dratavex.IO.ObjectData)objectData).IsVisible = isVisible;  }

		/// <summary>
		/// Reads the static AssetManager.Instance and boxes it; GetCompiledCharacter and
		/// GetCompiledBillboard cast their first argument back to AssetManager.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetAssetManager() { return AssetManager.Instance;  }

		/// <summary>
		/// Asks the AssetManager for a compiled billboard by path, with the path cast to string and
		/// the result returned boxed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetCompiledBillboard(object assetManager, object path) { return ((AssetManager)assetManager).GetCompiledBillboard((string)path);  }
	}
}
