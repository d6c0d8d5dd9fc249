using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Dratavex.IO;
using Dratavex.Resource;
using Dratavex.Utils;

namespace JalleNix
{
	internal partial class CScriptPublisher
	{
		// This takes a Learning Journey and clears out its Scripts Directory under the JalleNix Directory.
		[System.Runtime.CompilerServices.MethodImplAttribute( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )] 
		public static void ValidateCScriptDirectory( string learningJourneyName )
		{
			string cscriptDirPath = Path.Combine( Application.StartupPath, "CScripts", learningJourneyName );

			if ( Directory.Exists( cscriptDirPath ) )
			{
				// Recursive delete removes every generated script and subfolder for this journey,
				// including the hand-coded files, so anything kept there is lost.
				Directory.Delete( cscriptDirPath, true );
			}
		}

		[System.Runtime.CompilerServices.MethodImplAttribute( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )] 
		private static void CreateForwardDeclCScriptFile( string learningJourneyName, LearningJourneyFile learningJourneyFile, SceneFile sceneFile, DependencyCollection dependancyCollection )
		{
			string filePath = Path.Combine( Application.StartupPath, "CScripts", learningJourneyName, sceneFile.Name + "ForwardDecl.cscript" );
			string fileData = "";

			// Only the temporary learning journey gets a game timer variable. Score and lives are
			// declared for every journey.
			if ( learningJourneyName == MainForm.TempLearningJourneyName )
			{
				fileData += "integer GameTimerLogicVariableValue\r\n";
			}
			fileData += "integer CurrentScoreLogicVariableValue\r\n";
			fileData += "integer PlayerLivesLogicVariableValue\r\n";

			fileData += "\r\n";

			// create new Cscript file
			Directory.CreateDirectory( System.IO.Path.GetDirectoryName( filePath ) );
			// Clearing the read-only flag first lets the StreamWriter overwrite a file left over
			// from a previous publish.
			FileName.MakeFileWritable( filePath );
			StreamWriter cscriptFile = new StreamWriter( filePath );
			try
			{
				cscriptFile.Write( fileData );
			}
			finally
			{
				// Closing in finally releases the file handle even if the write throws, so the
				// next publish can overwrite the file.
				cscriptFile.Close();
			}	
			// The file is recorded only after a successful write. A failure above throws before it
			// is listed.
			dependancyCollection.AddDependantFile( filePath );
		}

		// This takes a SceneFile and makes sure its hand coded CScript file exists.
		[System.Runtime.CompilerServices.MethodImplAttribute( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )] 
		public static void CreateHandCodedCScriptFile( string learningJourneyName, LearningJourneyFile learningJourneyFile, SceneFile sceneFile )
		{
			// The parameterless overload reads this static field, so it must be set first. Each
			// call overwrites the path from the previous one.
			HandCodedFileName = Path.Combine( Application.StartupPath, "CScripts", learningJourneyName, sceneFile.Name + "HandCoded.cscript" );
			CreateHandCodedCScriptFile();
		}

		// This takes a pathname to the actual handcoded script
		[System.Runtime.CompilerServices.MethodImplAttribute( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )] 
		public static void CreateHandCodedCScriptFile( string handCodedFilePath )
		{
			HandCodedFileName = handCodedFilePath;
			CreateHandCodedCScriptFile();
		}

