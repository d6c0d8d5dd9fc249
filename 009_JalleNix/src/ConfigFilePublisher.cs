/*
 * Rewrites the runtime config.cfg in the application's startup folder so its settings match the
 * ConfigSettings of a learning journey file. The file is parsed into a linked list of script
 * nodes. Each node whose first token names a known setting has its whole line replaced with a
 * freshly formatted value. The list is then written back to the same path. Nodes with other keys
 * are left as they were, and this method adds no line for a setting the file lacks. Booleans are
 * written as 1 or 0, and keys as their script key constant with "KEY_" removed.
 */
using Dratavex.IO;
using Dratavex.Utils;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalleNix
{
	internal class ConfigFilePublisher
	{
		/// <summary>
		/// Updates the runtime config.cfg to match the configuration stored in
		/// the selected learning-journey's xml file.
		/// </summary>
		/// <param name="learningJourneyName">
		/// The resource name of the learning journey.
		/// </param>
		/// <param name="learningJourneyFile">
		/// The learning journey xml file of the learning journey being exported.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UpdateConfigFileWorld(string learningJourneyName, LearningJourneyFile learningJourneyFile)
		{
			// For the temporary journey name the method returns before touching config.cfg, so the
			// file keeps its current settings.
			if (learningJourneyName == MainForm.TempLearningJourneyName)
				return;
			string text = System.IO.Path.Combine(Application.StartupPath, "config.cfg");
			ConfigSettings configSettings = learningJourneyFile.ConfigSettings;
			// The head node stays in scriptNode so it can be written back, while scriptNode2 walks
			// the list.
			ScriptNode scriptNode = ScriptParser.ParseScript(text, false);
			ScriptNode scriptNode2 = scriptNode;
			while (scriptNode2 != null)
			{
				string str;
				// A node whose first token has a null value skips the switch, but it is still
				// advanced past below.
				if ((str = scriptNode2[0].Value) != null)
				{
					switch (str)
					{
						case "world":
							// The world line names the journey followed by a fixed path segment,
							// in quotes; a journey named "Farm" gives world "Farm/" plus that
							// segment.
							scriptNode2.Line = string.Format("world \"{0}/E9129F437EA040568BAE1CE6BFC6344F\"", learningJourneyName);
							break;
						case "displayWidth":
							scriptNode2.Line = string.Format("displayWidth {0}", configSettings.DisplayWidth);
							break;
						case "displayHeight":
							scriptNode2.Line = string.Format("displayHeight {0}", configSettings.DisplayHeight);
							break;
						case "windowWidth":
							// The window size is taken from the display size, so the window and
							// display pairs are written with equal values.
							scriptNode2.Line = string.Format("windowWidth {0}", configSettings.DisplayWidth);
							break;
						case "windowHeight":
							scriptNode2.Line = string.Format("windowHeight {0}", configSettings.DisplayHeight);
							break;
						case "keyPlayerForward":
							scriptNode2.Line = string.Format("keyPlayerForward {0}", ConfigFilePublisher.CScriptKeyToConfigKey(configSettings.PlayerForwardKey));
							break;
						case "keyPlayerBackward":
							scriptNode2.Line = string.Format("keyPlayerBackward {0}", ConfigFilePublisher.CScriptKeyToConfigKey(configSettings.PlayerBackwardKey));
							break;
						case "keyPlayerLeft":
							scriptNode2.Line = string.Format("keyPlayerLeft {0}", ConfigFilePublisher.CScriptKeyToConfigKey(configSettings.PlayerLeftKey));
							break;
						case "keyPlayerRight":
							scriptNode2.Line = string.Format("keyPlayerRight {0}", ConfigFilePublisher.CScriptKeyToConfigKey(configSettings.PlayerRightKey));
							break;
						case "keyPlayerStrafeLeft":
							scriptNode2.Line = string.Format("keyPlayerStrafeLeft {0}", ConfigFilePublisher.CScriptKeyToConfigKey(configSettings.PlayerStrafeLeftKey));
							break;
						case "keyPlayerStrafeRight":
							scriptNode2.Line = string.Format("keyPlayerStrafeRight {0}", ConfigFilePublisher.CScriptKeyToConfigKey(configSettings.PlayerStrafeRightKey));
							break;
						case "keyPlayerRun":
							scriptNode2.Line = string.Format("keyPlayerRun {0}", ConfigFilePublisher.CScriptKeyToConfigKey(configSettings.PlayerRunKey));
							break;
						case "cscriptDebug":
							scriptNode2.Line = string.Format("cscriptDebug {0}", ConfigFilePublisher.BoolToIntString(configSettings.CScriptDebug));
							break;
						case "vsyncLock":
							scriptNode2.Line = string.Format("vsyncLock {0}", ConfigFilePublisher.BoolToIntString(configSettings.VSyncLock));
							break;
						case "fullscreen":
							scriptNode2.Line = string.Format("fullscreen {0}", ConfigFilePublisher.BoolToIntString(configSettings.Fullscreen));
							break;
						case "virtualDPad":
							scriptNode2.Line = string.Format("virtualDPad {0}", ConfigFilePublisher.BoolToIntString(configSettings.VirtualDPad));
							break;
						// Both "virtualDPad" and "vdpad" take the VirtualDPad setting, so a file
						// that uses either key is updated.
						case "vdpad":
							scriptNode2.Line = string.Format("vdpad {0}", ConfigFilePublisher.BoolToIntString(configSettings.VirtualDPad));
							break;
						case "accelerometer":
							scriptNode2.Line = string.Format("accelerometer {0}", ConfigFilePublisher.BoolToIntString(configSettings.Accelerometer));
							break;
						case "lodAttenuation":
							scriptNode2.Line = string.Format("lodAttenuation {0}", configSettings.LodAttenuation);
							break;
					}
				}
				scriptNode2 = scriptNode2.Next;
			}
			// The whole list is written back to the path it was read from, overwriting config.cfg.
			ScriptParser.WriteScript(text, scriptNode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string BoolToIntString(bool value)
		{
			// Config booleans are stored as the digits 1 and 0 rather than true or false.
			if (value)
				return "1";
			else
				return "0";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string CScriptKeyToConfigKey(CScriptKeyboard.KeyboardKey key)
		{
			// The key is first turned into its script constant; Replace then removes every "KEY_"
			// in it, so a constant such as "KEY_W" is written as "W".
			string scriptKeyConstant =
				CScriptKeyboard.GetScriptKeyConstant(key);

			string constant =
				scriptKeyConstant
					.Replace("KEY_", "");

			return constant;
		}
	}
}
