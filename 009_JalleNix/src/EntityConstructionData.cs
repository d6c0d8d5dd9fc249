/*
 * Holds the settings used to build a game entity: the engine entity, its names, path,
 * descriptions, collision, visibility and collectable flags, radar display text, video resource id
 * and interaction distance. Callers either fill it through the two data constructors, which share
 * their common setup by chaining, or start from the empty constructor and set properties. Reset
 * returns most fields to blank defaults so one object can be reused, and Clone gives a shallow
 * copy whose entity reference is shared with the original.
 */
using System;

namespace JalleNix
{
    public class EntityConstructionData : ICloneable
    {
        /// <summary>
        /// Create a shallow copy
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field: strings and the entity stay shared references,
            // while the flags, Guid and float are copied by value, so changing the entity through
            // one copy is seen by the other.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Construct a new entity construction data object
        /// </summary>
        public EntityConstructionData(Dratavex.Engine.Entity entity, string displayName, string pathName, bool isCollidable, bool isVisible, string radarDisplay, float interactionDistance)
        {
            // These defaults are all overwritten below except the two descriptions, which stay
            // empty, and the video id, which stays Guid.Empty unless the longer constructor sets
            // them.
            entityName = "";
            entityDisplayName = "";
            entityPathName = "";
            entityDescription = "";
            entityInventoryDescription = "";
            entityIsCollidable = true;
            entityIsVisible = true;
            this.radarDisplay = "";
            videoResourceGuid = Guid.Empty;

            // The explicit cast throws InvalidCastException when the entity is not a
            // RenderableEntity; a null entity passes the cast but fails on the Name read below
            // with NullReferenceException.
            this.entity = (Dratavex.Engine.RenderableEntity)entity;
            // The name is copied from the entity at construction, so later renaming of the entity
            // is not reflected here unless EntityName is set again.
            entityName = entity.Name;
            entityDisplayName = displayName;
            entityDescription = "";
            entityInventoryDescription = "";
            entityPathName = pathName;
            entityIsCollectable = false;
            entityIsCollidable = isCollidable;
            entityIsVisible = isVisible;
            this.radarDisplay = radarDisplay;
            this.interactionDistance = interactionDistance;
        }

        /// <summary>
        /// Construct an empty entity construction data object, its fields as Reset leaves them
        /// </summary>
        public EntityConstructionData()
        {
            // Reset leaves videoResourceGuid and interactionDistance untouched, so a new empty
            // object has Guid.Empty and 0 for them, and radarDisplay is "None" rather than the
            // empty string the other constructors start from.
            Reset();
        }

        /// <summary>
        /// Construct a new entity construction data object for an object entity, which also has
        /// descriptions, can be collectable and can play a video
        /// </summary>
        public EntityConstructionData(Dratavex.Engine.Entity entity, string displayName, string pathName, string description, string inventoryDescription, bool isCollectable, bool isCollidable, bool isVisible, string radarDisplay, Guid videoResourceGuid, float interactionDistance)
            : this(entity, displayName, pathName, isCollidable, isVisible, radarDisplay, interactionDistance)
        {
            // The chained constructor has already run by this point, so only the four fields it
            // does not take from its own parameters are set here.
            entityDescription = description;
            entityInventoryDescription = inventoryDescription;
            entityIsCollectable = isCollectable;
            this.videoResourceGuid = videoResourceGuid;
        }

        /// <summary>
        /// reset all the fields
        /// </summary>
        public void Reset()
        {
            // On a reused object, Reset does not change the video id or interaction distance,
            // which keep whatever values they held before.
            entityName = "";
            entityDisplayName = "";
            entityDescription = "";
            entityInventoryDescription = "";
            entityPathName = "";
            entityIsCollectable = false;
            entityIsCollidable = true;
            entityIsVisible = true;
            entity = null;
            radarDisplay = "None";
        }

        public Dratavex.Engine.RenderableEntity Entity
        {
            get
            {
                return entity;
            }
            set
            {
                entity = value;
            }
        }

        public string EntityName
        {
            get
            {
                return entityName;
            }
            set
            {
                entityName = value;
            }
        }

        public string EntityDisplayName
        {
            get
            {
                return entityDisplayName;
            }
            set
            {
                entityDisplayName = value;
            }
        }

        public string EntityPathName
        {
            get
            {
                return entityPathName;
            }
            set
            {
                entityPathName = value;
            }
        }

        public string EntityDescription
        {
            get
            {
                return entityDescription;
            }
            set
            {
                entityDescription = value;
            }
        }

        public string EntityInventoryDescription
        {
            get
            {
                return entityInventoryDescription;
            }
            set
            {
                entityInventoryDescription = value;
            }
        }

        public bool EntityIsCollectable
        {
            get
            {
                return entityIsCollectable;
            }
            set
            {
                entityIsCollectable = value;
            }
        }

        public bool EntityIsCollidable
        {
            get
            {
                return entityIsCollidable;
            }
            set
            {
                entityIsCollidable = value;
            }
        }

        public bool EntityIsVisible
        {
            get
            {
                return entityIsVisible;
            }
            set
            {
                entityIsVisible = value;
            }
        }

        public string RadarDisplay
        {
            get
            {
                return radarDisplay;
            }
            set
            {
                radarDisplay = value;
            }
        }

        public Guid VideoResourceGuid
        {
            get
            {
                return videoResourceGuid;
            }
            set
            {
                videoResourceGuid = value;
            }
        }

        public float InteractionDistance
        {
            get
            {
                return interactionDistance;
            }
            set
            {
                interactionDistance = value;
            }
        }

        /// <summary>
        /// Backing fields for the properties above; none of the setters check their values, so null
        /// strings or a null entity can be stored.
        /// </summary>
        Dratavex.Engine.RenderableEntity entity;
        string entityName;
        string entityDisplayName;
        string entityPathName;
        string entityDescription;
        string entityInventoryDescription;
        bool entityIsCollectable;
        bool entityIsCollidable;
        bool entityIsVisible;
        string radarDisplay;
        Guid videoResourceGuid;
        float interactionDistance;
    }
}