		[System.Runtime.CompilerServices.MethodImplAttribute( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )] 
		private static void CreateHandCodedCScriptFile()
		{
			bool needToMakeHandCodedScript;
			ScriptNode rootNode = null;

			// An existing hand-coded file holds the author's own code and must not be overwritten
			// blindly.
			if ( File.Exists( HandCodedFileName ) )
			{
				// We need to preserve whatever was in the original file, or make a new file
				rootNode = ScriptParser.ParseScript( HandCodedFileName );

				// Find the method that has the signature we are looking for
				ScriptNode node = rootNode;
				bool foundHandCodedUpdate = false;
				while ( node != null )
				{
					// The Count check guards the two index reads. A node with fewer than two
					// tokens cannot be the function header.
					if ( node.Count > 1 &&
						((Token)node[0]).Value == "function" &&
						((Token)node[1]).Value == "HandCodedUpdate()" )
					{
						foundHandCodedUpdate = true;
						break;
					}
					node = node.Next;
				}

				// If we didnt find a handcoded update method, we need to create the file, else we are done.
				needToMakeHandCodedScript = !foundHandCodedUpdate;
			}
			else
			{
				needToMakeHandCodedScript = true;
			}

			// If we need to, go ahead and create the script
			if ( needToMakeHandCodedScript )
			{
				ScriptBuilder cscriptFile = new ScriptBuilder();
			
				cscriptFile.Add( "//--------------------------------------------------------------------------" );
				cscriptFile.Add( "// Constants" );
				cscriptFile.Add( "//--------------------------------------------------------------------------" );

				cscriptFile.Add( "// Variables" );

				cscriptFile.Add( "//--------------------------------------------------------------------------" );
				cscriptFile.Add( "// Called from within the main loop" );

				cscriptFile.BeginBlock( "function HandCodedUpdate()", true );
				// If we found extra code in the hand coded script, we want to dump the
				// content out now.  If there is no file, we just write the default blank
				// method
				if ( rootNode != null )
					cscriptFile.Indent( rootNode );
					
				// This replaces the entire file, so it runs only after the old content has been
				// parsed into rootNode.
				ScriptParser.WriteScript( HandCodedFileName, cscriptFile.ToScriptNode() );
			}
		}

		[System.Runtime.CompilerServices.MethodImplAttribute( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )] 
		private static void CreateHandCodedCScriptFile( string learningJourneyName, LearningJourneyFile learningJourneyFile, SceneFile sceneFile, DependencyCollection dependancyCollection )
		{
			// We check to see if there's already a handcoded script for this level, and merge what's there with what we just parsed
			CreateHandCodedCScriptFile( learningJourneyName, learningJourneyFile, sceneFile );

			// Take care of dependancy collection...
			dependancyCollection.AddDependantFile( HandCodedFileName );
		}

		[System.Runtime.CompilerServices.MethodImplAttribute( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )] 
		private static void CreateMainCScriptFile( string learningJourneyName, LearningJourneyFile learningJourneyFile, SceneFile sceneFile, LogicDatabase logicDatabase, DependencyCollection dependancyCollection )
		{
			// create new Cscript file
			string filePath = Path.Combine( System.Windows.Forms.Application.StartupPath, "CScripts", learningJourneyName, "E9129F437EA040568BAE1CE6BFC6344F.cscript" );
			CScriptFileBuilder fileBuilder = new CScriptFileBuilder();
			CScriptFunction mainFunction;

			fileBuilder.AddLine( string.Format( "SpawnWorld( \"{0}/{1}\" )", learningJourneyName, sceneFile.Name ) );
			// The script works in a 1024 by 768 virtual space, so positions are independent of the
			// real window size.
			fileBuilder.AddLine( "SetVirtualDisplaySize( 1024, 768 )" );
			fileBuilder.AddLine( "SetVirtualCoordinates( 1 )" );
			// Write logic variables to cscript file
			foreach ( LogicVariableData logicVariable in learningJourneyFile.LogicVariables )
			{
				// Get variable type
				string variableTypeString;
				switch( logicVariable.Type )
				{
					case LogicVariableData.VariableType.Text:
						variableTypeString = "string";
						break;
					case LogicVariableData.VariableType.DecimalNumber:
						variableTypeString = "float";
						break;
					case LogicVariableData.VariableType.WholeNumber:
					default:
						variableTypeString = "integer";
						break;
				}

				// add variable declaration to the global data
				fileBuilder.AddLine( string.Format( "{0} {1}LogicVariableValue", variableTypeString, logicVariable.Name ) );
			}

			// The blank line separates the global declarations from the Main block.
			fileBuilder.AddLine( "" );

			// begin Main()
			mainFunction = (CScriptFunction) fileBuilder.AddFunction( "Main()" );
			mainFunction.AddLine( "Print( \"<<< Starting Main() >>> \" )" );
			mainFunction.AddLine( string.Format( "Print( \"Created with {0} {1}\" )", Dratavex.Theme.ThemeManager.ProductName, Application.ProductVersion ) );
			mainFunction.AddLine( "SetEscapeKeyQuit( 0 )" );

			// We need to clear out the logic variables before we run the game
			foreach ( LogicVariableData logicVariable in learningJourneyFile.LogicVariables )
			{
				// add variable set to 0 (an empty string for text) to the start of the Main function
				mainFunction.AddLine( string.Format( logicVariable.Type == LogicVariableData.VariableType.Text ? "{0}LogicVariableValue := \"\"" : "{0}LogicVariableValue := 0", logicVariable.Name ) );
			}

			mainFunction.AddLine( "Print( \"<<< Leaving Main() >>> \" )" );
			mainFunction.AddLine( "" );
			mainFunction.AddLine( "ExitWorld()" );


			// Write multi-line file
			Directory.CreateDirectory( Path.GetDirectoryName( filePath ) );
			// Clearing read-only first lets WriteToFile replace an existing main script.
			FileName.MakeFileWritable( filePath );
			fileBuilder.WriteToFile( filePath );
			dependancyCollection.AddDependantFile( filePath );
		}

