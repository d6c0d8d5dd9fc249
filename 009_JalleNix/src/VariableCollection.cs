/*
 * Builds the set of variables a generated script needs, then writes their declarations and
 * initialisations through CScriptFileBuilder and CScriptFunction. Register and Add methods create
 * typed Variable objects, and many of them get identifiers from GenerateUniqueVariableName. Each
 * variable is filed into the master variables map and into a per-category map used when the script
 * is written. Many are also filed into a lookup map keyed by an editor name or a resource Guid.
 * Getter methods later resolve entities, markers, trigger volumes, sounds and logic variables back
 * to those objects. Variables should be registered before the two emission passes run, since both
 * passes only walk what the category maps hold at that moment.
 */
using System;
using System.Collections.Generic;
using Dratavex.Maths;
using Dratavex.IO;
using System.Runtime.CompilerServices;

namespace JalleNix
{
    /// <summary>
    /// Every category map and the stringBank are instance fields, so each instance is its own
    /// naming scope and shares no state with other instances.
    /// </summary>
    public class VariableCollection
    {
        /// <summary>
        /// Passed unchanged to the entity, sprite, Entity2D and camera override variable
        /// constructors, which hold what each mode means. The Register methods here pick
        /// GetFromContainer for cameras, NPCs, objects and billboards, Default for splines, and
        /// Create for camera overrides.
        /// </summary>
        public enum InitMode
        {
            Default,
            GetFromContainer,
            Create
        }

        /// <summary>
        /// Creates the temporary variables the generated script reuses as scratch values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VariableCollection()
        {
            // Both temp ints ask for the base name tempInt. tempVariables is keyed by the returned
            // Name, and SortedDictionary.Add throws on a duplicate key, so construction depends on
            // the string bank giving the second request a different name.
            tempIntVariable = AddTempVariable(new IntVariable(GenerateUniqueVariableName("tempInt"), 0));
            tempIntVariable2 = AddTempVariable(new IntVariable(GenerateUniqueVariableName("tempInt"), 0));
            tempFloatVariable = AddTempVariable(new FloatVariable(GenerateUniqueVariableName("tempFloat"), 0.0f));
            tempVector2Variable = AddTempVariable(new Vector2Variable(GenerateUniqueVariableName("tempVector2")));
            // The string scratch value starts as an empty string; all five temps are written under
            // the Temporary variables section.
            tempStringVariable = AddTempVariable(new StringVariable(GenerateUniqueVariableName("tempString"), ""));
        }

        /// <summary>
        /// Files the variable under a fresh Guid in the master map and under its Name in
        /// tempVariables, then returns the same instance so the constructor can store it in a field
        /// in one step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Variable AddTempVariable(Variable variable)
        {
            variables.Add(Guid.NewGuid(), variable);
            tempVariables.Add(variable.Name, variable);

            return variable;
        }

        /// <summary>
        /// Creates the animation ID variable and maps the resource Guid to it for
        /// GetAnimationIDVariableFromGuid. A repeated Guid throws ArgumentException from Add after
        /// the variable has already gone into the master and animation maps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterAnimation(Guid resourceGuid, string animationName, string animationPathName)
        {
            Variable animationIDVariable = AddAnimationIDVariable( animationName, animationPathName );

            animationGuidLookup.Add(resourceGuid, animationIDVariable);
        }

        /// <summary>
        /// The lookup key is the publish name, which GetParticleAnimationIDVariable must later be
        /// given; a repeated publish name throws from Add.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterParticleAnimation(string particleAnimationPublishName, string particleAnimationName)
        {
            Variable animationIDVariable = AddParticleAnimationIDVariable( particleAnimationPublishName, particleAnimationName );

            particleAnimationNameToVarLookup.Add(particleAnimationPublishName, animationIDVariable);
        }

        /// <summary>
        /// The camera is stored under entityName plus the suffix CameraEntity, so for entityName
        /// Main the key is MainCameraEntity. GetEntityIDVariable only finds it when given that
        /// suffixed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterCamera(string entityName)
        {
            string varEntityName;
            Variable entityIDVar;

            // Create and add the camera variables
            varEntityName = entityName + "CameraEntity";
            entityIDVar = this.AddEntityIDVariable(varEntityName, InitMode.GetFromContainer);
            cameraVariables.Add(varEntityName, entityIDVar);
        }

