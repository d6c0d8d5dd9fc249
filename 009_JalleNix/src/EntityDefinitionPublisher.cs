/*
 * Builds, for one scene, a text file of EntityDefinition blocks and registers with a
 * DependencyCollection every model, geometry, animation and thumbnail those blocks reference.
 * CreateEntityDefinitionsFile opens one HierarchicalTextWriter and passes it, in a fixed order, to
 * the communicator, player, NPC and object publishers. Those publishers gather
 * CharacterDefinitionData or ObjectDefinitionData records from the SceneFile and from
 * ChangeEntityModelNode entries in the LogicDatabase, and drop value-equal duplicates. Each
 * remaining record goes to an entry writer, which emits display names and thumbnails as IDs from
 * the string and sprite StringTables. Every block raises NestedLevel for its body and lowers it
 * again, so each publisher leaves the level where it found it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Dratavex.IO;
using Dratavex.Utils;
using Dratavex.Resource;
using Dratavex.Text;
using Dratavex.Textures;
using System.IO;

namespace JalleNix
{
	/// <summary>
	/// Static-only class with no fields; the only shared state is the writer, the string and sprite
	/// banks and the DependencyCollection passed along the calls.
	/// </summary>
	class EntityDefinitionPublisher
	{
		/// <summary>
		/// Writes &lt;StartupPath&gt;\Definitions\&lt;learningJourneyName&gt;\&lt;scene
		/// name&gt;Definitions.txt and replaces any earlier file, e.g. journey "J1" and scene
		/// "Harbour" give Definitions\J1\HarbourDefinitions.txt. specialCaseDefinitionsUIDS maps
		/// object keys to replacement names and is read only by PublishObjectDefinitions.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static public void CreateEntityDefinitionsFile(string learningJourneyName, Guid localeGuid,
			SceneFile sceneFile, LogicDatabase logicDatabase, 
			StringTable stringBank, StringTable spriteBank, DependencyCollection dependencyCollection, 
			Dictionary<string, string> specialCaseDefinitionsUIDS)
		{
			string definitionsFilename = Path.Combine(Application.StartupPath, "Definitions", learningJourneyName, sceneFile.Name + "Definitions.txt");
			// The per-journey folder may not exist yet; CreateDirectory does nothing when it
			// already does.
			System.IO.Directory.CreateDirectory( System.IO.Path.GetDirectoryName(definitionsFilename) );

			// The file is made writable before CreateText opens it for replacement.
			FileName.MakeFileWritable(definitionsFilename);
			HierarchicalTextWriter writer = new HierarchicalTextWriter( WinLatinFile.CreateText(definitionsFilename) );

			// Section order is fixed: the communicator block, then the player, NPC and object
			// sections, all appended to the same writer.
			PublishCommunicatorDefinition(writer, dependencyCollection);
			PublishPlayerDefinitions(learningJourneyName, sceneFile, localeGuid, logicDatabase, writer, stringBank, spriteBank, dependencyCollection);
			PublishNPCDefinitions(sceneFile, localeGuid, logicDatabase, writer, stringBank, spriteBank, dependencyCollection);
			PublishObjectDefinitions(sceneFile, localeGuid, logicDatabase, writer, stringBank, spriteBank, dependencyCollection, specialCaseDefinitionsUIDS);

			// Closing flushes the text to disk before the file is listed as a dependency.
			writer.Close();

			dependencyCollection.AddDependantFile(definitionsFilename);
		}

		/// <summary>
		/// Ensures
		/// &lt;StartupPath&gt;\Definitions\&lt;journey&gt;\&lt;scene&gt;HandWrittenDefinitions.txt
		/// exists and registers it as a dependency. An existing file is registered as it is and
		/// never overwritten. Only when the file is absent is one created, holding nothing but a
		/// three-line comment header.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static public void CreateHandWrittenDefinitionsFile(string learningJourneyName, SceneFile sceneFile, DependencyCollection dependancyCollection)
		{
			string filename = Path.Combine(Application.StartupPath, "Definitions", learningJourneyName, sceneFile.Name + "HandWrittenDefinitions.txt");
			if (File.Exists(filename))
			{
				dependancyCollection.AddDependantFile(filename);
				return;
			}

			// Each header line ends in an explicit CRLF, so the file has Windows line endings
			// whatever the stream's NewLine is.
			string defText = "";
			defText += "//--------------------------------------------------------------------------\r\n";
			defText += "// Hand written Definitions\r\n";
			defText += "//--------------------------------------------------------------------------\r\n";

			Directory.CreateDirectory(Path.GetDirectoryName(filename));

			FileName.MakeFileWritable(filename);
			// The using block disposes the stream, so the file is flushed and closed before it is
			// registered below.
			using (StreamWriter outputStream = WinLatinFile.CreateText(filename))
			{
				outputStream.Write(defText);
			}
			dependancyCollection.AddDependantFile(filename);

		}

		/// <summary>
		/// Emits a fixed "Communicator" block whose only property is the model path. The block
		/// names the model without an extension, while the dependency is registered under Models
		/// with ".model" appended.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static private void PublishCommunicatorDefinition(HierarchicalTextWriter writer, DependencyCollection dependancyCollection)
		{
			writer.WriteLine("EntityDefinition \"Communicator\"");
			writer.WriteLine("{");
			// The body is indented one level and the level is restored before the closing brace;
			// the blank line separates this block from the next.
			writer.NestedLevel += 1;
			writer.WriteLine("Model \"AuthoringTool/StartPoint\"");
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			writer.WriteLine("");

			const string communicatorModelPath = "Models/AuthoringTool/StartPoint.model";
			dependancyCollection.AddDependantModelFile(Path.Combine(Application.StartupPath, communicatorModelPath));
		}

		/// <summary>
		/// Resolves a character's assets and movement ranges from the file named by
		/// CharacterFilePathName, writes one EntityDefinition block, then registers the thumbnail,
		/// model, optional geometry and six animations. The source is picked by an exact,
		/// case-sensitive extension match: .compiledcharacter goes through AssetManager, .character
		/// through CharacterFile.Load, and .p3d uses built-in defaults. Any other extension leaves
		/// every path empty and every rate 0, and the block is still written with those values.
		/// learningJourneyName and sceneName are read only when IsPlayer is true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static private void PublishCharacterDefinitionEntry(HierarchicalTextWriter writer, CharacterDefinitionData characterDefinitionData,
			StringTable stringBank, StringTable spriteBank, string learningJourneyName, string sceneName, DependencyCollection dependancyCollection)
		{
			string thumbnailImage = "";
			string modelFileName = "";
			string geometryFileName = "";
			string idleAnimationFileName = "";
			string walkAnimationFileName = "";
			string runAnimationFileName = "";
			string backstepAnimationFileName = "";
			string pickupAnimationFileName = "";
			string putdownAnimationFileName = "";
			// Each movement setting is a lower/upper pair written as two numbers on one line, e.g.
			// "WalkSpeed 100 120" for the .p3d defaults below.
			float lowerAccelerationRate = 0.0f;
			float upperAccelerationRate = 0.0f;
			float lowerDecelerationRate = 0.0f;
			float upperDecelerationRate = 0.0f;
			float lowerAngularAccelerationRate = 0.0f;
			float upperAngularAccelerationRate = 0.0f;
			float lowerAngularDecelerationRate = 0.0f;
			float upperAngularDecelerationRate = 0.0f;
			float lowerWalkSpeed = 0.0f;
			float upperWalkSpeed = 0.0f;
			float lowerRunSpeed = 0.0f;
			float upperRunSpeed = 0.0f;
			float lowerSidestepSpeed = 0.0f;
			float upperSidestepSpeed = 0.0f;
			float lowerBackstepSpeed = 0.0f;
			float upperBackstepSpeed = 0.0f;
			float lowerTurnSpeed = 0.0f;
			float upperTurnSpeed = 0.0f;
			float lowerMovementAnimationSpeed = 0.0f;
			float upperMovementAnimationSpeed = 0.0f;

			if( Path.GetExtension(characterDefinitionData.CharacterFilePathName) == ".compiledcharacter" )
			{
				// Compiled characters are fetched through the AssetManager singleton by their full
				// path.
				CompiledCharacterFile compiledCharacterFile = AssetManager.Instance.GetCompiledCharacter(characterDefinitionData.CharacterFilePathName);

				thumbnailImage = compiledCharacterFile.InteractionThumbnailPathName;
				modelFileName = compiledCharacterFile.ModelPathName;
				geometryFileName = compiledCharacterFile.GeometryPathName;

				idleAnimationFileName = compiledCharacterFile.GetAnimationPathName( CompiledCharacterFile.CharacterAnimation.Idle );
				walkAnimationFileName = compiledCharacterFile.GetAnimationPathName(CompiledCharacterFile.CharacterAnimation.Walk);
				runAnimationFileName = compiledCharacterFile.GetAnimationPathName(CompiledCharacterFile.CharacterAnimation.Run);
				backstepAnimationFileName = compiledCharacterFile.GetAnimationPathName(CompiledCharacterFile.CharacterAnimation.Walk);
				pickupAnimationFileName = compiledCharacterFile.GetAnimationPathName(CompiledCharacterFile.CharacterAnimation.Pickup);
				putdownAnimationFileName = compiledCharacterFile.GetAnimationPathName(CompiledCharacterFile.CharacterAnimation.Putdown);

				lowerAccelerationRate = compiledCharacterFile.AccelerationLower;
				upperAccelerationRate = compiledCharacterFile.AccelerationUpper;
				lowerDecelerationRate = compiledCharacterFile.DeceleractionLower;
				upperDecelerationRate = compiledCharacterFile.DecelerationUpper;

				lowerAngularAccelerationRate = compiledCharacterFile.AngularAccelerationLower;
				upperAngularAccelerationRate = compiledCharacterFile.AngularAccelerationUpper;
				lowerAngularDecelerationRate = compiledCharacterFile.AngularDecelerationLower;
				upperAngularDecelerationRate = compiledCharacterFile.AngularDecelerationUpper;

				lowerWalkSpeed = compiledCharacterFile.WalkSpeedLower;
				upperWalkSpeed = compiledCharacterFile.WalkSpeedUpper;
				lowerRunSpeed = compiledCharacterFile.RunSpeedLower;
				upperRunSpeed = compiledCharacterFile.RunSpeedUpper;
				lowerSidestepSpeed = compiledCharacterFile.SideStepSpeedLower;
				upperSidestepSpeed = compiledCharacterFile.SideStepSpeedUpper;

				lowerBackstepSpeed = compiledCharacterFile.WalkBackwardSpeedLower;
				upperBackstepSpeed = compiledCharacterFile.WalkBackwardSpeedUpper;
				lowerTurnSpeed = compiledCharacterFile.TurnSpeedLower;
				upperTurnSpeed = compiledCharacterFile.TurnSpeedUpper;

				lowerMovementAnimationSpeed = compiledCharacterFile.MovementAnimationSpeedLower;
				upperMovementAnimationSpeed = compiledCharacterFile.MovementAnimationSpeedUpper;
			}
			else if( Path.GetExtension(characterDefinitionData.CharacterFilePathName) == ".character" )
			{
				CharacterFile characterFile = CharacterFile.Load( characterDefinitionData.CharacterFilePathName );

				thumbnailImage = characterFile.Thumbnail2Filename;
				modelFileName = characterFile.MainModelFileName;
				geometryFileName = characterFile.GeometryFileName;
				
				idleAnimationFileName = characterFile.IdleAnimation;
				walkAnimationFileName = characterFile.WalkAnimation;
				runAnimationFileName = characterFile.RunAnimation;
				backstepAnimationFileName = characterFile.BackstepAnimation;
				pickupAnimationFileName = characterFile.PickupAnimation;
				putdownAnimationFileName = characterFile.PutdownAnimation;

				lowerAccelerationRate = characterFile.LowerAccelerationRate;
				upperAccelerationRate = characterFile.UpperAccelerationRate;
				lowerDecelerationRate = characterFile.LowerDecelerationRate;
				upperDecelerationRate = characterFile.UpperDecelerationRate;

				lowerAngularAccelerationRate = characterFile.LowerAngularAccelerationRate;
				upperAngularAccelerationRate = characterFile.UpperAngularAccelerationRate;
				lowerAngularDecelerationRate = characterFile.LowerAngularDecelerationRate;
				upperAngularDecelerationRate = characterFile.UpperAngularDecelerationRate;

				lowerWalkSpeed = characterFile.LowerWalkSpeed;
				upperWalkSpeed = characterFile.UpperWalkSpeed;
				lowerRunSpeed = characterFile.LowerRunSpeed;
				upperRunSpeed = characterFile.UpperRunSpeed;
				lowerSidestepSpeed = characterFile.LowerSidestepSpeed;
				upperSidestepSpeed = characterFile.UpperSidestepSpeed;

				lowerBackstepSpeed = characterFile.LowerBackstepSpeed;
				upperBackstepSpeed = characterFile.UpperBackstepSpeed;
				lowerTurnSpeed = characterFile.LowerTurnSpeed;
				upperTurnSpeed = characterFile.UpperTurnSpeed;

				lowerMovementAnimationSpeed = characterFile.LowerMovementAnimationSpeed;
				upperMovementAnimationSpeed = characterFile.UpperMovementAnimationSpeed;
			}
			else if( Path.GetExtension(characterDefinitionData.CharacterFilePathName) == ".p3d" )
			{
				// A .p3d character has no descriptor file, so every such character gets a blank
				// silhouette thumbnail, a shared player geometry file, fixed animation names and
				// fixed rates.
				thumbnailImage = "Common\\Thumbnails\\Silhouette\\Thumb_BlankMale.dds";
				// The model path is made relative by stripping "<StartupPath>\" from its start,
				// ignoring case; a path outside StartupPath stays rooted, and the dependency code
				// below handles that case.
				modelFileName = Dratavex.Text.StringHelper.RemoveICaseSubStringFromStart(characterDefinitionData.CharacterFilePathName, Application.StartupPath + Path.DirectorySeparatorChar);
				geometryFileName = "Characters\\PlayerCharacter.geom";

				idleAnimationFileName = "AidlPercMstpSnonWnonDnon01.rtm";
				walkAnimationFileName = "AmovPercMwlkSnonWnonDf.rtm";
				runAnimationFileName = "AmovPercMrunSnonWnonDf.rtm";
				backstepAnimationFileName = "AmovPercMwlkSnonWnonDb.rtm";
				pickupAnimationFileName = "AmovPercMrunSnonWnonDf.rtm";
				putdownAnimationFileName = "AmovPercMrunSnonWnonDf.rtm";

				lowerAccelerationRate = 300.0f;
				upperAccelerationRate = 400.0f;
				lowerDecelerationRate = 1100.0f;
				upperDecelerationRate = 1200.0f;

				lowerAngularAccelerationRate = 350.0f;
				upperAngularAccelerationRate = 400.0f;
				lowerAngularDecelerationRate = 1000.0f;
				upperAngularDecelerationRate = 1100.0f;

				lowerWalkSpeed = 100.0f;
				upperWalkSpeed = 120.0f;
				lowerRunSpeed = 200.0f;
				upperRunSpeed = 200.0f;
				lowerSidestepSpeed = 60.0f;
				upperSidestepSpeed = 60.0f;

				lowerBackstepSpeed = 40.0f;
				upperBackstepSpeed = 40.0f;
				lowerTurnSpeed = 100.0f;
				upperTurnSpeed = 120.0f;

				lowerMovementAnimationSpeed = 0.0075f;
				upperMovementAnimationSpeed = 0.0075f;
			}
			writer.WriteLine("EntityDefinition \"{0}\"", characterDefinitionData.DefinitionName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;

			// DisplayName and Thumbnail are written as the IDs the string and sprite banks return
			// for these values, not as the values themselves.
			string displayName = stringBank.GetStringID(characterDefinitionData.DisplayName);
			writer.WriteLine("DisplayName \"{0}\"", displayName);
			string thumbnailImageRelativePath = spriteBank.GetStringID(thumbnailImage);
			writer.WriteLine("Thumbnail \"{0}\"", thumbnailImageRelativePath);
			// Backslashes become forward slashes in the written model path, e.g.
			// "Characters\Guard.p3d" is written as "Characters/Guard.p3d".
			writer.WriteLine("Model \"{0}\"", modelFileName.Replace('\\', '/') );
			// Geometry is written for every collidable character, even when its path is empty.
			// ".geom" is removed, so "Characters\PlayerCharacter.geom" is written as
			// "Characters/PlayerCharacter".
			if( characterDefinitionData.IsCollidable )
			{
				string sceneGeometryFilePath = geometryFileName;
				sceneGeometryFilePath = sceneGeometryFilePath.Replace('\\', '/');
				sceneGeometryFilePath = sceneGeometryFilePath.Replace(".geom", "");
				writer.WriteLine("Geometry \"{0}\"", sceneGeometryFilePath);
			}
			// Player blocks also point at the scene's 2D inventory and HUD graphs, named
			// "<journey>/<scene>Inventory" and "<journey>/<scene>HUD".
			if(characterDefinitionData.IsPlayer)
			{
				writer.WriteLine("InventorySceneGraph2D \"{0}/{1}Inventory\"", learningJourneyName, sceneName);
				writer.WriteLine("HUDSceneGraph2D \"{0}/{1}HUD\"", learningJourneyName, sceneName);
			}
			// Animation paths lose any ".anim" and have backslashes turned into slashes; names
			// without ".anim", such as the .p3d defaults ending in ".rtm", pass through unchanged
			// apart from slashes.
			writer.WriteLine("IdleAnimation \"{0}\"", (idleAnimationFileName.Replace(".anim", "")).Replace('\\', '/'));
			writer.WriteLine("WalkAnimation \"{0}\"", (walkAnimationFileName.Replace(".anim", "")).Replace('\\', '/'));
			writer.WriteLine("RunAnimation \"{0}\"", (runAnimationFileName.Replace(".anim", "")).Replace('\\', '/'));
			writer.WriteLine("BackstepAnimation \"{0}\"", (backstepAnimationFileName.Replace(".anim", "")).Replace('\\', '/'));
			writer.WriteLine("PickupAnimation \"{0}\"", (pickupAnimationFileName.Replace(".anim", "")).Replace('\\', '/'));
			writer.WriteLine("PutdownAnimation \"{0}\"", (putdownAnimationFileName.Replace(".anim", "")).Replace('\\', '/'));

			writer.WriteLine("AccelerationRate {0} {1}", lowerAccelerationRate, upperAccelerationRate);
			writer.WriteLine("DecelerationRate {0} {1}", lowerDecelerationRate, upperDecelerationRate);
			writer.WriteLine("AngularAccelerationRate {0} {1}", lowerAngularAccelerationRate, upperAngularAccelerationRate);
			writer.WriteLine("AngularDecelerationRate {0} {1}", lowerAngularDecelerationRate, upperAngularDecelerationRate);
			writer.WriteLine("WalkSpeed {0} {1}", lowerWalkSpeed, upperWalkSpeed);
			writer.WriteLine("RunSpeed {0} {1}", lowerRunSpeed, upperRunSpeed);
			writer.WriteLine("SidestepSpeed {0} {1}", lowerSidestepSpeed, upperSidestepSpeed);
			writer.WriteLine("BackstepSpeed {0} {1}", lowerBackstepSpeed, upperBackstepSpeed);
			writer.WriteLine("TurnSpeed {0} {1}", lowerTurnSpeed, upperTurnSpeed);
			writer.WriteLine("MovementAnimationSpeed {0} {1}", lowerMovementAnimationSpeed, upperMovementAnimationSpeed);
			// F8 fixes eight decimal places, so a distance of 125 is written as 125 followed by
			// eight zero decimals.
			writer.WriteLine("InteractionDistance {0:F8}", characterDefinitionData.InteractionDistance);

			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			writer.WriteLine("");

			// The thumbnail is registered by its original relative path, not by the bank ID
			// written above.
			dependancyCollection.AddDependantTextureFileRelative(thumbnailImage);

			// A model that is not .p3d is resolved under <StartupPath>\Models. A .p3d model is
			// kept as it is when rooted, as happens when the prefix strip found nothing to strip,
			// and is otherwise resolved against StartupPath itself.
			if( Path.GetExtension(modelFileName) != ".p3d" )
			{
				string theModelFileName = Path.Combine(Application.StartupPath, "Models", modelFileName);
				dependancyCollection.AddDependantModelFile(theModelFileName);
			}
			else
			{
				string theModelFileName = "";
				if ( Path.IsPathRooted(modelFileName) )
				{
					theModelFileName = modelFileName;
				}
				else
				{
					theModelFileName = Path.Combine(Application.StartupPath, modelFileName);
				}

				dependancyCollection.AddDependantModelFile(theModelFileName);
			}
			// Geometry is registered only for collidable characters with a non-empty path, and is
			// resolved under <StartupPath>\Models.
			if( characterDefinitionData.IsCollidable )
			{
				if(geometryFileName != "")
				{
					string theGeometryFileName = Path.Combine(Application.StartupPath, "Models", geometryFileName);
					dependancyCollection.AddDependantFile(theGeometryFileName);
				}
			}

			// Animations are registered by their raw names, including any ".anim" that the written
			// lines dropped.
			dependancyCollection.AddDependantAnimationFileRelative(idleAnimationFileName);
			dependancyCollection.AddDependantAnimationFileRelative(walkAnimationFileName);
			dependancyCollection.AddDependantAnimationFileRelative(runAnimationFileName);
			dependancyCollection.AddDependantAnimationFileRelative(backstepAnimationFileName);
			dependancyCollection.AddDependantAnimationFileRelative(pickupAnimationFileName);
			dependancyCollection.AddDependantAnimationFileRelative(putdownAnimationFileName);
		}


		/// <summary>
		/// Writes the "Player" section. The scene's own player character always comes first as
		/// "PlayerDefinition". Each connected ChangeEntityModelNode that swaps the "Player" entity
		/// to a character model then adds one more player definition, unless a value-equal one is
		/// already listed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static private void PublishPlayerDefinitions(string learningJourneyName, SceneFile sceneFile, Guid localeGuid, LogicDatabase logicDatabase, 
			HierarchicalTextWriter writer, StringTable stringBank, StringTable spriteBank, DependencyCollection dependancyCollection)
		{
			// Determine if there are any character definitions active in the system
			List<CharacterDefinitionData> characterDefinitionList = new List<CharacterDefinitionData>();

			writer.WriteLine("//-----------------------------------------------------------------------------");
			writer.WriteLine("// Player");
			writer.WriteLine("//-----------------------------------------------------------------------------");						

			// force add player character
			CharacterDefinitionData mainCharacterDefinitionData = new CharacterDefinitionData();
			// Player definitions are always collidable with an interaction distance of 125,
			// whatever the scene data says.
			mainCharacterDefinitionData.DefinitionName = "PlayerDefinition";
			// Path.Combine returns the second argument unchanged when it is rooted, so an absolute
			// CharacterFilePath is used without the StartupPath prefix.
			mainCharacterDefinitionData.CharacterFilePathName = Path.Combine(Application.StartupPath, sceneFile.PlayerCharacterData.CharacterFilePath);
			mainCharacterDefinitionData.IsPlayer = true;
			mainCharacterDefinitionData.IsCollidable = true;
			mainCharacterDefinitionData.InteractionDistance = 125.0f;
			mainCharacterDefinitionData.DisplayName = sceneFile.LocalisedStringTable.GetLocaleString(sceneFile.PlayerCharacterData.PlayerNameStringGuid, localeGuid);
			characterDefinitionList.Add(mainCharacterDefinitionData);

			foreach(LogicNode logicNode in logicDatabase.ConnectedNodes)
			{
				// Only ChangeEntityModelNode instances matter; every other node in ConnectedNodes
				// is ignored.
				if(logicNode is ChangeEntityModelNode)
				{
					ChangeEntityModelNode changeEntityModelNode = (ChangeEntityModelNode)logicNode;

					// Do not process nodes that are not characters
					if(changeEntityModelNode.ModelProperty.TypeModel != ModelProperty.ModelType.Character)
					{
						continue;
					}

					// Only process the player who will have a specific file name
					if(changeEntityModelNode.EntityProperty.EntityName != "Player")
					{
						continue;
					}

					{
						// List.Contains below uses the value Equals of CharacterDefinitionData, so
						// two nodes that swap the player to the same asset yield a single
						// definition.
						CharacterDefinitionData characterDefinitionData = new CharacterDefinitionData();

						// Spaces are removed from the asset's base name to form the definition
						// name, e.g. asset "Characters\Field Medic.character" gives
						// "PlayerDefinition_FieldMedic" followed by EntityDefinitionSuffix.
						String fileName = Path.GetFileNameWithoutExtension(changeEntityModelNode.ModelProperty.AssetFilePath).Replace(" ","");
						characterDefinitionData.DefinitionName = "PlayerDefinition_" + fileName + ScenePublisher.EntityDefinitionSuffix;

						characterDefinitionData.CharacterFilePathName = Path.Combine( Application.StartupPath, changeEntityModelNode.ModelProperty.AssetFilePath );

						characterDefinitionData.IsPlayer = true;
						characterDefinitionData.IsCollidable = true;
						characterDefinitionData.InteractionDistance = 125.0f;

						// Every player variant reuses the scene player's localised name, so
						// variants differ only in definition name and character file.
						characterDefinitionData.DisplayName = sceneFile.LocalisedStringTable.GetLocaleString(sceneFile.PlayerCharacterData.PlayerNameStringGuid, localeGuid);

						// Do not add duplicate definitions
						if(characterDefinitionList.Contains(characterDefinitionData) == false)
						{
							characterDefinitionList.Add(characterDefinitionData);
						}
					}
				}
			}

			foreach(CharacterDefinitionData characterDefinitionData in characterDefinitionList)
			{
				PublishCharacterDefinitionEntry(writer, characterDefinitionData, stringBank, spriteBank, 
										learningJourneyName, sceneFile.Name, dependancyCollection);
			}
		}
		

		/// <summary>
		/// Writes the "NPCs" section from a dictionary keyed by entity name. First comes one base
		/// definition per NPCData entry and per SelrovelCharacterData entry, then one per connected
		/// ChangeEntityModelNode that changes a non-player entity to a character model. Blocks are
		/// written grouped by entity key, and each group keeps the order in which its definitions
		/// were added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static private void PublishNPCDefinitions(SceneFile sceneFile, Guid localeGuid, LogicDatabase logicDatabase, 
								HierarchicalTextWriter writer, StringTable stringBank, StringTable spriteBank, DependencyCollection dependancyCollection)
		{
			// Add npc
			writer.WriteLine("//-----------------------------------------------------------------------------");
			writer.WriteLine("// NPCs");
			writer.WriteLine("//-----------------------------------------------------------------------------");

			// Determine if there are any character definitions active in the system
			Dictionary<string, List<CharacterDefinitionData>> characterDefinitionList = new Dictionary<string, List<CharacterDefinitionData>>();

			// Need to add all the npcs found in the scene file
			foreach(KeyValuePair<string,NPCData> npcPair in sceneFile.NPCData)
			{
				// Dictionary.Add throws ArgumentException if a name appears in both NPCData and
				// SelrovelCharacterData.
				characterDefinitionList.Add(npcPair.Key, new List<CharacterDefinitionData>());
				
				CharacterDefinitionData characterDefinitionData = new CharacterDefinitionData();
				
				// Base definitions are named by the entity key plus EntityDefinitionSuffix.
				characterDefinitionData.DefinitionName = npcPair.Key + ScenePublisher.EntityDefinitionSuffix;
				characterDefinitionData.CharacterFilePathName = Path.Combine(Application.StartupPath, npcPair.Value.CharacterFilePath);
				characterDefinitionData.IsPlayer = false;

				characterDefinitionData.IsCollidable = npcPair.Value.IsCollidable;
				characterDefinitionData.InteractionDistance = npcPair.Value.InteractionDistance;
				characterDefinitionData.DisplayName = sceneFile.LocalisedStringTable.GetLocaleString(npcPair.Value.DisplayNameStringGuid, localeGuid);

				characterDefinitionList[npcPair.Key].Add(characterDefinitionData);
			}

			foreach( KeyValuePair<string,SelrovelCharacterData> idPair in sceneFile.SelrovelCharacterData )
			{
				characterDefinitionList.Add(idPair.Key, new List<CharacterDefinitionData>());

				CharacterDefinitionData characterDefinitionData = new CharacterDefinitionData();

				characterDefinitionData.DefinitionName = idPair.Key + ScenePublisher.EntityDefinitionSuffix;
				characterDefinitionData.CharacterFilePathName = Path.Combine(Application.StartupPath, idPair.Value.CharacterFilePath);
				characterDefinitionData.IsPlayer = false;

				characterDefinitionData.IsCollidable = idPair.Value.IsCollidable;
				characterDefinitionData.InteractionDistance = idPair.Value.InteractionDistance;
				characterDefinitionData.DisplayName = sceneFile.LocalisedStringTable.GetLocaleString(idPair.Value.DisplayNameStringGuid, localeGuid);

				characterDefinitionList[idPair.Key].Add(characterDefinitionData);
			}

			foreach(LogicNode logicNode in logicDatabase.ConnectedNodes)
			{
				if(logicNode is ChangeEntityModelNode)
				{
					ChangeEntityModelNode changeEntityModelNode = (ChangeEntityModelNode)logicNode;

					// Do not process nodes that are not characters
					if(changeEntityModelNode.ModelProperty.TypeModel != ModelProperty.ModelType.Character)
					{
						continue;
					}

					// Only process NOT the player who will have a specific file name
					if(changeEntityModelNode.EntityProperty.EntityName == "Player")
					{
						continue;
					}

					// Create a unique name for use when creating the entity
					string tempEntityName = changeEntityModelNode.EntityProperty.EntityName;
					string modelFileName = Path.GetFileNameWithoutExtension(changeEntityModelNode.ModelProperty.AssetFilePath).Replace(" ", "");
					
					CharacterDefinitionData characterDefinitionData = new CharacterDefinitionData();
					// Swap definitions add "_" and the space-free asset name, e.g. entity "Guard"
					// with asset "Guard Red.character" gives "Guard_GuardRed" followed by the
					// suffix.
					characterDefinitionData.DefinitionName = tempEntityName + "_" + modelFileName + ScenePublisher.EntityDefinitionSuffix;
					// Collision, distance and display name come from the entity's NPCData or
					// SelrovelCharacterData entry, while the character file comes from the node's
					// asset.
					if( sceneFile.NPCData.ContainsKey(tempEntityName) )
					{
						// NPC editor character
						NPCData npcData = sceneFile.NPCData[tempEntityName];
						
						characterDefinitionData.CharacterFilePathName = Path.Combine( Application.StartupPath, changeEntityModelNode.ModelProperty.AssetFilePath );
			
						characterDefinitionData.IsCollidable = npcData.IsCollidable;
						characterDefinitionData.InteractionDistance = npcData.InteractionDistance;
						characterDefinitionData.DisplayName = sceneFile.LocalisedStringTable.GetLocaleString(npcData.DisplayNameStringGuid, localeGuid);
					}
					else if( sceneFile.SelrovelCharacterData.ContainsKey(tempEntityName) )
					{
						// VBS2 placed character
						SelrovelCharacterData selrovelCharacterData = sceneFile.SelrovelCharacterData[tempEntityName];

						characterDefinitionData.CharacterFilePathName = Path.Combine( Application.StartupPath, changeEntityModelNode.ModelProperty.AssetFilePath );

						characterDefinitionData.IsCollidable = selrovelCharacterData.IsCollidable;
						characterDefinitionData.InteractionDistance = selrovelCharacterData.InteractionDistance;
						characterDefinitionData.DisplayName = sceneFile.LocalisedStringTable.GetLocaleString(selrovelCharacterData.DisplayNameStringGuid, localeGuid);
					}
					else
					{
						// Something wrong or old scene
						continue;
					}

					characterDefinitionData.IsPlayer = false;

					// The lookup cannot miss, because only keys added in the first two loops reach
					// this point; repeats are dropped by value Equals.
					if(characterDefinitionList[tempEntityName].Contains(characterDefinitionData) == false)
					{
						characterDefinitionList[tempEntityName].Add(characterDefinitionData);
					}
				}
			}

			foreach( KeyValuePair<string,List<CharacterDefinitionData>> npc in characterDefinitionList )
			{
				foreach (CharacterDefinitionData characterDefinitionData in npc.Value)
				{
					// Journey and scene names are passed empty because they are read only for
					// player definitions, and IsPlayer is false here.
					PublishCharacterDefinitionEntry(writer, characterDefinitionData, stringBank, spriteBank, 
											"", "", dependancyCollection);
				}
			}
		}

		
		/// <summary>
		/// Writes the "Objects" section the same way as the NPCs, keyed by ObjectData entity name.
		/// It emits one base definition per ObjectData entry, then one per connected
		/// ChangeEntityModelNode with an object model whose entity exists in ObjectData. Model,
		/// geometry and thumbnail paths come from GetObjectModelFilePaths. Names, descriptions,
		/// collision and distance come from the ObjectData entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static private void PublishObjectDefinitions(SceneFile sceneFile, Guid localeGuid, LogicDatabase logicDatabase, 
								HierarchicalTextWriter writer, StringTable stringBank, StringTable spriteBank, DependencyCollection dependancyCollection,
							    Dictionary<string, string> specialCaseDefinitionsUIDS)
		{
			writer.WriteLine("//-----------------------------------------------------------------------------");
			writer.WriteLine("// Objects");
			writer.WriteLine("//------------------------------------------------------------------------------");

			Dictionary<string, List<ObjectDefinitionData>> objectDefinitionList = new Dictionary<string, List<ObjectDefinitionData>>();

			foreach(KeyValuePair<string, ObjectData> objectPair in sceneFile.ObjectData)
			{
				List<ObjectDefinitionData> definitionList = new List<ObjectDefinitionData>();
				
				ObjectDefinitionData objectDefinitionData = new ObjectDefinitionData();
				
				// If ObjectFilePath is rooted, Path.Combine returns it unchanged instead of
				// prefixing StartupPath.
				string objectFullPathName = Path.Combine(Application.StartupPath, objectPair.Value.ObjectFilePath);
				string modelFilePath;
				string geometryFilePath;
				string interactionThumbnailFilePath;
				GetObjectModelFilePaths(objectFullPathName, out modelFilePath, out geometryFilePath, out interactionThumbnailFilePath);

				objectDefinitionData.ModelFileName = modelFilePath;
				objectDefinitionData.GeometryFileName = geometryFilePath;
				objectDefinitionData.InteractionThumbnailFileName = interactionThumbnailFilePath;

				objectDefinitionData.DefinitionName = objectPair.Key + ScenePublisher.EntityDefinitionSuffix;
				// A special-case key replaces the definition name and inserts the mapped value as
				// a folder before the model file name. For example, model "Props\crate.model" with
				// mapped value "Alt" becomes "Props\Alt\crate.model", with definition "Alt" plus
				// the suffix. Geometry and thumbnail paths are left as they are.
				if (specialCaseDefinitionsUIDS.ContainsKey(objectPair.Key))
				{				
					objectDefinitionData.DefinitionName = specialCaseDefinitionsUIDS[objectPair.Key] + ScenePublisher.EntityDefinitionSuffix;
					string rootPath = Path.GetDirectoryName(objectDefinitionData.ModelFileName);
					string fileName = Path.GetFileName(objectDefinitionData.ModelFileName);
					objectDefinitionData.ModelFileName = Path.Combine(rootPath, specialCaseDefinitionsUIDS[objectPair.Key], fileName);
				}

				objectDefinitionData.DisplayName = sceneFile.LocalisedStringTable.GetLocaleString(objectPair.Value.DisplayNameStringGuid, localeGuid);
				objectDefinitionData.Description = sceneFile.LocalisedStringTable.GetLocaleString(objectPair.Value.DescriptionStringGuid, localeGuid);
				objectDefinitionData.InventoryDescription = sceneFile.LocalisedStringTable.GetLocaleString(objectPair.Value.InventoryDescriptionStringGuid, localeGuid);
				objectDefinitionData.IsCollidable = objectPair.Value.IsCollidable;
				objectDefinitionData.InteractionDistance = objectPair.Value.InteractionDistance;
				definitionList.Add(objectDefinitionData);

				// Keys are unique here because they come from the ObjectData dictionary.
				objectDefinitionList.Add(objectPair.Key, definitionList);
			}

			// Need to add all the objects found in the scene file
			foreach(LogicNode logicNode in logicDatabase.ConnectedNodes)
			{
				if(logicNode is ChangeEntityModelNode)
				{
					ChangeEntityModelNode changeEntityModelNode = (ChangeEntityModelNode)logicNode;

					// Only process object
					if(changeEntityModelNode.ModelProperty.TypeModel != ModelProperty.ModelType.Object)
					{
						continue;
					} 

					ObjectDefinitionData objectDefinitionData = new ObjectDefinitionData();
					string objectFullPathName = Path.Combine(Application.StartupPath, changeEntityModelNode.ModelProperty.AssetFilePath);
					string modelFilePath;
					string geometryFilePath;
					string interactionThumbnailFilePath;
					GetObjectModelFilePaths(objectFullPathName, out modelFilePath, out geometryFilePath, out interactionThumbnailFilePath);

					objectDefinitionData.ModelFileName = modelFilePath;
					objectDefinitionData.GeometryFileName = geometryFilePath;
					objectDefinitionData.InteractionThumbnailFileName = interactionThumbnailFilePath;

					// The name joins the entity name and the space-free asset name, so an entity
					// swapped to several models gets one definition per model.
					objectDefinitionData.DefinitionName = changeEntityModelNode.EntityProperty.EntityName + "_" + Path.GetFileNameWithoutExtension(changeEntityModelNode.ModelProperty.AssetFilePath).Replace(" ","") + ScenePublisher.EntityDefinitionSuffix;

					// Have to do a look up for data in the object xml file for entities 
					// which are object in their own right
					if( !sceneFile.ObjectData.ContainsKey(changeEntityModelNode.EntityProperty.EntityName) )
					{
						// Something wrong or old scene
						continue;
					}
					// Text and collision settings come from the entity's own ObjectData entry;
					// only the asset-derived paths differ from the base definition.
					ObjectData tempObjectData = sceneFile.ObjectData[changeEntityModelNode.EntityProperty.EntityName];
					objectDefinitionData.DisplayName = sceneFile.LocalisedStringTable.GetLocaleString(tempObjectData.DisplayNameStringGuid, localeGuid);
					objectDefinitionData.Description = sceneFile.LocalisedStringTable.GetLocaleString(tempObjectData.DescriptionStringGuid, localeGuid);
					objectDefinitionData.InventoryDescription = sceneFile.LocalisedStringTable.GetLocaleString(tempObjectData.InventoryDescriptionStringGuid, localeGuid);
					objectDefinitionData.IsCollidable = tempObjectData.IsCollidable;
					objectDefinitionData.InteractionDistance = tempObjectData.InteractionDistance;
					// The lookup cannot miss, since every ObjectData key received a list above;
					// duplicates are dropped by value Equals.
					if(objectDefinitionList[changeEntityModelNode.EntityProperty.EntityName].Contains(objectDefinitionData) == false)
					{
						objectDefinitionList[changeEntityModelNode.EntityProperty.EntityName].Add(objectDefinitionData);
					}
				}
			}

			// Journey and scene names are passed empty because PublishObjectDefinitionEntry does
			// not read them.
			foreach( KeyValuePair<string,List<ObjectDefinitionData>> obj in objectDefinitionList )
				foreach( ObjectDefinitionData objectDefinitionData in obj.Value )
					PublishObjectDefinitionEntry(writer, objectDefinitionData, stringBank, spriteBank, "", "", dependancyCollection);
		}

				
		/// <summary>
		/// Writes one object block: display name, both descriptions and thumbnail as bank IDs, then
		/// the model path with forward slashes, optional geometry and the interaction distance. It
		/// then registers the thumbnail, model and geometry dependencies. learningJourneyName and
		/// sceneName are not used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static private void PublishObjectDefinitionEntry(HierarchicalTextWriter writer, ObjectDefinitionData objectDefinitionData,
						StringTable stringBank, StringTable spriteBank, string learningJourneyName, string sceneName, DependencyCollection dependancyCollection)
		{
			writer.WriteLine("EntityDefinition \"{0}\"", objectDefinitionData.DefinitionName);
			writer.WriteLine("{");
			writer.NestedLevel += 1;

			string displayName = stringBank.GetStringID(objectDefinitionData.DisplayName);
			writer.WriteLine("DisplayName \"{0}\"", displayName);
			string description = stringBank.GetStringID(objectDefinitionData.Description);
			writer.WriteLine("Description \"{0}\"", description);
			string inventoryDescription = stringBank.GetStringID(objectDefinitionData.InventoryDescription);
			// The inventory description is emitted under the key "Description2".
			writer.WriteLine("Description2 \"{0}\"", inventoryDescription);
			string thumbnailImageRelativePath = spriteBank.GetStringID(objectDefinitionData.InteractionThumbnailFileName);
			writer.WriteLine("Thumbnail \"{0}\"", thumbnailImageRelativePath);
			writer.WriteLine("Model \"{0}\"", objectDefinitionData.ModelFileName.Replace('\\', '/'));
			// Unlike for characters, geometry is written only when the object is collidable and
			// has a non-empty path. ".geom" is stripped and slashes are flipped, e.g.
			// "Props\Crate.geom" is written as "Props/Crate".
			if( objectDefinitionData.IsCollidable && objectDefinitionData.GeometryFileName.Length > 0 )
			{
				string sceneGeometryFilePath = objectDefinitionData.GeometryFileName;
				sceneGeometryFilePath = sceneGeometryFilePath.Replace('\\', '/');
				sceneGeometryFilePath = sceneGeometryFilePath.Replace(".geom", "");
				writer.WriteLine("Geometry \"{0}\"", sceneGeometryFilePath);
			}
			writer.WriteLine("InteractionDistance {0:F8}", objectDefinitionData.InteractionDistance);

			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			writer.WriteLine("");

			dependancyCollection.AddDependantTextureFileRelative(objectDefinitionData.InteractionThumbnailFileName);

			// This uses the same model rule as characters: a model that is not .p3d goes under
			// Models, and a .p3d model is kept if rooted or otherwise resolved under StartupPath.
			if( Path.GetExtension(objectDefinitionData.ModelFileName) != ".p3d" )
			{
				string theModelFileName = Path.Combine(Application.StartupPath, "Models", objectDefinitionData.ModelFileName);
				dependancyCollection.AddDependantModelFile(theModelFileName);
			}
			else
			{
				string theModelFileName = "";
				if ( Path.IsPathRooted(objectDefinitionData.ModelFileName) )
				{
					theModelFileName = objectDefinitionData.ModelFileName;
				}
				else
				{
					theModelFileName = Path.Combine(Application.StartupPath, objectDefinitionData.ModelFileName);
				}

				dependancyCollection.AddDependantModelFile(theModelFileName);
			}
			if( objectDefinitionData.IsCollidable && objectDefinitionData.GeometryFileName != "" )
			{
				string theGeometryFileName = Path.Combine(Application.StartupPath, "Models", objectDefinitionData.GeometryFileName);
				// A .p3d geometry path, matched ignoring case, is resolved against StartupPath
				// instead of Models, since GetObjectModelFilePaths makes it StartupPath-relative.
				if( Path.GetExtension(objectDefinitionData.GeometryFileName).ToLower() == ".p3d" )
					theGeometryFileName = Path.Combine(Application.StartupPath, objectDefinitionData.GeometryFileName);
				dependancyCollection.AddDependantFile(theGeometryFileName);
			}
		}
		

		/// <summary>
		/// Fills in the model, geometry and thumbnail paths for an object asset, chosen by an exact
		/// extension match. .object goes through ObjectFile.Load, .compiledobject through
		/// AssetManager, and .p3d derives the paths from its own name; any other extension yields
		/// three empty strings. Only the .p3d case goes on to check for a DDS thumbnail. When that
		/// thumbnail is missing, it tries to build one from a preview image or falls back to a
		/// default.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static private void GetObjectModelFilePaths(string objectPathName, out string modelFilePath, out string geometryFilePath, out string interactionThumbnailFilePath)
		{
			string extensionObject = Path.GetExtension(objectPathName);
			if( extensionObject == ".object" )
			{
				ObjectFile objectFile = ObjectFile.Load(objectPathName);
				modelFilePath = objectFile.MainModelFileName;
				geometryFilePath = objectFile.GeometryFileName;
				interactionThumbnailFilePath = objectFile.InteractionThumbnailFilename;
				return;
			}
			else if( extensionObject == ".compiledobject" )
			{
				CompiledObjectFile compiledObject = AssetManager.Instance.GetCompiledObject(objectPathName);
				modelFilePath = compiledObject.ModelPathName;
				geometryFilePath = compiledObject.GeometryPathName;
				interactionThumbnailFilePath = compiledObject.InteractionThumbnailPathName;
				return;
			}
			else if( extensionObject == ".p3d" )
			{
				// Model and geometry become the same StartupPath-relative path, and the thumbnail
				// is that path with ".p3d" replaced by ".dds", e.g. "Objects\Crate.p3d" gives
				// thumbnail "Objects\Crate.dds".
				modelFilePath = Dratavex.Text.StringHelper.RemoveICaseSubStringFromStart(objectPathName, Application.StartupPath + Path.DirectorySeparatorChar);
				geometryFilePath = Dratavex.Text.StringHelper.RemoveICaseSubStringFromStart(objectPathName, Application.StartupPath + Path.DirectorySeparatorChar);				
				interactionThumbnailFilePath = modelFilePath.Replace(".p3d", ".dds");
			}
			else
			{
				modelFilePath = "";
				geometryFilePath = "";
				interactionThumbnailFilePath = "";
				return;
			}

			// An existing DDS thumbnail ends the search with all three paths unchanged.
			if( System.IO.File.Exists(Application.StartupPath + Path.DirectorySeparatorChar + interactionThumbnailFilePath) )
			{
				return;
			}

			string tempFileName = Application.StartupPath + Path.DirectorySeparatorChar + interactionThumbnailFilePath;
			string thumbName = Path.GetFileNameWithoutExtension(tempFileName);
			// The base name gets a "preview_" prefix, e.g. "<StartupPath>\Objects\Crate.dds"
			// becomes "<StartupPath>\Objects\preview_Crate.dds".
			tempFileName = tempFileName.Replace(thumbName, @"preview_" + thumbName);

			{
				// A JPG preview is looked for beside the model first, then PNG, then BMP; the
				// first one found is used.
				if (File.Exists(tempFileName.Replace(".dds", ".jpg")))
				{
					tempFileName = tempFileName.Replace(".dds", ".jpg");
				}
				else if (File.Exists(tempFileName.Replace(".dds", ".png")))
				{
					tempFileName = tempFileName.Replace(".dds", ".png");
				}
				else if (File.Exists(tempFileName.Replace(".dds", ".bmp")))
				{
					tempFileName = tempFileName.Replace(".dds", ".bmp");
				}

				// A found preview is converted to DDS at the expected thumbnail location, so the
				// returned thumbnail path stays the derived .dds path.
				if (!tempFileName.EndsWith(".dds"))
				{
					Dratavex.Textures.ImageConverter.ConvertImage(tempFileName, Application.StartupPath + Path.DirectorySeparatorChar + interactionThumbnailFilePath, Dratavex.Textures.ImageConverter.ImageFormat.DDS);
					return;
				}
			}

			{
				// As a second attempt, the same preview name is tried in the same JPG, PNG, BMP
				// order in the shared objectThumbs folder below StartupPath.
				tempFileName = Path.Combine(Application.StartupPath, "VBS2", "objectThumbs", "preview_" + thumbName + ".dds");
				if (File.Exists(tempFileName.Replace(".dds", ".jpg")))
				{
					tempFileName = tempFileName.Replace(".dds", ".jpg");
				}
				else if (File.Exists(tempFileName.Replace(".dds", ".png")))
				{
					tempFileName = tempFileName.Replace(".dds", ".png");
				}
				else if (File.Exists(tempFileName.Replace(".dds", ".bmp")))
				{
					tempFileName = tempFileName.Replace(".dds", ".bmp");
				}

				if (!tempFileName.EndsWith(".dds"))
				{
					Dratavex.Textures.ImageConverter.ConvertImage(tempFileName, Application.StartupPath + Path.DirectorySeparatorChar + interactionThumbnailFilePath, Dratavex.Textures.ImageConverter.ImageFormat.DDS);
					return;
				}
			}

			// With no preview found anywhere, a fixed default thumbnail path is returned, and no
			// file is created.
			interactionThumbnailFilePath = "VBS2\\objectThumbs\\DefaultThumbnail.dds";
		}

		/// <summary>
		/// Value record for one object block; Equals compares all nine properties, so List.Contains
		/// can skip duplicate definitions.
		/// </summary>
		private class ObjectDefinitionData
		{
			public string DefinitionName { get; set; }
			public string ModelFileName { get; set; }
			public string GeometryFileName { get; set; }
			public string InteractionThumbnailFileName { get; set; }
			public string DisplayName { get; set; }
			public string Description { get; set; }
			public string InventoryDescription { get; set; }
			public bool IsCollidable { get; set; }
			public float InteractionDistance { get; set; }

			public override bool Equals(object obj)
			{
				if (!(obj is ObjectDefinitionData))
				{
					return false;
				}

				ObjectDefinitionData other = (ObjectDefinitionData)obj;
				// Strings are compared by value with ==, so two nulls count as equal, and
				// InteractionDistance is compared exactly.
				return DefinitionName == other.DefinitionName &&
					ModelFileName == other.ModelFileName &&
					GeometryFileName == other.GeometryFileName &&
					InteractionThumbnailFileName == other.InteractionThumbnailFileName &&
					DisplayName == other.DisplayName &&
					Description == other.Description &&
					InventoryDescription == other.InventoryDescription &&
					IsCollidable == other.IsCollidable &&
					InteractionDistance == other.InteractionDistance;
			}

			/// <summary>
			/// XORs seven properties; leaving out geometry and thumbnail still gives equal objects
			/// equal hashes. A null in any hashed string throws here, though the List.Contains
			/// calls in this file use only Equals.
			/// </summary>
			public override int GetHashCode()
			{
				return DefinitionName.GetHashCode() ^ ModelFileName.GetHashCode() ^ DisplayName.GetHashCode() ^
					Description.GetHashCode() ^ InventoryDescription.GetHashCode() ^ IsCollidable.GetHashCode() ^
					InteractionDistance.GetHashCode();
			}
		}

		/// <summary>
		/// Value record for one character block; Equals covers all six properties, so List.Contains
		/// skips repeats.
		/// </summary>
		private class CharacterDefinitionData
		{
			public string DefinitionName { get; set; }
			public string CharacterFilePathName { get; set; }
			public string DisplayName { get; set; }
			public bool IsPlayer { get; set; }
			public bool IsCollidable { get; set; }
			public float InteractionDistance { get; set; }

			public override bool Equals(object obj)
			{
				if (!(obj is CharacterDefinitionData))
				{
					return false;
				}

				CharacterDefinitionData other = (CharacterDefinitionData)obj;
				return DefinitionName == other.DefinitionName &&
					CharacterFilePathName == other.CharacterFilePathName &&
					IsPlayer == other.IsPlayer &&
					DisplayName == other.DisplayName &&
					IsCollidable == other.IsCollidable &&
					InteractionDistance == other.InteractionDistance;
			}

			/// <summary>
			/// XORs all six properties, so a null DefinitionName, CharacterFilePathName or
			/// DisplayName throws here.
			/// </summary>
			public override int GetHashCode()
			{
				return DefinitionName.GetHashCode() ^ CharacterFilePathName.GetHashCode() ^ DisplayName.GetHashCode() ^
					IsPlayer.GetHashCode() ^ IsCollidable.GetHashCode() ^ InteractionDistance.GetHashCode();
			}
		}
	}
}