		[System.Runtime.CompilerServices.MethodImplAttribute( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )] 
		private static void BuildParticleScriptData( CScriptFileBuilder builder, SceneFile sceneFile, LogicDatabase logicDatabase )
		{
			Dictionary<string, int> particleAnimationIndexData = new Dictionary<string, int>();

			// for each particle animation node, we need a definition for how many particle animations are in the logic
			particleAnimationIndexData.Add( "Fire", 1 );
			particleAnimationIndexData.Add( "Fountain", 1 );
			particleAnimationIndexData.Add( "Smoke - Downwards", 1 );
			particleAnimationIndexData.Add( "Smoke - Upwards", 1 );
			particleAnimationIndexData.Add( "Steam", 1 );

			// Only nodes connected in the logic are counted, so unwired trigger nodes add nothing.
			foreach ( TriggerParticleAnimationNode particleNode in logicDatabase.ConnectedNodesOfType< TriggerParticleAnimationNode >() )
			{
				if ( particleAnimationIndexData.ContainsKey( particleNode.conditionProperty.SelectionName ) )
				{
					// Each type starts at 1 and gains one per incoming wire on every connected
					// trigger node. Two wires into a "Fire" trigger give g_NUM_FIRES = 3.
					// Selection names outside the five keys are ignored rather than added.
					particleAnimationIndexData[ particleNode.conditionProperty.SelectionName ] += particleNode.IncomingWireCount;
				}
			}

			builder.AddLine( "// Temporary particle effect constant data" );
			// Indexing by fixed key cannot throw, because all five keys are added above whatever
			// the logic contains.
			builder.AddLine( string.Format( "constant_integer g_NUM_FIRES := {0}", particleAnimationIndexData[ "Fire" ] ) );
			builder.AddLine( string.Format( "constant_integer g_NUM_FOUNTAINS := {0}", particleAnimationIndexData[ "Fountain" ] ) );
			builder.AddLine( string.Format( "constant_integer g_NUM_SMOKE_DOWNS := {0}", particleAnimationIndexData[ "Smoke - Downwards" ] ) );
			builder.AddLine( string.Format( "constant_integer g_NUM_SMOKE_UPS := {0}", particleAnimationIndexData[ "Smoke - Upwards" ] ) );
			builder.AddLine( string.Format( "constant_integer g_NUM_STEAMS := {0}", particleAnimationIndexData[ "Steam" ] ) );
		}

