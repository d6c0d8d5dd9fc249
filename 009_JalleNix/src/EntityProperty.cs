using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;

using Dratavex.Resource;
using Dratavex.Utils;
using Dratavex.IO;


namespace JalleNix
{
	/// <summary>
	/// The entity property.
	/// </summary>
	[Serializable]
	public class EntityProperty : Dratavex.IO.NodeProperty
	{
		#region Delegates

		/// <summary>
		/// Triggers when the entity name has changed.
		/// </summary>
		/// <param name="newEntityName"></param>
		public delegate void EntityNameChanged(string newEntityName);

		#endregion Delegates

		#region Events

		/// <summary>
		/// Not serialized, so handlers attached before saving are gone after the property is
		/// deserialized.
		/// </summary>
		[NonSerialized]
		private EntityNameChanged onEntityNameChanged;

		/// <summary>
		/// Triggers when the entity name has changed.
		/// </summary>
		public event EntityNameChanged OnEntityNameChanged
		{
			add { onEntityNameChanged += value; }
			remove { onEntityNameChanged -= value; }
		}

		#endregion Events

		#region Fields

		private string entityName;
		private List<AllowedType/*Allowed Types that can be collected under this entity.*/> allowedTypes;
		private string videoEntityVideoID = "";

		#endregion Fields


		/// <summary>
		/// Entity Property. Parse in the name of the property and a list
		/// of allowed types for this entity property.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="allowedTypes"></param>
		public EntityProperty(string name, List<AllowedType> allowedTypes) : base(name, "Entity", false)
		{
			// "{None}" is the unassigned marker; RemoveDeadReferences writes the same string back
			// when a reference is gone.
			entityName = "{None}";
			this.allowedTypes = allowedTypes;
		}


		#region Validator Functions

		/// <summary>
		/// Gets the assigned entity type.
		/// </summary>
		/// <param name="sceneFile"></param>
		/// <param name="entityProperty"></param>
		/// <returns></returns>
		public static AllowedType GetEntityType(SceneFile sceneFile, EntityProperty entityProperty)
		{
			// Check if we have a Camera
			if (IsEntityACamera(sceneFile, entityProperty))
			{
				// Check if its a player camera
				if (IsCameraAPlayerCamera(entityProperty))
					return AllowedType.PlayerCamera;

				// Just a camera
				return AllowedType.Camera;
			}
			else if (IsEntityACharacter(sceneFile, entityProperty))
			{
				// Check if its the player
				if (IsPlayerCharacter(entityProperty))
					return AllowedType.PlayerEntity;
				else if (IsEntityASelrovelCharacter(sceneFile, entityProperty))
					return AllowedType.SelrovelCharacter;

				// Just an NPC
				return AllowedType.NPC;
			}
			else if (IsEntityAMarker(sceneFile, entityProperty))
				return AllowedType.Marker;
			else if (IsEntityATriggerVolume(sceneFile, entityProperty))
				return AllowedType.TriggerVolume;
			else if (IsEntityAObject(sceneFile, entityProperty))
			{
				// Safe to index: IsEntityAObject has just confirmed the key exists.
				var obj = sceneFile.ObjectData[entityProperty.EntityName];
				// Collectable is tested first, so a collectable video or vertex-animated object is
				// still reported as CollectableObject.
				if (obj.IsCollectable) return AllowedType.CollectableObject;
				if (IsVideoObject(obj))
					return AllowedType.VideoObject;
				if (IsVertexAnimatedObject(obj))
					return AllowedType.VertexAnimationObject;

				return AllowedType.Object;
			}
			else if (IsEntityABillboard(sceneFile, entityProperty))
				return AllowedType.Billboard;
			else if (IsEntityASpline(sceneFile, entityProperty))
				return AllowedType.Spline;

			// A name found in no collection, "{None}" included, falls back to Object rather than
			// failing.
			return AllowedType.Object;
		}

		private static bool IsEntityACamera(SceneFile sceneFile, EntityProperty entityProperty)
		{
			if (sceneFile.CameraData.ContainsKey(entityProperty.EntityName))
				return true;

			return false;
		}

		private static bool IsCameraAPlayerCamera(EntityProperty entityProperty)
		{
			// Player cameras are recognised by these fixed names, which RemoveDeadReferences also
			// keeps alive; both lists must change together.
			if (entityProperty.EntityName == "3rd Person Player Camera" ||
				entityProperty.EntityName == "1st Person Player Camera")
				return true;

			return false;
		}
		

		private static bool IsEntityACharacter(SceneFile sceneFile, EntityProperty entityProperty)
		{
			if (sceneFile.NPCData.ContainsKey(entityProperty.EntityName))
				return true;

			return false;
		}

		private static bool IsEntityASelrovelCharacter(SceneFile sceneFile, EntityProperty entityProperty)
		{
			if (sceneFile.SelrovelCharacterData.ContainsKey(entityProperty.EntityName))
				return true;

			return false;
		}

		private static bool IsPlayerCharacter(EntityProperty entityProperty)
		{
			// "Player" is tested before the Selrovel lookup, so that name wins even if it is also
			// in SelrovelCharacterData.
			if (entityProperty.EntityName == "Player")
				return true;

			return false;
		}
		
