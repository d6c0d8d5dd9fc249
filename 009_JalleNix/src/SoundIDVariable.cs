/*
 * Represents a named script variable that holds a sound ID. It is declared as an integer and
 * initialised by a LoadSound call on the stored path, with a fixed polyphony limit.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace JalleNix
{
	class SoundIDVariable : Variable
	{
		/// <summary>
		/// Passed as the third LoadSound argument for every sound.
		/// </summary>
		private const uint maximumPolyphony = 4;
		private string soundName;
		private string soundPathName;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SoundIDVariable(string name, string soundPathName)
			: base(name)
		{
			soundName = name;
			this.soundPathName = soundPathName;
		}

		public string SoundPathName { [MethodImpl(MethodImplOptions.NoInlining)] get { return soundPathName; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetDeclarationScript()
		{
			return String.Format("integer {0}", Name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetInitialisationScript()
		{
			// Backslashes become forward slashes, then the extension is forced to .wav; for
			// example, "sfx\door.ogg" becomes "sfx/door.wav".
			string soundFilePathName = soundPathName.Replace('\\', '/');
            string soundFilePath = Path.ChangeExtension(soundFilePathName, ".wav");

            return String.Format("{0} := LoadSound( \"{1}\", {2} )", Name, soundFilePath, maximumPolyphony);
		}
	}
}