        /// <summary>
        /// Every override starts from the same base identifier and relies on
        /// GenerateUniqueVariableName to tell them apart. The result is keyed by cameraName, so
        /// each camera can hold at most one override and a second call for the same camera throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterCameraOverride(string cameraName)
        {
            AddCameraOverrideVariable("cameraOverideEntity", cameraName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterLogicVariable(string name, LogicVariableData.VariableType type)
        {
            // The raw identifier's base is the editor name plus LogicVariableValue, for example
            // ScoreLogicVariableValue for Score, before it is made valid and unique.
            string rawVariableName = GenerateUniqueVariableName(name + "LogicVariableValue");

            RegisterLogicVariable(name, type, rawVariableName);
        }

        /// <summary>
        /// Uses rawVariableName exactly as given, without GenerateUniqueVariableName, so the caller
        /// must supply a valid identifier not already used in logicVariableVariables, or Add
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterLogicVariable(string name, LogicVariableData.VariableType type, string rawVariableName)
        {
            Variable variable;

            // Each editor type maps to one Variable subclass with a zero or empty starting value;
            // SoundClip gets no explicit initial value here.
            switch (type)
            {
                case LogicVariableData.VariableType.WholeNumber:
                    variable = new IntVariable(rawVariableName, 0);
                    break;

                case LogicVariableData.VariableType.DecimalNumber:
                    variable = new FloatVariable(rawVariableName, 0.0f);
                    break;

                case LogicVariableData.VariableType.Text:
                    variable = new StringVariable(rawVariableName, "");
                    break;

                case LogicVariableData.VariableType.SoundClip:
                    variable = new SoundClipVariable(rawVariableName);
                    break;

                default:
                    // An unknown type throws before anything is stored, so a failed call leaves
                    // every map unchanged.
                    throw new System.ApplicationException("Unrecognised logic variable type");
            }

            // The variable lands in three maps. The master map holds everything.
            // logicVariableVariables is keyed by raw name for script emission.
            // logicVariableNameToVarLookup is keyed by editor name for IsLogicVariable and
            // GetLogicVariable.
            variables.Add(Guid.NewGuid(), variable);
            logicVariableVariables.Add(rawVariableName, variable);

            logicVariableNameToVarLookup.Add(name, variable);
        }

        /// <summary>
        /// Stores the marker's transform as three Vector3 variables whose base names are the entity
        /// name plus _Position, _Rotation and _Scale. Because they also sit in
        /// nodeSpecificVariables, they are written with the node specific variables, and there is
        /// no separate marker section.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterMarker(string entityName, Vector3 position, Vector3 rotation, Vector3 scale)
        {
            Variable posVar = null;
            Variable rotVar = null;
            Variable scaleVar = null;

            posVar = AddVector3Variable(string.Format("{0}_Position", entityName), position);

            rotVar = AddVector3Variable(string.Format("{0}_Rotation", entityName), rotation);
            scaleVar = AddVector3Variable(string.Format("{0}_Scale", entityName), scale);

            // Grouped by entity name for the three GetMarker getters. A repeated entity name
            // throws here after the three vectors were already added.
            markerVariables.Add(entityName, new MarkerVariables(posVar, rotVar, scaleVar));
        }

        /// <summary>
        /// Only scale.X and scale.Y are read: X sets the cube half size or the cylinder radius, and
        /// Y sets the cylinder height. Any shape other than Cube takes the cylinder path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterTriggerVolume(string entityName, Vector3 position, Vector3 scale, TriggerVolumeData.TriggerVolumeShape shape)
        {
            Variable posVar = null;
            Variable radiusVar = null;
            Variable halfSizeVar;
            Variable heightVar;

            posVar = AddVector3Variable(string.Format("{0}_Position", entityName), position);

            if (shape == TriggerVolumeData.TriggerVolumeShape.Cube)
            {
                // Half of scale.X times 100; for scale.X 1.5 this is 150 / 2 = 75.
                halfSizeVar = AddFloatVariable(string.Format("{0}_HalfSize", entityName), (scale.X * 100.0f) / 2.0f);
                triggerVolumeVariables.Add(entityName, new CubeTriggerVolumeVariables(posVar, halfSizeVar));
                // The early return keeps cubes from getting radius and height variables.
                return;
            }

            // Stores the square, not the radius: for scale.X 0.4 the radius is 40 / 2 = 20 and the
            // stored value is 400.
            radiusVar = AddFloatVariable(string.Format("{0}_RadiusSqd", entityName), (float)(Math.Pow((scale.X * 100.0f) / 2.0f, 2)));
            // Height is scale.Y times 100 and, unlike the radius, is not halved, so scale.Y 2
            // gives 200.
            heightVar = AddFloatVariable(string.Format("{0}_Height", entityName), scale.Y * 100.0f);
            triggerVolumeVariables.Add(entityName, new CylinderTriggerVolumeVariables(posVar, radiusVar, heightVar));
        }

        /// <summary>
        /// NPCs get an entity ID read with GetFromContainer plus two int variables starting at 0,
        /// with base names ending _LastInteractionID and _CurrentAnimFlag. Only NPCs have the
        /// animation flag, which is why GetEntityAnimationFlagVariable searches npcVariables alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterNPC(string entityName)
        {
            Variable entityIDVar;
            Variable lastInteractionIDVar;
            Variable currentAnimFlagVar;

            entityIDVar = AddEntityIDVariable(entityName, InitMode.GetFromContainer);

            lastInteractionIDVar = AddIntVariable(GenerateUniqueVariableName(entityName + "_LastInteractionID"), 0);
            currentAnimFlagVar   = AddIntVariable(GenerateUniqueVariableName(entityName + "_CurrentAnimFlag"  ), 0);

            npcVariables.Add(entityName, new NPCVariables { EntityIDVar = entityIDVar, LastInteractionIDVar = lastInteractionIDVar, CurrentAnimFlagVar = currentAnimFlagVar });
        }

        /// <summary>
        /// Like RegisterNPC without the animation flag. GetEntityLastInteractionIDVariable checks
        /// NPCs before objects, so a name registered as both resolves to the NPC entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterObject(string entityName)
        {
            Variable entityIDVar;
            Variable lastInteractionIDVar;

            entityIDVar = AddEntityIDVariable(entityName, InitMode.GetFromContainer);

            lastInteractionIDVar = AddIntVariable(GenerateUniqueVariableName(entityName + "_LastInteractionID"), 0);

            objectVariables.Add(entityName, new ObjectVariables { EntityIDVar = entityIDVar, LastInteractionIDVar = lastInteractionIDVar });
        }

        /// <summary>
        /// Billboards keep only an entity ID, so GetEntityLastInteractionIDVariable and
        /// GetEntityAnimationFlagVariable throw for them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterBillboard(string entityName)
        {
            Variable entityIDVar;

            entityIDVar = AddEntityIDVariable(entityName, InitMode.GetFromContainer);

            billboardVariables.Add(entityName, new BillboardVariables(entityIDVar));
        }

        /// <summary>
        /// Maps the sound's Guid to its ID variable for GetSoundIDVariableFromGuid. The variable is
        /// also stored under its generated name, which is the key GetSoundIDVariable expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterSound(Guid soundGuid, string soundName, string soundPathName)
        {
            Variable soundIDVar = this.AddSoundVariable(soundName, soundPathName);
            soundGuidLookup.Add(soundGuid, soundIDVar);
        }

        /// <summary>
        /// videoVariables is keyed by the plain videoName, while videoIDVariables uses the
        /// generated identifier; GetVideoIDVariable takes the plain name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterVideo(string videoName, string videoFilename)
        {
            Variable videoIDVar;

            // add the video id variable
            videoIDVar = AddVideoVariable(videoName, videoFilename);

            videoVariables.Add(videoName, new VideoVariables(videoIDVar));
        }

        /// <summary>
        /// Spline IDs use InitMode.Default, and GetEntityIDVariable only finds them after cameras,
        /// NPCs, objects and billboards have been checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterSpline(string entityName)
        {
            Variable entityIDVar;

            // Add the spline variable
            entityIDVar = AddEntityIDVariable(entityName, InitMode.Default);
            splineVariables.Add(entityName, entityIDVar);
        }

        /// <summary>
        /// Indexer lookup, so an unregistered Guid throws KeyNotFoundException rather than
        /// returning null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetAnimationIDVariableFromGuid(Guid resourceGuid)
        {
            return animationGuidLookup[resourceGuid];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetParticleAnimationIDVariable(string particleAnimationName)
        {
            return particleAnimationNameToVarLookup[particleAnimationName];
        }

        /// <summary>
        /// Checks editor names, not raw identifiers, so it pairs with GetLogicVariable. Testing
        /// with it first avoids the KeyNotFoundException that GetLogicVariable raises on an unknown
        /// name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsLogicVariable(string variableName)
        {
            return logicVariableNameToVarLookup.ContainsKey(variableName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetLogicVariable(string variableName)
        {
            return logicVariableNameToVarLookup[variableName];
        }

       /// <summary>
       /// Returns script text for a property that is either a literal or a reference to a logic
       /// variable. Int mode formats the value with no decimals, so 42 becomes 42. Variable mode
       /// returns the logic variable's generated identifier, not the editor name the property
       /// stores. Any other mode throws ApplicationException.
       /// </summary>
       [MethodImpl( MethodImplOptions.NoInlining )]
       public string GetIntOrVariableValue(IntOrVariableProperty hybridProperty)
       {
           if(hybridProperty.ValueMode == IntOrVariableProperty.Mode.Int)
           {
               return string.Format("{0:F0}", hybridProperty.Value);
           }
           else if(hybridProperty.ValueMode == IntOrVariableProperty.Mode.Variable)
           {
               // Goes through GetLogicVariable, so an unregistered variable name throws
               // KeyNotFoundException.
               return GetLogicVariable(hybridProperty.VariableName).Name;
           }
           else
           {
               throw new System.ApplicationException("invalid int/variable property type");
           }
       }

       /// <summary>
       /// Float mode writes eight decimal places, so 1.5 becomes 1.50000000. string.Format follows
       /// the current culture, which decides the decimal separator in the emitted text.
       /// </summary>
       [MethodImpl( MethodImplOptions.NoInlining )]
       public string GetFloatOrVariableValue(FloatOrVariableProperty hybridProperty)
       {
           if (hybridProperty.ValueMode == FloatOrVariableProperty.Mode.Float)
           {
               return string.Format("{0:F8}", hybridProperty.Value);
           }
           else if (hybridProperty.ValueMode == FloatOrVariableProperty.Mode.Variable)
           {
               return GetLogicVariable(hybridProperty.VariableName).Name;
           }
           else
           {
               throw new System.ApplicationException("invalid float/variable property type");
           }
       }

        /// <summary>
        /// Scans cameras, NPCs, objects, billboards and splines in that order with linear loops and
        /// returns the first key equal to entityName. A name present in two categories therefore
        /// resolves to the earlier one. Sprites and Entity2D IDs are not searched here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetEntityIDVariable(string entityName)
        {
            foreach (KeyValuePair<string, Variable> cameraVariable in this.cameraVariables)
            {
                if (cameraVariable.Key == entityName)
                {
                    return cameraVariable.Value;
                }
            }

            foreach (KeyValuePair<string, NPCVariables> npcVariable in npcVariables)
            {
                if (npcVariable.Key == entityName)
                {
                    return npcVariable.Value.EntityIDVar;
                }
            }

            foreach (KeyValuePair<string, ObjectVariables> objectVariable in objectVariables)
            {
                if (objectVariable.Key == entityName)
                {
                    return objectVariable.Value.EntityIDVar;
                }
            }

            foreach (KeyValuePair<string, BillboardVariables> billboardVariable in billboardVariables)
            {
                if (billboardVariable.Key == entityName)
                {
                    return billboardVariable.Value.EntityIDVar;
                }
            }

            foreach (KeyValuePair<string, Variable> splineVar in this.splineVariables)
            {
                if (splineVar.Key == entityName)
                {
                    return splineVar.Value;
                }
            }

            // Reached when none of the five maps holds the name, including when a camera is asked
            // for without its CameraEntity suffix.
            throw new ApplicationException("entity ID not found");
        }


        /// <summary>
        /// Lets callers avoid the ApplicationException that GetCameraOverrideIDVariable throws for
        /// a camera with no override.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DoesCameraOverrideIDVariableExist(string cameraName)
        {
            return cameraOverrideVariables.ContainsKey(cameraName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetCameraOverrideIDVariable(string cameraName)
        {
            if (cameraOverrideVariables.ContainsKey(cameraName))
            {
                return cameraOverrideVariables[cameraName];
            }
            throw new ApplicationException("camera override not found");
        }

        /// <summary>
        /// Compares against the variable's Name, the key AddEntity2DIDVariable used, and throws
        /// ApplicationException when no key matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetEntity2DIDVariable(string entityName)
        {
            foreach (KeyValuePair<string, Variable> entityIDVariable in this.entity2DIDVariables)
            {
                if (entityIDVariable.Key == entityName)
                {
                    return entityIDVariable.Value;
                }
            }

            throw new ApplicationException("entity2D ID not found");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetEntityLastInteractionIDVariable(string entityName)
        {
            foreach (KeyValuePair<string, NPCVariables> npcVariable in npcVariables)
            {
                if (npcVariable.Key == entityName)
                {
                    return npcVariable.Value.LastInteractionIDVar;
                }
            }

            foreach (KeyValuePair<string, ObjectVariables> objectVariable in objectVariables)
            {
                if (objectVariable.Key == entityName)
                {
                    return objectVariable.Value.LastInteractionIDVar;
                }
            }

            // Billboards, cameras and splines have no last-interaction variable, so a lookup for
            // them ends here.
            throw new ApplicationException("entity ID not found");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetEntityAnimationFlagVariable(string entityName)
        {
            foreach (KeyValuePair<string, NPCVariables> npcVariable in npcVariables)
            {
                if (npcVariable.Key == entityName)
                {
                    return npcVariable.Value.CurrentAnimFlagVar;
                }
            }

            throw new ApplicationException("entity ID not found");
        }

        /// <summary>
        /// Keys are the Name values set by the SpriteIDVariable constructor in AddSpriteIDVariable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetSpriteIDVariable(string spriteName)
        {
            foreach (KeyValuePair<string, Variable> entityIDVariable in spriteIDVariables)
            {
                if (entityIDVariable.Key == spriteName)
                {
                    return entityIDVariable.Value;
                }
            }

            throw new ApplicationException("sprite ID not found");
        }

        /// <summary>
        /// Keyed by the interactionName passed to AddInteractionIDVariable; an unknown name throws
        /// KeyNotFoundException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetInteractionIDVariable(string interactionName)
        {
            return interactionNameToVarLookup[interactionName];
        }

        /// <summary>
        /// The three marker getters index markerVariables directly, so an entity never passed to
        /// RegisterMarker throws KeyNotFoundException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetMarkerPositionVariable(string entityName)
        {
            return markerVariables[entityName].PositionVar;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetMarkerRotationVariable(string entityName)
        {
            return markerVariables[entityName].RotationVar;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetMarkerScaleVariable(string entityName)
        {
            return markerVariables[entityName].ScaleVar;
        }

        /// <summary>
        /// Reads PositionVar from the stored TriggerVolumeVariables value, so it works whichever
        /// shape was registered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetTriggerVolumePositionVariable(string entityName)
        {
            return triggerVolumeVariables[entityName].PositionVar;
        }

        /// <summary>
        /// The cast throws InvalidCastException when the entity was registered with a non-Cube
        /// shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetCubeTriggerVolumeHalfSizeVariable(string entityName)
        {
            CubeTriggerVolumeVariables vars = (CubeTriggerVolumeVariables)triggerVolumeVariables[entityName];
            return vars.HalfSizeVar;
        }

        /// <summary>
        /// Throws InvalidCastException for a cube, and the returned variable holds the squared
        /// radius.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetCylinderTriggerVolumeRadiusVariable(string entityName)
        {
            CylinderTriggerVolumeVariables vars = (CylinderTriggerVolumeVariables)triggerVolumeVariables[entityName];
            return vars.RadiusVar;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetCylinderTriggerVolumeHeightVariable(string entityName)
        {
            CylinderTriggerVolumeVariables vars = (CylinderTriggerVolumeVariables)triggerVolumeVariables[entityName];
            return vars.HeightVar;
        }

        /// <summary>
        /// The key is the generated identifier, not the soundName given to RegisterSound.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetSoundIDVariable(string soundName)
        {
            return soundIDVariables[soundName];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetSoundIDVariableFromGuid(Guid soundGuid)
        {
            return soundGuidLookup[soundGuid];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetVideoIDVariable(string videoName)
        {
            return videoVariables[videoName].VideoIDVar;
        }

        /// <summary>
        /// Returns the single instance created in the constructor on every call; a second int
        /// scratch value comes from GetTempIntVariable2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetTempIntVariable()
        {
            return tempIntVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetTempIntVariable2()
        {
            return tempIntVariable2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetTempFloatVariable()
        {
            return tempFloatVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetTempVector2Variable()
        {
            return tempVector2Variable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable GetTempStringVariable()
        {
            return tempStringVariable;
        }

        // Add named variables
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddAnimationIDVariable(string animationName, string animationPathName)
        {
            // The identifier base is animationName plus _AnimationID, and the path is kept on the
            // variable even when it is empty.
            Variable animationIDVariable = null;

            if ( animationPathName != "" )
            {
                animationIDVariable = new AnimationIDVariable(GenerateUniqueVariableName(animationName + "_AnimationID"), animationPathName);
            }
            else
            {
                animationIDVariable = new AnimationIDVariable(GenerateUniqueVariableName(animationName + "_AnimationID"), animationPathName);
            }


            // Stored under a fresh Guid and under its generated name; RegisterAnimation adds the
            // Guid lookup on top.
            variables.Add(Guid.NewGuid(), animationIDVariable);
            animationIDVariables.Add(animationIDVariable.Name, animationIDVariable);

            return animationIDVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddParticleAnimationIDVariable(string particleAnimationPublishName, string particleAnimationName)
        {
            Variable animationIDVariable;


            // The publish name is both the identifier base and the value handed to
            // ParticleAnimationIDVariable.
            animationIDVariable = new ParticleAnimationIDVariable(GenerateUniqueVariableName(particleAnimationPublishName + "_ParticleAnimationID"), particleAnimationPublishName);

            variables.Add(Guid.NewGuid(), animationIDVariable);
            particleAnimationIDVariables.Add(animationIDVariable.Name, animationIDVariable);

            return animationIDVariable;
        }

        /// <summary>
        /// The value helpers for float, int, string and vectors all file into nodeSpecificVariables
        /// under the generated name. The name passed in is only a base run through
        /// GenerateUniqueVariableName, so callers must keep the returned variable and use its Name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddFloatVariable(string variableName, float initialValue)
        {
            Variable floatVariable;

            floatVariable = new FloatVariable(GenerateUniqueVariableName(variableName), initialValue);
            variables.Add(Guid.NewGuid(), floatVariable);
            nodeSpecificVariables.Add(floatVariable.Name, floatVariable);

            return floatVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddIntVariable(string variableName, int initialValue)
        {
            Variable intVariable = new IntVariable(GenerateUniqueVariableName(variableName), initialValue);
            variables.Add(Guid.NewGuid(), intVariable);
            nodeSpecificVariables.Add(intVariable.Name, intVariable);

            return intVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddStringVariable(string variableName, string initialValue)
        {
            Variable stringVariable = new StringVariable(GenerateUniqueVariableName(variableName), initialValue);
            variables.Add(Guid.NewGuid(), stringVariable);
            nodeSpecificVariables.Add(stringVariable.Name, stringVariable);

            return stringVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddEntityIDVariable(string entityName, InitMode initMode)
        {
            // Unlike the value helpers, entityName goes straight to the constructor without
            // GenerateUniqueVariableName. The map key is whatever Name that constructor sets, so a
            // repeated Name throws from Add instead of being renamed.
            Variable entityIDVariable = new EntityIDVariable(entityName, initMode);
            variables.Add(Guid.NewGuid(), entityIDVariable);
            entityIDVariables.Add(entityIDVariable.Name, entityIDVariable);

            return entityIDVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddEntity2DIDVariable(string entityName, InitMode initMode, string entityType)
        {
            // Same filing as AddEntityIDVariable, but the result goes into entity2DIDVariables and
            // carries entityType.
            Variable entityIDVariable = new Entity2DIDVariable(entityName, initMode, entityType);
            variables.Add(Guid.NewGuid(), entityIDVariable);
            entity2DIDVariables.Add(entityIDVariable.Name, entityIDVariable);

            return entityIDVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddSpriteIDVariable(string spriteName, InitMode initMode)
        {
            Variable entityIDVariable = new SpriteIDVariable(spriteName, initMode);
            variables.Add(Guid.NewGuid(), entityIDVariable);
            spriteIDVariables.Add(entityIDVariable.Name, entityIDVariable);

            return entityIDVariable;
        }

        /// <summary>
        /// Filed under the variable's Name for emission and under interactionName for
        /// GetInteractionIDVariable; a repeat of either key throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddInteractionIDVariable(string interactionName)
        {
            Variable interactionIDVariable = new InteractionIDVariable(interactionName);
            variables.Add(Guid.NewGuid(), interactionIDVariable);
            interactionIDVariables.Add(interactionIDVariable.Name, interactionIDVariable);
            interactionNameToVarLookup.Add(interactionName, interactionIDVariable);

            return interactionIDVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddSoundVariable(string soundName, string soundPathName)
        {
            Variable soundIDVariable;

            // An empty soundPathName is accepted and stored, and GetAudioPathNames will then yield
            // that empty path.
            if ( soundPathName != "" )
            {
                soundIDVariable = new SoundIDVariable(GenerateUniqueVariableName(soundName + "_SoundID"), soundPathName);
                this.variables.Add(Guid.NewGuid(), soundIDVariable);
            }
            else
            {
                soundIDVariable = new SoundIDVariable(GenerateUniqueVariableName(soundName + "_SoundID"), soundPathName); 
                this.variables.Add(Guid.NewGuid(), soundIDVariable);
            }

            soundIDVariables.Add(soundIDVariable.Name, soundIDVariable);

            return soundIDVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddVideoVariable(string videoName, string filename)
        {
            // The filename travels with the variable, and the generated name is the key in
            // videoIDVariables.
            Variable videoIDVariable = new VideoIDVariable(GenerateUniqueVariableName(videoName + "_VideoID"), filename);
            variables.Add(Guid.NewGuid(), videoIDVariable);
            videoIDVariables.Add(videoIDVariable.Name, videoIDVariable);

            return videoIDVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddSplineEndVariable(string variableName)
        {
            Variable variable;

            // An int starting at 0. It is filed in nodeSpecificVariables for emission and in
            // splineEndVariables, so the SplineEndVariables property can list these variables on
            // their own.
            variable = new IntVariable(GenerateUniqueVariableName(variableName), 0);
            variables.Add(Guid.NewGuid(), variable);
            nodeSpecificVariables.Add(variable.Name, variable);
            splineEndVariables.Add(variable.Name, variable);

            return variable;
        }

        /// <summary>
        /// The three overloads differ only in the start value: none, a Vector2, or integer x and y.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddVector2Variable(string variableName)
        {
            Variable vectorVariable;

            vectorVariable = new Vector2Variable(GenerateUniqueVariableName(variableName));
            variables.Add(Guid.NewGuid(), vectorVariable);
            nodeSpecificVariables.Add(vectorVariable.Name, vectorVariable);

            return vectorVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddVector2Variable(string variableName, Vector2 value)
        {
            Variable vectorVariable;

            vectorVariable = new Vector2Variable(GenerateUniqueVariableName(variableName), value);
            variables.Add(Guid.NewGuid(), vectorVariable);
            nodeSpecificVariables.Add(vectorVariable.Name, vectorVariable);

            return vectorVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddVector2Variable(string variableName, int x, int y)
        {
            Vector2 val;
            Variable vectorVariable;

            // Integer x and y are converted into a Vector2 before construction, so x 3 and y 4
            // give the value (3, 4).
            val = new Vector2(x, y);
            vectorVariable = new Vector2Variable(GenerateUniqueVariableName(variableName), val);
            variables.Add(Guid.NewGuid(), vectorVariable);
            nodeSpecificVariables.Add(vectorVariable.Name, vectorVariable);

            return vectorVariable;
        }

        /// <summary>
        /// Used by RegisterMarker and RegisterTriggerVolume through the value overload below; this
        /// overload leaves the start value to Vector3Variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddVector3Variable(string variableName)
        {
            Variable vectorVariable;

            vectorVariable = new Vector3Variable(GenerateUniqueVariableName(variableName));
            variables.Add(Guid.NewGuid(), vectorVariable);
            nodeSpecificVariables.Add(vectorVariable.Name, vectorVariable);

            return vectorVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddVector3Variable(string variableName, Vector3 value)
        {
            Variable vectorVariable;

            vectorVariable = new Vector3Variable(GenerateUniqueVariableName(variableName), value);
            variables.Add(Guid.NewGuid(), vectorVariable);
            nodeSpecificVariables.Add(vectorVariable.Name, vectorVariable);

            return vectorVariable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Variable AddCameraOverrideVariable(string cameraOverrideName, string cameraName)
        {
            // Always created with InitMode.Create. The map key is cameraName rather than the
            // variable name, so the exclusion list for the Camera overrides section must hold
            // camera names.
            CameraOverrideIDVariable cameraOverrideIDVariable = new CameraOverrideIDVariable(GenerateUniqueVariableName(cameraOverrideName), InitMode.Create);

            variables.Add(Guid.NewGuid(), cameraOverrideIDVariable);
            cameraOverrideVariables.Add(cameraName, cameraOverrideIDVariable);

            return cameraOverrideIDVariable;
        }

        /// <summary>
        /// Writes twelve sections in a fixed order, each with a header comment, one declaration per
        /// variable and a blank line. cameraVariables, markerVariables, triggerVolumeVariables and
        /// splineEndVariables get no section; their variables are reached through entityIDVariables
        /// or nodeSpecificVariables.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetDeclarationScript(CScriptFileBuilder fileBuilder, List<string> variablesToExclude)
        {
            GetDeclarationScript(fileBuilder, "Animation variables"        , animationIDVariables         , variablesToExclude);
            GetDeclarationScript(fileBuilder, "Particle Animation variables", particleAnimationIDVariables, variablesToExclude);
            GetDeclarationScript(fileBuilder, "Logic variables"            , logicVariableVariables       , variablesToExclude);
            GetDeclarationScript(fileBuilder, "Entity ID variables"        , entityIDVariables            , variablesToExclude);
            GetDeclarationScript(fileBuilder, "Entity2D ID variables"      , entity2DIDVariables          , variablesToExclude);
            GetDeclarationScript(fileBuilder, "Interaction ID variables"   , interactionIDVariables       , variablesToExclude);
            GetDeclarationScript(fileBuilder, "Node specific variables"    , nodeSpecificVariables        , variablesToExclude);
            GetDeclarationScript(fileBuilder, "Sound variables"            , soundIDVariables             , variablesToExclude);
            GetDeclarationScript(fileBuilder, "Video variables"            , videoIDVariables             , variablesToExclude);
            GetDeclarationScript(fileBuilder, "Sprite ID variables"        , spriteIDVariables            , variablesToExclude);
            GetDeclarationScript(fileBuilder, "Temporary variables"        , tempVariables                , variablesToExclude);
            GetDeclarationScript(fileBuilder, "Camera overrides"           , cameraOverrideVariables      , variablesToExclude);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetDeclarationScript(CScriptFileBuilder fileBuilder, string comment, SortedDictionary<string, Variable> collection, List<string> variablesToExclude)
        {
            // A map is skipped only when empty. If every entry is excluded, the header and the
            // blank line are still written. Entries come out in key order because the maps are
            // SortedDictionary.
            if (collection.Count > 0)
            {
                fileBuilder.AddLine(string.Format("// {0}", comment));
                foreach (KeyValuePair<string, Variable> variable in collection)
                {
                    // Matches dictionary keys, which are variable names for most maps but camera
                    // names for overrides.
                    if (!variablesToExclude.Contains(variable.Key))
                    {
                        fileBuilder.AddLine(variable.Value.GetDeclarationScript());
                    }
                }
                fileBuilder.AddLine("");
            }
        }

        /// <summary>
        /// Walks the same maps in the same order as GetDeclarationScript, using each variable's
        /// GetInitialisationScript. Passing the same exclusion list to both keeps declarations and
        /// initialisations matched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetInitialisationScript(CScriptFunction function, List<string> variablesToExclude)
        {
            GetInitialisationScript(function, "Animation variables"        , animationIDVariables         , variablesToExclude);
            GetInitialisationScript(function, "Particle Animation variables", particleAnimationIDVariables, variablesToExclude);
            GetInitialisationScript(function, "Logic variables"            , logicVariableVariables       , variablesToExclude);
            GetInitialisationScript(function, "Entity ID variables"        , entityIDVariables            , variablesToExclude);
            GetInitialisationScript(function, "Entity2D ID variables"      , entity2DIDVariables          , variablesToExclude);
            GetInitialisationScript(function, "Interaction ID variables"   , interactionIDVariables       , variablesToExclude);
            GetInitialisationScript(function, "Node specific variables"    , nodeSpecificVariables        , variablesToExclude);
            GetInitialisationScript(function, "Sound variables"            , soundIDVariables             , variablesToExclude);
            GetInitialisationScript(function, "Video variables"            , videoIDVariables             , variablesToExclude);
            GetInitialisationScript(function, "Sprite ID variables"        , spriteIDVariables            , variablesToExclude);
            GetInitialisationScript(function, "Temporary variables"        , tempVariables                , variablesToExclude);
            GetInitialisationScript(function, "Camera overrides"           , cameraOverrideVariables      , variablesToExclude);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetInitialisationScript(CScriptFunction function, string comment, SortedDictionary<string, Variable> collection, List<string> variablesToExclude)
        {
            // Same empty-map, header and exclusion rules as the declaration helper.
            if (collection.Count > 0)
            {
                function.AddLine(string.Format("// {0}", comment));
                foreach (KeyValuePair<string, Variable> variable in collection)
                {
                    if (!variablesToExclude.Contains(variable.Key))
                    {
                        function.AddLine(variable.Value.GetInitialisationScript());
                    }
                }
                function.AddLine("");
            }
        }

        /// <summary>
        /// Returns the live map, not a copy, so callers see later AddSplineEndVariable calls and
        /// any change they make alters this collection.
        /// </summary>
        public SortedDictionary<string, Variable> SplineEndVariables
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return splineEndVariables;
            }
        }

        /// <summary>
        /// The master map of every variable created here, temps included. It is ordered by Guid,
        /// and each Guid is random, so its enumeration order has no relation to registration order.
        /// </summary>
        public SortedDictionary<Guid, Variable> Variables
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return variables;
            }
        }

        /// <summary>
        /// A lazy iterator: the loop runs as the caller enumerates, in soundIDVariables key order.
        /// Adding a sound during enumeration makes SortedDictionary throw
        /// InvalidOperationException. Every entry added by AddSoundVariable is a SoundIDVariable,
        /// so each sound yields its path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<string> GetAudioPathNames()
        {
            foreach (KeyValuePair<string, Variable> variable in soundIDVariables)
            {
                if (variable.Value is SoundIDVariable)
                {
                    SoundIDVariable soundIDVariable = (SoundIDVariable)variable.Value;

                    yield return soundIDVariable.SoundPathName;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GenerateUniqueVariableName(string variableName)
        {
            // The base first becomes a valid identifier, then goes to this instance's shared
            // stringBank. The Name-keyed maps depend on the returned strings being distinct, since
            // Add throws on a repeated key.
            string uniqueVariableName = Variable.CreateValidIdentifier( variableName );

            return stringBank.GetUniqueString(uniqueVariableName);
        }

        #region Member variables
        /// <summary>
        /// Every variable created by this class, each under a fresh Guid; nothing here looks a
        /// variable up in it by key.
        /// </summary>
        private SortedDictionary<Guid, Variable> variables = new SortedDictionary<Guid,Variable>();
        private SortedDictionary<string, Variable> interactionIDVariables = new SortedDictionary<string, Variable>();
        /// <summary>
        /// Editor interaction name to variable, separate from interactionIDVariables, which is
        /// keyed by the variable's Name.
        /// </summary>
        private SortedDictionary<string, Variable> interactionNameToVarLookup = new SortedDictionary<string, Variable>();
        private SortedDictionary<string, Variable> entityIDVariables = new SortedDictionary<string, Variable>();
        private SortedDictionary<string, Variable> entity2DIDVariables = new SortedDictionary<string, Variable>();
        private SortedDictionary<string, Variable> nodeSpecificVariables = new SortedDictionary<string, Variable>();
        private SortedDictionary<string, Variable> soundIDVariables = new SortedDictionary<string, Variable>();
        private SortedDictionary<Guid, Variable> soundGuidLookup = new SortedDictionary<Guid, Variable>();
        private SortedDictionary<string, Variable> videoIDVariables = new SortedDictionary<string, Variable>();
        private SortedDictionary<string, Variable> spriteIDVariables = new SortedDictionary<string, Variable>();
        /// <summary>
        /// Holds only the five scratch variables created in the constructor.
        /// </summary>
        private SortedDictionary<string, Variable> tempVariables = new SortedDictionary<string, Variable>();
        private SortedDictionary<string, Variable> animationIDVariables = new SortedDictionary<string, Variable>();
        private SortedDictionary<Guid, Variable> animationGuidLookup = new SortedDictionary<Guid, Variable>();
        private SortedDictionary<string, Variable> particleAnimationIDVariables = new SortedDictionary<string, Variable>();
        private SortedDictionary<string, Variable> particleAnimationNameToVarLookup = new SortedDictionary<string, Variable>();
        /// <summary>
        /// Keys include the CameraEntity suffix added by RegisterCamera.
        /// </summary>
        private SortedDictionary<string, Variable> cameraVariables = new SortedDictionary<string, Variable>();
        /// <summary>
        /// Keyed by camera name, with at most one override per camera.
        /// </summary>
        private SortedDictionary<string, Variable> cameraOverrideVariables = new SortedDictionary<string, Variable>();
        private SortedDictionary<string, Variable> logicVariableVariables = new SortedDictionary<string, Variable>();
        /// <summary>
        /// Keyed by editor-facing logic names; logicVariableVariables holds the same variables
        /// under their raw identifiers.
        /// </summary>
        private SortedDictionary<string, Variable> logicVariableNameToVarLookup = new SortedDictionary<string, Variable>();
        private SortedDictionary<string, MarkerVariables> markerVariables = new SortedDictionary<string, MarkerVariables>();
        /// <summary>
        /// Values are cube or cylinder subclasses depending on the shape given to
        /// RegisterTriggerVolume, and the shape-specific getters cast back to them.
        /// </summary>
        private SortedDictionary<string, TriggerVolumeVariables> triggerVolumeVariables = new SortedDictionary<string, TriggerVolumeVariables>();
        private SortedDictionary<string, NPCVariables> npcVariables = new SortedDictionary<string, NPCVariables>();
        private SortedDictionary<string, ObjectVariables> objectVariables = new SortedDictionary<string, ObjectVariables>();
        private SortedDictionary<string, BillboardVariables> billboardVariables = new SortedDictionary<string, BillboardVariables>();
        private SortedDictionary<string, VideoVariables> videoVariables = new SortedDictionary<string, VideoVariables>();
        private SortedDictionary<string, Variable> splineVariables = new SortedDictionary<string, Variable>();
        /// <summary>
        /// These variables are also in nodeSpecificVariables; this map serves only the
        /// SplineEndVariables property.
        /// </summary>
        private SortedDictionary<string, Variable> splineEndVariables = new SortedDictionary<string, Variable>();
        private Variable tempIntVariable;
        private Variable tempIntVariable2;
        private Variable tempFloatVariable;
        private Variable tempVector2Variable;
        private Variable tempStringVariable;
        /// <summary>
        /// One per instance, shared by every call to GenerateUniqueVariableName on it.
        /// </summary>
        private StringBank stringBank = new StringBank();
        #endregion
    }
}
