/*
 * Holds one character's data as a fixed record: file names for the model, geometry, thumbnail and
 * animations, a description, raw thumbnail bytes, and lower/upper float pairs for movement rates
 * and speeds. The constructor copies each argument into a private field, and the read-only
 * properties return those fields unchanged. Nothing is computed, defaulted or checked, so null
 * strings and any float values are kept exactly as given. The class is marked [Serializable] and
 * has no custom serialization logic, so its stored form is just its private fields.
 */
using System;

namespace Dratavex.IO
{
	/// <summary>
	/// With no ISerializable implementation, runtime formatters such as BinaryFormatter write each
	/// private field under its field name. Renaming, removing or retyping a field therefore changes
	/// the stored layout.
	/// </summary>
	[Serializable]
	class CharacterDataV1
	{
		// constructors
		public CharacterDataV1(string name, string mainModelFileName, string geometryFileName, string description, byte[] thumbnailData, string thumbnail2Filename, string idleAnimation, string walkAnimation, string turnLeftAnimation, string turnRightAnimation, string runAnimation, string backstepAnimation, string stepAnimation, string pickupAnimation, string putdownAnimation, float lowerAccelerationRate, float upperAccelerationRate, float lowerDecelerationRate, float upperDecelerationRate, float lowerAngularAccelerationRate, float upperAngularAccelerationRate, float lowerAngularDecelerationRate, float upperAngularDecelerationRate, float lowerWalkSpeed, float upperWalkSpeed, float lowerRunSpeed, float upperRunSpeed, float lowerBackstepSpeed, float upperBackstepSpeed, float lowerSidestepSpeed, float upperSidestepSpeed, float lowerTurnSpeed, float upperTurnSpeed, float lowerMovementAnimationSpeed, float upperMovementAnimationSpeed)
		{
			// The 35 arguments are matched by position only, and many share a type. Two string or
			// float arguments swapped at a call site still compile and land in each other's
			// fields.
			this.name = name;
			this.mainModelFileName = mainModelFileName;
			this.geometryFileName = geometryFileName;
			this.description = description;
			// The array reference is stored as is, not copied, so later writes by the caller into
			// that array show through ThumbnailData.
			this.thumbnailData = thumbnailData;
			this.thumbnail2Filename = thumbnail2Filename;

			// The nine animation names are stored as passed, with no check that any of them is
			// non-null or non-empty.
			this.idleAnimation = idleAnimation;
			this.walkAnimation = walkAnimation;
			this.turnLeftAnimation = turnLeftAnimation;
			this.turnRightAnimation = turnRightAnimation;
			this.runAnimation = runAnimation;
			this.backstepAnimation = backstepAnimation;
			this.stepAnimation = stepAnimation;
			this.pickupAnimation = pickupAnimation;
			this.putdownAnimation = putdownAnimation;

			// Rates come in lower/upper pairs, and no check makes lower at most upper. For
			// example, passing 5 and 2 stores LowerAccelerationRate 5 and UpperAccelerationRate 2.
			this.lowerAccelerationRate = lowerAccelerationRate;
			this.upperAccelerationRate = upperAccelerationRate;
			this.lowerDecelerationRate = lowerDecelerationRate;
			this.upperDecelerationRate = upperDecelerationRate;
			this.lowerAngularAccelerationRate = lowerAngularAccelerationRate;
			this.upperAngularAccelerationRate = upperAngularAccelerationRate;
			this.lowerAngularDecelerationRate = lowerAngularDecelerationRate;
			this.upperAngularDecelerationRate = upperAngularDecelerationRate;

			// Speeds follow the same pairing, six lower/upper pairs, each kept exactly as passed,
			// including zero, negative or NaN values.
			this.lowerWalkSpeed = lowerWalkSpeed;
			this.upperWalkSpeed = upperWalkSpeed;
			this.lowerRunSpeed = lowerRunSpeed;
			this.upperRunSpeed = upperRunSpeed;
			this.lowerBackstepSpeed = lowerBackstepSpeed;
			this.upperBackstepSpeed = upperBackstepSpeed;
			this.lowerSidestepSpeed = lowerSidestepSpeed;
			this.upperSidestepSpeed = upperSidestepSpeed;
			this.lowerTurnSpeed = lowerTurnSpeed;
			this.upperTurnSpeed = upperTurnSpeed;
			this.lowerMovementAnimationSpeed = lowerMovementAnimationSpeed;
			this.upperMovementAnimationSpeed = upperMovementAnimationSpeed;
		}

