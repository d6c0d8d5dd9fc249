/*
 * Describes one character placed in a scene: the character file path, a key for its display name
 * in a localized string table, position, rotation, scale, the name of an interaction, collision
 * and visibility flags, a radar display string and an interaction distance. The public constructor
 * sets everything except placement and sets the interaction to an empty string. GetObjectData
 * writes each field and a version number under fixed keys, and the private constructor reads the
 * same keys back by name. FixLocalisedStringRefs rebinds the display-name key to a string table
 * entry through the scene and journey files.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Dratavex.Maths;
using Dratavex.Resource;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
    [Serializable]
    public class SelrovelCharacterData : ISerializable
    {
        /// <summary>
        /// Written under the key "version" with every save.
        /// </summary>
        private static int currentVersion = 3;

        private string characterFilePath;
        /// <summary>
        /// Text handed to the string table in FixLocalisedStringRefs; it is not among the values
        /// GetObjectData writes.
        /// </summary>
        private string displayName;
        /// <summary>
        /// Key into the scene's localized string table; FixLocalisedStringRefs overwrites it with
        /// the key the table returns.
        /// </summary>
        private Guid displayNameStringGuid;
        private Position translation;
        private Vector3 rotationAngles;
        private Vector3 scale;
        /// <summary>
        /// Holds the name of an interaction; the public constructor sets it to an empty string
        /// rather than null.
        /// </summary>
        private string interaction;
        private bool isCollidable;
        private bool isVisible;
        private string radarDisplay;
        /// <summary>
        /// Stored as a single-precision float, and read back with GetSingle to match.
        /// </summary>
        private float interactionDistance;

        // simple properties stuff

        public String CharacterFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return characterFilePath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { characterFilePath = value; }
        }

        public Guid DisplayNameStringGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return displayNameStringGuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { displayNameStringGuid = value; }
        }

        public Position Translation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return translation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { translation = value; }
        }

        public Vector3 RotationAngles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return rotationAngles; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { rotationAngles = value; }
        }

        public Vector3 Scale
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scale; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { scale = value; }
        }

        public string Interaction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return interaction; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { interaction = value; }
        }

        public bool IsCollidable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isCollidable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isCollidable = value; }
        }

        public bool IsVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isVisible; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isVisible = value; }
        }

        public string RadarDisplay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return radarDisplay; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { radarDisplay = value; }
        }

        public float InteractionDistance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return interactionDistance; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { interactionDistance = value; }
        }

        /// <summary>
        /// Each key here must match the name read in the private constructor; renaming one side
        /// breaks loading of saves already written with the other name. Values are fetched by name,
        /// so the order of these calls does not matter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("characterFilePath", characterFilePath);
            info.AddValue("displayNameStringGuid", displayNameStringGuid);
            info.AddValue("translation", translation);
            info.AddValue("rotationAngles", rotationAngles);
            info.AddValue("scale", scale);
            info.AddValue("interaction", interaction);
            info.AddValue("isCollidable", isCollidable);
            info.AddValue("isVisible", isVisible);
            info.AddValue("radarDisplay", radarDisplay);
            info.AddValue("interactionDistance", interactionDistance);
            info.AddValue("version", currentVersion);
        }

        /// <summary>
        /// Translation, rotation angles and scale are not set here and must be assigned through
        /// their properties.
        /// </summary>
        public SelrovelCharacterData(string characterFilePath, Guid displayNameStringGuid, bool isCollidable, bool isVisible, string radarDisplay, float interactionDistance)
        {
            this.characterFilePath = characterFilePath;
            this.displayNameStringGuid = displayNameStringGuid;
            this.isCollidable = isCollidable;
            this.isVisible = isVisible;
            this.radarDisplay = radarDisplay;
            this.interactionDistance = interactionDistance;
            this.interaction = "";
        }

        /// <summary>
        /// Called by the formatter; if a key is absent, SerializationInfo throws
        /// SerializationException and loading fails.
        /// </summary>
        private SelrovelCharacterData(SerializationInfo info, StreamingContext context)
        {
            characterFilePath = info.GetString("characterFilePath");
            displayNameStringGuid = (Guid)info.GetValue("displayNameStringGuid", typeof(Guid));
            translation = (Position)info.GetValue("translation", typeof(Position));
            rotationAngles = (Vector3)info.GetValue("rotationAngles", typeof(Vector3));
            scale = (Vector3)info.GetValue("scale", typeof(Vector3));
            interaction = info.GetString("interaction");
            isCollidable = info.GetBoolean("isCollidable");
            isVisible = info.GetBoolean("isVisible");
            radarDisplay = info.GetString("radarDisplay");
            interactionDistance = info.GetSingle("interactionDistance");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FixLocalisedStringRefs(LearningJourneyFile journeyFile, SceneFile sceneFile)
        {
            // Adds displayName to the scene's table under the journey's current locale and keeps
            // the returned key, replacing the earlier one.
            displayNameStringGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, displayName);
        }
    }
}
