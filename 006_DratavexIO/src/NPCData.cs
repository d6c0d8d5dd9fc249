/*
 * Holds the settings for one NPC: the character asset path, the display-name string reference, a
 * transform, an interaction string, collision and visibility flags, a radar display and an
 * interaction distance. Setting the path always goes through UpdateCharacterFilePath, which
 * validates it and derives isCompiled and assetGuid, so those two fields have only getters. Custom
 * serialization writes a version of 4 plus the fields. The loading constructor reads the fields
 * back by the same keys without checking that version. FixLocalisedStringRefs rewrites the
 * display-name reference by adding displayName to a scene's localised string table.
 */
using System;
using System.Runtime.Serialization;
using Dratavex.Maths;
using Dratavex.IO;
using System.IO;
using Dratavex.Resource;
using Dratavex.Utils;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
    [Serializable]
    public class NPCData : ISerializable
    {
        private string characterFilePath;
        private bool isCompiled;
        /// <summary>
        /// Cleared on every path change, and filled only from the header of a compiled character
        /// file that exists.
        /// </summary>
        private Guid assetGuid;

        /// <summary>
        /// Neither written by GetObjectData nor read by the loading constructor.
        /// FixLocalisedStringRefs is its only reader here.
        /// </summary>
        private string displayName;
        private Guid displayNameStringGuid;
        private Position translation;
        private Vector3 rotationAngles;
        private Vector3 scale;
        private string interaction;
        private bool isCollidable;
        private bool isVisible;
        private string radarDisplay;
        private float interactionDistance;

        private static int currentVersion = 4;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The version is written first, but the loading constructor does not read it back.
            info.AddValue("version", currentVersion);

            info.AddValue("characterFilePath", characterFilePath);
            info.AddValue("isCompiled", isCompiled);
            info.AddValue("assetGuid", assetGuid);
            info.AddValue("displayNameStringGuid", displayNameStringGuid);
            info.AddValue("translation", translation);
            info.AddValue("rotationAngles", rotationAngles);
            info.AddValue("scale", scale);
            info.AddValue("interaction", interaction);
            info.AddValue("isCollidable", isCollidable);
            info.AddValue("isVisible", isVisible);
            info.AddValue("radarDisplay", radarDisplay);
            info.AddValue("interactionDistance", interactionDistance);
        }

        /// <summary>
        /// The path is validated first, so a null or empty path throws before any other field is
        /// set. Translation, rotationAngles and scale keep their default values, and interaction
        /// starts as an empty string rather than null.
        /// </summary>
        public NPCData(string characterFilePath, Guid displayNameStringGuid, bool isCollidable, bool isVisible, string radarDisplay, float interactionDistance)
        {
            UpdateCharacterFilePath(characterFilePath);
            this.displayNameStringGuid = displayNameStringGuid;
            this.isCollidable = isCollidable;
            this.isVisible = isVisible;
            this.radarDisplay = radarDisplay;
            this.interactionDistance = interactionDistance;
            this.interaction = "";
        }

        /// <summary>
        /// Reads back every key GetObjectData writes except version. It does not call
        /// UpdateCharacterFilePath, so isCompiled and assetGuid come from the stored values and the
        /// character file is not reopened.
        /// </summary>
        private NPCData(SerializationInfo info, StreamingContext context)
        {
            characterFilePath = info.GetString("characterFilePath");
            isCompiled = info.GetBoolean("isCompiled");
            assetGuid = (Guid)info.GetValue("assetGuid", typeof(Guid));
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
            // Replaces the old reference with the Guid that AddLocaleString returns for
            // displayName under the journey's current locale.
            this.displayNameStringGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, this.displayName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCharacterFilePath(string newFilePath)
        {
            if (newFilePath == null)
                throw new ArgumentNullException("newFilePath can not be null");

            if (newFilePath.Length == 0)
                throw new ArgumentException("newFilePath must be a valid path");

            // isCompiled and assetGuid are reset before the extension test so that nothing derived
            // from a previous path survives.
            this.characterFilePath = newFilePath;
            this.isCompiled = false;
            this.assetGuid = Guid.Empty;

            string extension = Path.GetExtension(newFilePath);

            // This is an exact, case-sensitive comparison: "npc.compiledcharacter" sets
            // isCompiled, but "npc.CompiledCharacter" does not. If the file is absent, isCompiled
            // is still true while assetGuid stays cleared.
            if (extension == ".compiledcharacter")
            {
                this.isCompiled = true;

                if (File.Exists(newFilePath))
                {
                    // Only the header is loaded, to take its AssetGuid.
                    CompiledCharacterFile cmp = CompiledCharacterFile.LoadHeader(newFilePath);
                    this.assetGuid = cmp.AssetGuid;
                }
            }
        }

        public string CharacterFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return characterFilePath;
            }
            // Setting the path re-derives isCompiled and assetGuid, and it can throw
            // ArgumentNullException or ArgumentException.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                UpdateCharacterFilePath(value);
            }
        }

        public Guid DisplayNameStringGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return displayNameStringGuid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                displayNameStringGuid = value;
            }
        }

        public Position Translation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return translation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                translation = value;
            }
        }

        public Vector3 RotationAngles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return rotationAngles;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                rotationAngles = value;
            }
        }

        public Vector3 Scale
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return scale;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                scale = value;
            }
        }

        public string Interaction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return interaction;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                interaction = value;
            }
        }

        public bool IsCollidable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isCollidable;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isCollidable = value;
            }
        }

        public bool IsVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isVisible;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isVisible = value;
            }
        }

        public string RadarDisplay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return radarDisplay;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                radarDisplay = value;
            }
        }

        public float InteractionDistance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return interactionDistance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                interactionDistance = value;
            }
        }

        public bool IsCompiled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isCompiled;
            }
        }

        public Guid AssetGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return assetGuid;
            }
        }
    }
}