		// properties
		public string Name { get { return this.name; } }
		public string MainModelFileName { get { return this.mainModelFileName; } }
		public string GeometryFileName { get { return this.geometryFileName; } }
		public string Description { get { return this.description; } }
		/// <summary>
		/// Returns the stored array itself, so a caller that writes into it changes this object's
		/// thumbnail bytes too.
		/// </summary>
		public byte[] ThumbnailData { get { return this.thumbnailData; } }
		public string Thumbnail2Filename { get { return this.thumbnail2Filename; } }

		/// <summary>
		/// No property has a setter, so after construction only the contents of the thumbnail array
		/// can change through this type.
		/// </summary>
		public string IdleAnimation { get { return this.idleAnimation; } }
		public string WalkAnimation { get { return this.walkAnimation; } }
		public string TurnLeftAnimation { get { return this.turnLeftAnimation; } }
		public string TurnRightAnimation { get { return this.turnRightAnimation; } }
		public string RunAnimation { get { return this.runAnimation; } }
		public string BackstepAnimation { get { return this.backstepAnimation; } }
		public string StepAnimation { get { return this.stepAnimation; } }
		public string PickupAnimation { get { return this.pickupAnimation; } }
		public string PutdownAnimation { get { return this.putdownAnimation; } }

		/// <summary>
		/// The eight rate getters return their fields in the same lower/upper order as the
		/// constructor's parameters.
		/// </summary>
		public float LowerAccelerationRate { get { return this.lowerAccelerationRate; } }
		public float UpperAccelerationRate { get { return this.upperAccelerationRate; } }
		public float LowerDecelerationRate { get { return this.lowerDecelerationRate; } }
		public float UpperDecelerationRate { get { return this.upperDecelerationRate; } }
		public float LowerAngularAccelerationRate { get { return this.lowerAngularAccelerationRate; } }
		public float UpperAngularAccelerationRate { get { return this.upperAngularAccelerationRate; } }
		public float LowerAngularDecelerationRate { get { return this.lowerAngularDecelerationRate; } }
		public float UpperAngularDecelerationRate { get { return this.upperAngularDecelerationRate; } }

		/// <summary>
		/// The twelve speed getters follow the constructor's order too; keep the three lists
		/// aligned when adding a pair.
		/// </summary>
		public float LowerWalkSpeed { get { return this.lowerWalkSpeed; } }
		public float UpperWalkSpeed { get { return this.upperWalkSpeed; } }
		public float LowerRunSpeed { get { return this.lowerRunSpeed; } }
		public float UpperRunSpeed { get { return this.upperRunSpeed; } }
		public float LowerBackstepSpeed { get { return this.lowerBackstepSpeed; } }
		public float UpperBackstepSpeed { get { return this.upperBackstepSpeed; } }
		public float LowerSidestepSpeed { get { return this.lowerSidestepSpeed; } }
		public float UpperSidestepSpeed { get { return this.upperSidestepSpeed; } }
		public float LowerTurnSpeed { get { return this.lowerTurnSpeed; } }
		public float UpperTurnSpeed { get { return this.upperTurnSpeed; } }
		public float LowerMovementAnimationSpeed { get { return this.lowerMovementAnimationSpeed; } }
		public float UpperMovementAnimationSpeed { get { return this.upperMovementAnimationSpeed; } }

		// member variables
		private string name;
		/// <summary>
		/// Serialization records these private fields, not the properties, so they define the
		/// stored form.
		/// </summary>
		private string mainModelFileName;
		private string geometryFileName;
		private string description;
		private byte[] thumbnailData;
		private string thumbnail2Filename;

		private string idleAnimation;
		private string walkAnimation;
		private string turnLeftAnimation;
		private string turnRightAnimation;
		private string runAnimation;
		private string backstepAnimation;
		private string stepAnimation;
		private string pickupAnimation;
		private string putdownAnimation;

		/// <summary>
		/// The angular rates are separate fields from the linear rates above, so each of the eight
		/// values is read on its own.
		/// </summary>
		private float lowerAccelerationRate;
		private float upperAccelerationRate;
		private float lowerDecelerationRate;
		private float upperDecelerationRate;
		private float lowerAngularAccelerationRate;
		private float upperAngularAccelerationRate;
		private float lowerAngularDecelerationRate;
		private float upperAngularDecelerationRate;

		private float lowerWalkSpeed;
		private float upperWalkSpeed;
		private float lowerRunSpeed;
		private float upperRunSpeed;
		private float lowerBackstepSpeed;
		private float upperBackstepSpeed;
		private float lowerSidestepSpeed;
		private float upperSidestepSpeed;
		private float lowerTurnSpeed;
		private float upperTurnSpeed;
		private float lowerMovementAnimationSpeed;
		/// <summary>
		/// This is the last of twenty float fields. A field added without [OptionalField] can make
		/// data stored before the addition fail to deserialize.
		/// </summary>
		private float upperMovementAnimationSpeed;
	}
}
