/*
 * Saves and loads a character's description, model and thumbnail references, named animations and
 * lower/upper movement values as a stream of three BinaryFormatter objects. Save writes a string
 * identifier, then a uint version, then one CharacterDataV1 object holding every field, in that
 * order. Load reads the same three objects back in the same order. It rejects a wrong identifier
 * or a version below the current one, then copies the data object's properties onto a new
 * instance. A nested SerializationBinder limits which type name the loader will resolve, and the
 * properties are plain storage shared by both paths.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace Dratavex.IO
{
    /// <summary>
    /// Holds the character settings in memory between Load and Save. The path given to the
    /// constructor is passed to DataFile, and Save later writes to the base class's FilePath and
    /// clears its IsDirty flag.
    /// </summary>
    public class CharacterFile : DataFile
    {
        // File ID and Version
        private static string FileID = "CharacterFile";
        /// <summary>
        /// Save writes this as the second object of every file. Load accepts any stored version
        /// equal to or greater than this value, so raising it makes files saved with a lower number
        /// fail to load.
        /// </summary>
        private static uint CurrentVersion = 1;

        // Members
        private string name;
        /// <summary>
        /// Stored as given; this class never opens or checks the file that any of these names
        /// refers to.
        /// </summary>
        private string mainModelFileName;
        private string geometryFileName;
        private string description;

        // Thumbnail image
        private byte[] thumbnailData;

        // Second thumbnail image
        private string thumbnail2Filename;

        // Animation names
        private string idleAnimation;
        /// <summary>
        /// Like idleAnimation, each of these holds an animation name as a string. The class neither
        /// resolves the name nor checks that it is non-null or different from the others.
        /// </summary>
        private string walkAnimation;
        private string turnLeftAnimation;
        private string turnRightAnimation;
        private string runAnimation;
        private string backstepAnimation;
        private string stepAnimation;
        private string pickupAnimation;
        private string putdownAnimation;

        // Movement attributes
        private float lowerAccelerationRate;
        /// <summary>
        /// Each movement attribute from here on comes as a lower and upper pair. Nothing in this
        /// class requires lower to be at most upper, and any float, including negative, NaN or
        /// infinity, is stored and saved unchanged.
        /// </summary>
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
        private float upperMovementAnimationSpeed;

        /// <summary>
        /// Only forwards the path to DataFile, so every field starts at its default (null strings
        /// and array, zero floats) until Load or the setters fill it. NoInlining, as on every
        /// member here, tells the JIT not to inline the method into its callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CharacterFile(string filePath)
            : base(filePath)
        {
        }

        /// <summary>
        /// Each property below only passes through to its field. Setters store the value without
        /// validation and do not touch IsDirty, so this class does not flag edits made through them
        /// as unsaved.
        /// </summary>
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return name; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { name = value; }
        }

        public string MainModelFileName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return mainModelFileName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { mainModelFileName = value; }
        }

        public string GeometryFileName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return geometryFileName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { geometryFileName = value; }
        }

        public string Description
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return description; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { description = value; }
        }

        /// <summary>
        /// Both directions pass the array by reference. A caller that changes the returned array
        /// changes the bytes Save will write, and an array passed to the setter stays shared with
        /// the caller.
        /// </summary>
        public byte[] ThumbnailData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return thumbnailData; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { thumbnailData = value; }
        }

        /// <summary>
        /// Unlike ThumbnailData, this thumbnail is kept only as a file name string, not as embedded
        /// bytes.
        /// </summary>
        public string Thumbnail2Filename
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return thumbnail2Filename; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { thumbnail2Filename = value; }
        }

        public string IdleAnimation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return idleAnimation; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { idleAnimation = value; }
        }

        public string WalkAnimation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return walkAnimation; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { walkAnimation = value; }
        }

        public string TurnLeftAnimation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return turnLeftAnimation; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { turnLeftAnimation = value; }
        }

        public string TurnRightAnimation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return turnRightAnimation; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { turnRightAnimation = value; }
        }

        public string RunAnimation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return runAnimation; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { runAnimation = value; }
        }

        public string BackstepAnimation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return backstepAnimation; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { backstepAnimation = value; }
        }

        public string StepAnimation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return stepAnimation; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { stepAnimation = value; }
        }

        public string PickupAnimation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return pickupAnimation; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { pickupAnimation = value; }
        }

        public string PutdownAnimation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return putdownAnimation; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { putdownAnimation = value; }
        }
        
        public float LowerAccelerationRate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return lowerAccelerationRate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { lowerAccelerationRate = value; }
        }

        public float UpperAccelerationRate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return upperAccelerationRate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { upperAccelerationRate = value; }
        }

        public float LowerDecelerationRate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return lowerDecelerationRate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { lowerDecelerationRate = value; }
        }

        public float UpperDecelerationRate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return upperDecelerationRate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { upperDecelerationRate = value; }
        }

        public float LowerAngularAccelerationRate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return lowerAngularAccelerationRate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { lowerAngularAccelerationRate = value; }
        }

        public float UpperAngularAccelerationRate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return upperAngularAccelerationRate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { upperAngularAccelerationRate = value; }
        }

        public float LowerAngularDecelerationRate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return lowerAngularDecelerationRate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { lowerAngularDecelerationRate = value; }
        }

        public float UpperAngularDecelerationRate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return upperAngularDecelerationRate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { upperAngularDecelerationRate = value; }
        }
        
        public float LowerWalkSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return lowerWalkSpeed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { lowerWalkSpeed = value; }
        }

        public float UpperWalkSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return upperWalkSpeed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { upperWalkSpeed = value; }
        }

        public float LowerRunSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return lowerRunSpeed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { lowerRunSpeed = value; }
        }

        public float UpperRunSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return upperRunSpeed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { upperRunSpeed = value; }
        }

        public float LowerBackstepSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return lowerBackstepSpeed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { lowerBackstepSpeed = value; }
        }

        public float UpperBackstepSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return upperBackstepSpeed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { upperBackstepSpeed = value; }
        }

        public float LowerSidestepSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return lowerSidestepSpeed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { lowerSidestepSpeed = value; }
        }

        public float UpperSidestepSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return upperSidestepSpeed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { upperSidestepSpeed = value; }
        }

        public float LowerTurnSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return lowerTurnSpeed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { lowerTurnSpeed = value; }
        }

        public float UpperTurnSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return upperTurnSpeed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { upperTurnSpeed = value; }
        }

        public float LowerMovementAnimationSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return lowerMovementAnimationSpeed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { lowerMovementAnimationSpeed = value; }
        }
        
        public float UpperMovementAnimationSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return upperMovementAnimationSpeed; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { upperMovementAnimationSpeed = value; }
        }

        /// <summary>
        /// Builds a new CharacterFile bound to pathName, then reads the file with a BinaryFormatter
        /// whose binder accepts only the character data type. The three Deserialize calls must stay
        /// in the order Save writes them, or the casts fail. Any failure (missing file, wrong ID,
        /// low version, bad cast, rejected type) propagates as an exception, and no partly filled
        /// object is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CharacterFile Load(string pathName)
        {
            BinaryFormatter deserializer = new BinaryFormatter();
            // The binder is attached before any Deserialize call, so it is consulted from the
            // first object on. A stream whose data object names a different type is rejected with
            // SerializationException.
            deserializer.Binder = new CharacterDataBinder();
            // The instance is created before the file is opened, so a missing or invalid file
            // simply leaves it unused and it is discarded when the exception propagates.
            CharacterFile characterFile = new CharacterFile(pathName);

            // Open file
            using (Stream loadStream = File.OpenRead(pathName))
            {

            // Check ID
            string id = (string)deserializer.Deserialize(loadStream);
            // The first object must be a string exactly equal to FileID under ordinal,
            // case-sensitive comparison. A different string throws ApplicationException, and a
            // first object that is not a string throws InvalidCastException at the cast above.
            if (id != FileID)
            {
                throw new ApplicationException("Invalid file ID");
            }

            // Retrieve version information
            uint version = 0;
            // The cast unboxes, so the stored object must be a boxed uint. A version stored as an
            // int or long would throw InvalidCastException even if its value were 1.
            version = (uint)deserializer.Deserialize(loadStream);
            // Only versions below CurrentVersion are rejected. With CurrentVersion 1, a stored 0
            // throws, and a stored 1 passes because 1 < 1 is false. A stored 2 also passes and is
            // still read as CharacterDataV1.
            if (version < CurrentVersion)
            {
                throw new ApplicationException("Invalid version number");
            }

            // Restore object data
            CharacterDataV1 characterData = (CharacterDataV1)deserializer.Deserialize(loadStream);

            // Values are copied through the public setters, one per field. A field added to the
            // class must also be added here, to Save's constructor call and to CharacterDataV1, or
            // it keeps its default after loading.
            characterFile.Name                        = characterData.Name;
            characterFile.MainModelFileName           = characterData.MainModelFileName;
            characterFile.GeometryFileName            = characterData.GeometryFileName;
            characterFile.Description                 = characterData.Description;
            // No copy is made here, so the loaded object holds whatever array the data object's
            // ThumbnailData returned.
            characterFile.ThumbnailData               = characterData.ThumbnailData;
            characterFile.Thumbnail2Filename          = characterData.Thumbnail2Filename;
            characterFile.IdleAnimation               = characterData.IdleAnimation;
            characterFile.WalkAnimation               = characterData.WalkAnimation;
            characterFile.TurnLeftAnimation           = characterData.TurnLeftAnimation;
            characterFile.TurnRightAnimation          = characterData.TurnRightAnimation;
            characterFile.RunAnimation                = characterData.RunAnimation;
            characterFile.BackstepAnimation           = characterData.BackstepAnimation;
            characterFile.StepAnimation               = characterData.StepAnimation;
            characterFile.PickupAnimation             = characterData.PickupAnimation;
            characterFile.PutdownAnimation            = characterData.PutdownAnimation;
            characterFile.LowerAccelerationRate       = characterData.LowerAccelerationRate;
            characterFile.UpperAccelerationRate       = characterData.UpperAccelerationRate;
            characterFile.LowerDecelerationRate       = characterData.LowerDecelerationRate;
            characterFile.UpperDecelerationRate       = characterData.UpperDecelerationRate;
            characterFile.LowerAngularAccelerationRate    = characterData.LowerAngularAccelerationRate;
            characterFile.UpperAngularAccelerationRate    = characterData.UpperAngularAccelerationRate;
            characterFile.LowerAngularDecelerationRate    = characterData.LowerAngularDecelerationRate;
            characterFile.UpperAngularDecelerationRate    = characterData.UpperAngularDecelerationRate;
            characterFile.LowerWalkSpeed              = characterData.LowerWalkSpeed;
            characterFile.UpperWalkSpeed              = characterData.UpperWalkSpeed;
            characterFile.LowerRunSpeed               = characterData.LowerRunSpeed;
            characterFile.UpperRunSpeed               = characterData.UpperRunSpeed;
            characterFile.LowerBackstepSpeed          = characterData.LowerBackstepSpeed;
            characterFile.UpperBackstepSpeed          = characterData.UpperBackstepSpeed;
            characterFile.LowerSidestepSpeed          = characterData.LowerSidestepSpeed;
            characterFile.UpperSidestepSpeed          = characterData.UpperSidestepSpeed;
            characterFile.LowerTurnSpeed              = characterData.LowerTurnSpeed;
            characterFile.UpperTurnSpeed              = characterData.UpperTurnSpeed;
            characterFile.LowerMovementAnimationSpeed = characterData.LowerMovementAnimationSpeed;
            characterFile.UpperMovementAnimationSpeed = characterData.UpperMovementAnimationSpeed;
            
            // Close stream
            loadStream.Close();
            }

            // Reached only when every check passed and the using block has disposed the stream.
            return (characterFile);
        }

        /// <summary>
        /// Writes the same three objects Load expects, in the same order, to FilePath. File.Create
        /// creates the file or truncates an existing one, so the previous contents are lost once
        /// the stream is opened.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Save()
        {
            // Create serializer
            BinaryFormatter serializer = new BinaryFormatter();

            // Commit to file
            Stream stream = File.Create(FilePath);
            // FileID goes first as a plain string object, so Load can compare it before reading
            // anything else.
            serializer.Serialize(stream, FileID);
            // CurrentVersion is a uint, so it is boxed and written as a uint, which matches the
            // unboxing cast in Load.
            serializer.Serialize(stream, CurrentVersion);
            // The arguments are positional and most share the type float or string, so the
            // compiler cannot catch two swapped values. Their order must match the CharacterDataV1
            // constructor's parameters, or values end up in the wrong properties after a save and
            // load.
            serializer.Serialize(stream, new CharacterDataV1(name, mainModelFileName, geometryFileName, description, thumbnailData, thumbnail2Filename, idleAnimation, walkAnimation, turnLeftAnimation, turnRightAnimation, runAnimation, backstepAnimation, stepAnimation, pickupAnimation, putdownAnimation, lowerAccelerationRate, upperAccelerationRate, lowerDecelerationRate, upperDecelerationRate, lowerAngularAccelerationRate, upperAngularAccelerationRate, lowerAngularDecelerationRate, upperAngularDecelerationRate, lowerWalkSpeed, upperWalkSpeed, lowerRunSpeed, upperRunSpeed, lowerBackstepSpeed, upperBackstepSpeed, lowerSidestepSpeed, upperSidestepSpeed, lowerTurnSpeed, upperTurnSpeed, lowerMovementAnimationSpeed, upperMovementAnimationSpeed));
            // Closing the FileStream flushes its buffered bytes to the file.
            stream.Close();

            // The dirty flag is cleared only after all three objects are written and the stream is
            // closed. If any Serialize call throws, the method exits before this line and IsDirty
            // keeps its previous value.
            IsDirty = false;
        }

        // Only allows the character data type to be created from a file.
        private sealed class CharacterDataBinder : SerializationBinder
        {
            /// <summary>
            /// The formatter passes this method the assembly and type name recorded in the stream.
            /// Only the type name is compared, so the assembly name is ignored and a matching full
            /// name from any assembly maps to the local CharacterDataV1 type.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The comparison is exact and case-sensitive against the full type name, namespace
                // included.
                if (typeName == typeof(CharacterDataV1).FullName)
                {
                    return typeof(CharacterDataV1);
                }
                // Any other name, including the same class name under a different namespace, ends
                // deserialization with this exception, and Load does not catch it.
                throw new SerializationException("Unexpected type in character file: " + typeName);
            }
        }
    }
}
