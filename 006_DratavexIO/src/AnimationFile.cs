using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
	/// <summary>
	/// Represents a Dratavex .anim file in a structured way
	/// </summary>
	public partial class AnimationFile
	{
		/// <summary>
		/// Basic .anim header data
		/// </summary>
		private AnimFileHeader header;

		/// <summary>
		/// The set of bone names that are used by each frame in the animation
		/// </summary>
		private List<string> boneNames;

		/// <summary>
		/// The animation keyframes
		/// </summary>
		private List<AnimKeyFrame> keyFrames;

		/// <summary>
		/// Load the .anim file from pathName
		/// </summary>
		/// <param name="pathName">The full name to the .anim file</param>
		/// <returns>An AnimationFile that contains the animation data from the .anim file</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AnimationFile Load(string pathName)
		{
			// The stream and reader are both disposed once the constructor returns, so all data
			// must be read eagerly inside it.
			using(Stream file = File.OpenRead(pathName))
			{
				using(BinaryReader binaryReader = new BinaryReader(file))
				{
					return new AnimationFile(binaryReader);
				}
			}
		}

		/// <summary>
		/// Reads the header, the bone names and the keyframes in file order
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private AnimationFile(BinaryReader binaryReader)
		{
			LoadHeader(binaryReader);
			LoadBoneNames(binaryReader);
			LoadKeyFrames(binaryReader);
		}

		/// <summary>
		/// Accessor for the .anim file header
		/// </summary>
		public AnimFileHeader Header
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return header;
			}
		}

		/// <summary>
		/// Accessor for the bone names
		/// </summary>
		public List<string> BoneNames
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return boneNames;
			}
		}

		/// <summary>
		/// Accessor for the animation keyframes data
		/// </summary>
		public List<AnimKeyFrame> KeyFrames
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return keyFrames;
			}
		}

		/// <summary>
		/// Load the .anim file header
		/// </summary>
		/// <param name="binaryReader"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadHeader(BinaryReader binaryReader)
		{
			header = new AnimFileHeader(binaryReader);
		}

		/// <summary>
		/// Load the .anim file bone names
		/// </summary>
		/// <param name="binaryReader"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadBoneNames(BinaryReader binaryReader)
		{
			// ReadChars counts characters, not bytes, so the reader's encoding decides how many
			// bytes this consumes.
			char[] boneNamesChars = binaryReader.ReadChars((int)header.TotalBoneNameLength);
			
			int start = 0;
			int end = 0;

			boneNames = new List<string>();
			// The buffer holds null-terminated names back to back; stopping one short of the total
			// skips the final terminator. Empty entries from doubled terminators are dropped
			// below.
			while(end + 1 < header.TotalBoneNameLength)
			{
				// Runs past the buffer and throws if the last name has no terminating null.
				while(boneNamesChars[end] != 0)
					end++;

				string str = new string(boneNamesChars, start, end - start);

				if(str.Length > 0)
				{
					boneNames.Add(str);
				}

				// Skip the terminator so the next name starts on the following character.
				start = ++end;
			}
		}

		/// <summary>
		/// Load the .anim file keyframes
		/// </summary>
		/// <param name="binaryReader"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadKeyFrames(BinaryReader binaryReader)
		{
			int i = 0;

			keyFrames = new List<AnimKeyFrame>();

			// Each keyframe reads BoneCount bone entries, so the header must be loaded before
			// keyframes.
			while(i < (int)header.KeyFrameCount)
			{
				AnimKeyFrame keyframe = new AnimKeyFrame(binaryReader, header.BoneCount);
				keyFrames.Add(keyframe);
				i++;
			}
		}
	}
}