		private static bool IsEntityAMarker(SceneFile sceneFile, EntityProperty entityProperty)
		{
			if (sceneFile.MarkerData.ContainsKey(entityProperty.EntityName))
				return true;

			return false;
		}

		private static bool IsEntityATriggerVolume(SceneFile sceneFile, EntityProperty entityProperty)
		{
			if (sceneFile.TriggerVolumeData.ContainsKey(entityProperty.EntityName))
				return true;

			return false;
		}

		private static bool IsEntityAObject(SceneFile sceneFile, EntityProperty entityProperty)
		{
			if (sceneFile.ObjectData.ContainsKey(entityProperty.EntityName))
				return true;

			return false;
		}

		private static bool IsEntityABillboard(SceneFile sceneFile, EntityProperty entityProperty)
		{
			if (sceneFile.BillboardData.ContainsKey(entityProperty.EntityName))
				return true;

			return false;
		}
		
		private static bool IsVideoObject(ObjectData objectData)
		{
			return AssetManager.Instance.IsVideoObject(objectData.ObjectFilePath);
		}
		private static bool IsVertexAnimatedObject(ObjectData objectData)
		{
			return AssetManager.Instance.IsVertexAnimatedObject(objectData.ObjectFilePath);
		}

		private static bool IsEntityASpline(SceneFile sceneFile, EntityProperty entityProperty)
		{
			if (sceneFile.SplineData.ContainsKey(entityProperty.EntityName))
				return true;

			return false;
		}

		#endregion Validator Functions


		#region Properties


		/// <summary>
		/// The assigned entity name.
		/// </summary>
		public string EntityName
		{
			get { return entityName; }
			set
			{
				// Listeners are notified on every assignment, even when the value does not change.
				entityName = value;

				if (onEntityNameChanged != null)
					onEntityNameChanged(value);
			}
		}
		public string PublishableEntityName
		{
			get
			{
				// Controllable cameras are published with a "CameraEntity" suffix, e.g. "Cam1"
				// becomes "Cam1CameraEntity"; every other name, including missing ones, passes
				// through unchanged.
				if (MainForm.CurrentSceneFile.CameraData.ContainsKey(entityName))
				{
					if(MainForm.CurrentSceneFile.CameraData[entityName].Type == Dratavex.IO.CameraData.CameraType.User)
						return string.Format("{0}CameraEntity", entityName);
				}

				return entityName;
			}
		}
		/// <summary>
		/// The allowed types that can be associated with this entity property.
		/// </summary>
		public List<AllowedType> AllowedTypes
		{
			get { return allowedTypes; }
			set { allowedTypes = value; }
		}

		#endregion Properties


		#region Functions


		/// <summary>
		/// Brings up the property form (the dialog).
		/// </summary>
		/// <returns>Returns the dialog return</returns>
		public override DialogResult Edit()
		{
			using (EntityPropertyForm form = new EntityPropertyForm(this))
				return form.ShowDialog();
		}


		/// <summary>
		/// Removes all referenced properties that have no existent references in the SceneFileData
		/// </summary>
		public override void RemoveDeadReferences()
		{
			// Checks against whichever scene is current in the main form, not a scene passed in.
			SceneFile sceneFile = MainForm.CurrentSceneFile;

			// No file loaded. Probably shouldn't happen.
			if (sceneFile == null) return;

			#region Player, Objects and Billboards

			// The fixed player names are kept even when no collection holds them, so they are
			// never cleared to "{None}".
			if (entityName == "Player" ||
				entityName == "1st Person Player Camera" ||
				entityName == "3rd Person Player Camera" ||
				sceneFile.ObjectData.ContainsKey(entityName) ||
				sceneFile.BillboardData.ContainsKey(entityName))
				return;

			#endregion Player, Objects and Billboards

			#region NPCs

			if (sceneFile.NPCData.ContainsKey(entityName))
				return;

			#endregion NPCs

			#region Selrovel Characters

			if (sceneFile.SelrovelCharacterData.ContainsKey(entityName))
				return;

			#endregion Selrovel Characters

			#region Markers

			if (sceneFile.MarkerData.ContainsKey(entityName))
				return;

			#endregion Markers

			#region Spline

			if (sceneFile.SplineData.ContainsKey(entityName))
				return;

			#endregion Spline

			#region Cameras

			if (sceneFile.CameraData.ContainsKey(entityName))
				return;

			#endregion Cameras

			#region Trigger Volumes

			if (sceneFile.TriggerVolumeData.ContainsKey(entityName))
				return;

			#endregion Trigger Volumes

			// Nothing references this entity any more.
			entityName = "{None}";
		}


		/// <summary>
		/// Represents current state as a string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return entityName;
		}

		public string VideoID
		{
			get { return videoEntityVideoID; }
			set { videoEntityVideoID = value; }
		}

		#endregion Functions

		public enum AllowedType
		{
			Camera,
			CollectableObject,
			Marker,
			Spline,
			NPC,
			SelrovelCharacter,
			Object,
			Billboard,
			VideoObject,
			PlayerCamera,
			PlayerEntity,
			VertexAnimationObject,
			TriggerVolume
		};
	}
}