		[System.Runtime.CompilerServices.MethodImplAttribute( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )] 
		private static void PopulateSoundData( SortedDictionary< Guid, string > extractedAudioPathNames, LogicDatabase logicDatabase, DependencyCollection dependancyCollection )
		{
			foreach ( LogicNode logicNode in logicDatabase.ConnectedNodes )
			{
				foreach ( NodeProperty nodeProperty in logicNode.Properties )
				{
					if ( nodeProperty is SoundResourceProperty )
					{
						SoundResourceProperty soundResourceProperty = (SoundResourceProperty)nodeProperty;
						// The dictionary is shared across calls, so a sound used by several nodes
						// or scenes is extracted and recorded only once. An empty Guid means no
						// sound was selected and is skipped.
						if ( soundResourceProperty.SelectedSoundGuid != Guid.Empty && !extractedAudioPathNames.ContainsKey( soundResourceProperty.SelectedSoundGuid ) )
						{
							Guid soundResourceGuid = soundResourceProperty.SelectedSoundGuid;
							ResourcePackageEntry resourcePackageEntry = MainForm.AudioPackagePair.GetResourceEntry( soundResourceGuid );
							// Prefixing the Guid folder keeps two resources with the same file
							// name from overwriting each other under Sounds.
							string extractedAudioPathName = Path.Combine( soundResourceGuid.ToString(), resourcePackageEntry.Name );

							// The entry is recorded before extraction. If ExtractResource throws,
							// later lookups will still treat this Guid as done.
							extractedAudioPathNames.Add( soundResourceGuid, extractedAudioPathName );

							// extract asset here...
							string resourceFilePathName = Path.Combine( Application.StartupPath, "Sounds", extractedAudioPathName );
							MainForm.AudioPackagePair.ExtractResource( soundResourceGuid, resourceFilePathName, false );

							// add file dependancy to a list...
							dependancyCollection.AddDependantFile( resourceFilePathName );
						}
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImplAttribute( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )] 
		private static void PopulateVideoData( SceneFile sceneFile, LogicDatabase logicDatabase, DependencyCollection dependancyCollection )
		{
			List< string > videonames = new List<string>();                         // List to prevent duplicating videos
			int VideoNameCounter = 1;
			Dictionary< string, VideoData > sceneVideos = sceneFile.VideoData;      // Where the final info is stored for the scene
			// The scene's video table is rebuilt from scratch so that videos no longer referenced
			// by any node drop out, and numbering restarts at "video1" on each publish.
			sceneVideos.Clear();
			foreach( LogicNode currentNode in logicDatabase.ConnectedNodes )
			{
				// Ensure the node is of the correct type
				if( ( currentNode is PlayVideoNode ) 
					|| ( currentNode is PauseVideoNode ) 
					|| ( currentNode is StopVideoNode ) )
				{
					// Loop through the node properties
					foreach( NodeProperty currentProperty in currentNode.Properties )
					{
						// Look for the property that involves the video playing
						if ( currentProperty is EntityProperty )
						{
							string videoname = "";      // Looking for the file name of the video
							string filepathname = "";   // File path to copy to the project folder
							string videoIndexName;      // Name of the video that will be used to reference it in the c script
							EntityProperty entityProperty = (EntityProperty)currentProperty;

							// Sanitize object video
							if( sceneFile.ObjectData.ContainsKey( entityProperty.EntityName ) )
							{
								ObjectData objectDatum = sceneFile.ObjectData[ entityProperty.EntityName ];
								if( objectDatum.VideoResourceGuid != Guid.Empty )
								{
									ResourcePackageEntry resourcePackageEntry = (ResourcePackageEntry) MainForm.VideoPackagePair.GetResourceEntry( objectDatum.VideoResourceGuid );
									videoname = Path.Combine( objectDatum.VideoResourceGuid.ToString(), resourcePackageEntry.Name );
									filepathname = Path.Combine( Application.StartupPath, "Videos", videoname );
									MainForm.VideoPackagePair.ExtractResource( objectDatum.VideoResourceGuid, filepathname, false );
								}
							}

							// Make sure the filepath has something
							if( videoname != "" )
							{
								// The key is the Guid-prefixed path, so two objects using the same
								// video resource share one entry and one extraction record.
								if( videonames.Contains( videoname ) )
								{
									// This video already exists; get it's number
									videoIndexName = "video" + ( videonames.IndexOf( videoname ) + 1 );
								}
								else
								{
									// New video; create a variable for it
									videoIndexName = "video" + VideoNameCounter;
									videonames.Add( videoname );
									VideoData data = new VideoData();
									data.VideoFilePath = videoname;
									data.VideoName = Path.GetFileName( videoname );
									sceneVideos.Add( videoIndexName, data );
									VideoNameCounter++;

									// Add a file dependency to a list..
									dependancyCollection.AddDependantFile( filepathname );
								}

								// inject the video name into the property
								entityProperty.VideoID = videoIndexName;
							}
						}
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImplAttribute( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )] 
		private static void PopulateAnimationData( SortedDictionary< Guid, string > extractedAnimationPathNames, LogicDatabase logicDatabase, DependencyCollection dependancyCollection )
		{
			foreach ( LogicNode logicNode in logicDatabase.ConnectedNodes )
			{
				foreach ( AnimationResourceProperty animResourceProperty in logicNode.GetPropertiesOfType< AnimationResourceProperty >() )
				{
					Guid animationResourceGuid = animResourceProperty.SelectedResourceGuid;
					// Animations use the same once-per-Guid rule as sounds, with empty Guids
					// meaning nothing selected.
					if ( animationResourceGuid != Guid.Empty && !extractedAnimationPathNames.ContainsKey( animationResourceGuid ) )
					{
						ResourcePackageEntry resourcePackageEntry = MainForm.AnimationPackagePair.GetResourceEntry( animationResourceGuid );
						string extractedAnimationPathName = string.Format("{0}/{1}", animationResourceGuid.ToString(), resourcePackageEntry.Name);

						extractedAnimationPathNames.Add(animationResourceGuid, extractedAnimationPathName);
						
						// extract asset here...
						string resourceFilePathName = Path.Combine( Application.StartupPath, "Animations", extractedAnimationPathName );
						MainForm.AnimationPackagePair.ExtractResource( animationResourceGuid, resourceFilePathName, false );

						// add file dependancy to a list...
						dependancyCollection.AddDependantFile( resourceFilePathName );
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImplAttribute( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )] 
		private static void PopulateParticleAnimationData( SceneFile sceneFile, LogicDatabase logicDatabase, DependencyCollection dependancyCollection )
		{
			List< KeyValuePair< string, string > > particleAnimationList = new List< KeyValuePair<string, string> >();
			int numParticleAnims = 1;

			// Copy this data over to the Scene File's ParticleAnimationData list
			sceneFile.ParticleAnimationData.Clear();

			foreach ( LogicNode logicNode in logicDatabase.ConnectedNodes )
			{
				foreach ( NodeProperty nodeProperty in logicNode.Properties )
				{							 
					if ( nodeProperty is ParticleAnimationProperty )
					{
						ParticleAnimationProperty particleAnimProperty = (ParticleAnimationProperty)nodeProperty;

						string particleAnimResourcePathName = particleAnimProperty.Filepath;
						string particleAnimTypeName = particleAnimProperty.ParticleAnimation;
						KeyValuePair< string, string > particleAnimation = new KeyValuePair< string, string >( particleAnimResourcePathName, particleAnimTypeName );

						string cscriptParticleAnimName;
						if ( particleAnimationList.Contains( particleAnimation ) )
						{
							// The same resource path and type pair always maps back to its first
							// number. Entries are only appended and the counter rises with each
							// append, so list index 2 means "particleAnimation3".
							cscriptParticleAnimName = string.Format( "particleAnimation{0}", particleAnimationList.IndexOf( particleAnimation ) + 1 );
						}
						else
						{
							cscriptParticleAnimName = string.Format( "particleAnimation{0}", numParticleAnims++ );

							// Add particle animation to list
							particleAnimationList.Add( particleAnimation );

							// Create new particle animation data object and add it to the Scene File
							ParticleAnimationData particleData = new ParticleAnimationData( particleAnimProperty.ParticleAnimation, particleAnimProperty.Filepath );
							// The dictionary key is the same name written into the property, tying
							// script references to scene data.
							sceneFile.ParticleAnimationData.Add( cscriptParticleAnimName, particleData );
						}

						// inject the particle animation name into the property
						particleAnimProperty.PublishName = cscriptParticleAnimName;
					}
				}
			}
		}
	}
}
