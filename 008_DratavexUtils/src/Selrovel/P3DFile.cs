/*
 * Parses a binary model file into per-LOD summaries, a skeleton bone list and a few header values.
 * The constructor reads the header strictly in sequence and discards most fields. It then builds
 * one header per LOD from three parallel tables, and ReadLODs seeks to each LOD's start offset to
 * read its body. ReadBones and ReadLODs append to the two lists created at the start of the
 * constructor, and the LODs and SkeletonBones properties expose those lists. Several counts pass
 * through ReadCount, which rejects them when they could not fit in the bytes left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Dratavex.Utils.Selrovel {
	/// <summary>
	/// Every member is filled during construction, so an instance holds either a complete parse or
	/// was never created, because any read failure throws out of the constructor.
	/// </summary>
	public class P3DFile {

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public P3DFile(string pathName) {
			BinaryReader reader = null;

			lods_ = new List<P3DLOD>(); skeletonBones_ = new List<SkeletonBone>();
			// The file is opened before the try block, so if OpenRead throws there is no reader to
			// dispose.
			reader = new BinaryReader(File.OpenRead(pathName));

			try {
				// Only the "ODOL" signature is accepted; any other chunk ID throws FormatException
				// before Version or anything else is read.
				string signature = SelrovelFileReader.ReadChunkID(reader);

				if (signature == "ODOL") {
					Version = reader.ReadUInt32();
				} else {
					throw new FormatException(string.Format("Unsupported file signature '{0}' encoutnered", signature));
				}
				// Each resolution is a 4-byte float, so a count of 3 needs at least 12 bytes
				// remaining or ReadCount throws.
				uint lodCount = ReadCount(reader, sizeof(float));

				float[] resolutions = new float[lodCount];
				for (uint i = 0; i < lodCount; i++) {
					resolutions[i] = reader.ReadSingle();
				}

				// These values are read and dropped only to advance the stream; their order and
				// sizes must match the format exactly, since every later read depends on the
				// position.
				reader.ReadUInt32();
				BoundingRadius = reader.ReadSingle();
				GeometrySphereRadius = reader.ReadSingle();
				reader.ReadUInt32();
				reader.ReadUInt32();
				reader.ReadUInt32();
				SelrovelFileReader.ReadVector3(reader);
				reader.ReadUInt32();
				reader.ReadUInt32();
				reader.ReadSingle();
				SelrovelFileReader.ReadVector3(reader);
				SelrovelFileReader.ReadVector3(reader);
				SelrovelFileReader.ReadVector3(reader);
				SelrovelFileReader.ReadVector3(reader);
				SelrovelFileReader.ReadVector3(reader);
				SelrovelFileReader.ReadVector3(reader);
				SelrovelFileReader.ReadVector3(reader);
				SelrovelFileReader.ReadVector3(reader);
				reader.ReadBoolean();
				reader.ReadBoolean();
				reader.ReadBoolean();
				reader.ReadBoolean();
				// The version gates combine, so Version 10043 reads the 16 and 8 byte blocks plus
				// the fields for 33 and 37, while Version 36 reads only the single boolean for 33.
				if (Version >= 10042) {
					reader.ReadBytes(16);
				}
				if (Version >= 10043) {
					reader.ReadBytes(8);
				}

				if (Version >= 33) {
					reader.ReadBoolean();
				}
				if (Version >= 37) {
					reader.ReadUInt32();
					reader.ReadBoolean();
				}
				reader.ReadBoolean();

				// Bone data is present only when the skeleton name is non-empty; ReadBones appends
				// the bones to skeletonBones_.
				SkeletonName = SelrovelFileReader.ReadString(reader);
				if (SkeletonName.Length > 0) {
					ReadBones(reader);
				}
				reader.ReadByte();

				uint floatCount = ReadCount(reader, sizeof(float));
				if (floatCount > 0) {
					float[] floats = new float[floatCount];
					for (uint i = 0; i < floatCount; i++) {
						floats[i] = reader.ReadSingle();
					}
				}
				reader.ReadSingle();
				reader.ReadSingle();
				reader.ReadSingle();
				reader.ReadSingle();
				sbyte[] bytes = new sbyte[12];
				for (int j = 0; j < 12; j++) {
					bytes[j] = reader.ReadSByte();
				}
				reader.ReadUInt32();
				reader.ReadBoolean();
				SelrovelFileReader.ReadString(reader);
				SelrovelFileReader.ReadString(reader);
				reader.ReadBoolean();
				reader.ReadUInt32();
				// The animation block exists only when this flag is true, so a false flag leaves
				// the stream at the per-LOD tables.
				if (reader.ReadBoolean()) {
					ReadAnimationData(reader);
				}

				// Three parallel tables of lodCount entries follow in this order: named property
				// values, LOD start offsets, then face-present flags.
				uint[] namedProps = new uint[lodCount];
				for (uint i = 0; i < lodCount; i++) {
					namedProps[i] = reader.ReadUInt32();
				}
				uint[] lodOffsets = new uint[lodCount];
				for (uint i = 0; i < lodCount; i++) {
					lodOffsets[i] = reader.ReadUInt32();
				}
				bool[] facesPresent = new bool[lodCount];
				for (uint i = 0; i < lodCount; i++) {
					facesPresent[i] = reader.ReadBoolean();
				}

				// A LOD whose flag is true is built from the tables alone; a false flag means 17
				// more bytes (four uint32 and a boolean) follow for it. With flags [true, false]
				// only the second LOD consumes those bytes.
				List<P3DLODHeader> lodHeaders = new List<P3DLODHeader>();
				for (uint i = 0; i < lodCount; i++) {
					if (facesPresent[i]) {
						lodHeaders.Add(
							new P3DLODHeader(resolutions[i], namedProps[i], lodOffsets[i])
						);
						continue;
					}
					uint numberOfTagg = reader.ReadUInt32();
					uint sphereRadius = reader.ReadUInt32();
					uint edgeBufferSize = reader.ReadUInt32();
					uint vertexBufferOffset = reader.ReadUInt32();
					bool old = reader.ReadBoolean();
					lodHeaders.Add(
						new P3DLODHeader(resolutions[i], namedProps[i], lodOffsets[i],
						numberOfTagg, sphereRadius, edgeBufferSize, vertexBufferOffset, old)
					);
				}

				// ReadLODs seeks to absolute offsets, so the position reached after the header
				// does not affect it.
				ReadLODs(reader, lodHeaders);
			} finally {
				if (reader != null) reader.Dispose();
			}
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void ReadAnimationData(BinaryReader reader) {
			uint animationCount = ReadCount(reader, sizeof(uint));
			AnimationClass[] animations = new AnimationClass[animationCount];
			for (uint i = 0; i < animationCount; i++) {
				uint transformType = reader.ReadUInt32();
				string animationName = SelrovelFileReader.ReadString(reader);
				string animationSource = SelrovelFileReader.ReadString(reader);
				reader.ReadSingle();
				reader.ReadSingle();
				reader.ReadSingle();
				reader.ReadSingle();
				reader.ReadUInt32();
				// The trailing size depends on the transform type: types 0 to 7 carry two floats,
				// type 8 two vectors and two floats, type 9 one float. Any other value throws,
				// because the size of the rest of the entry is then unknown.
				switch (transformType) {
					case 0:
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
					case 7:
						reader.ReadSingle();
						reader.ReadSingle();
						break;
					case 8:
						SelrovelFileReader.ReadVector3(reader);
						SelrovelFileReader.ReadVector3(reader);
						reader.ReadSingle();
						reader.ReadSingle();
						break;
					case 9:
						reader.ReadSingle();
						break;
					default:
						throw new NotSupportedException(string.Format("Unsupported animation type {0} encountered", transformType));
				}
				animations[i] = new AnimationClass(transformType, animationName, animationSource);
			}

			// In this pass each resolution holds a list of bones, each with its own uint32 list,
			// and all values are discarded.
			uint resolutionCount = reader.ReadUInt32();
			for (uint i = 0; i < resolutionCount; i++) {
				uint boneCount = reader.ReadUInt32();
				for (uint j = 0; j < boneCount; j++) {
					uint boneAnimationCount = reader.ReadUInt32();
					for (uint k = 0; k < boneAnimationCount; k++) {
						reader.ReadUInt32();
					}
				}
			}
			// Each resolution holds one bone index per animation; two vectors follow only when the
			// index is not uint.MaxValue and the animation type is neither 8 nor 9.
			for (uint i = 0; i < resolutionCount; i++) {
				for (uint j = 0; j < animationCount; j++) {
					uint boneIndex = reader.ReadUInt32();
					if (boneIndex != uint.MaxValue && animations[j].TransformType != 8 && animations[j].TransformType != 9) {
						SelrovelFileReader.ReadVector3(reader);
						SelrovelFileReader.ReadVector3(reader);
					}
				}
			}
		}

		/// <summary>
		/// Reads a uint32 count and checks count times minElementSize against the bytes left in the
		/// stream. For example, a count of 1000 with size 4 needs 4000 bytes, so with 100 bytes
		/// left it throws FormatException. The long cast keeps the product from wrapping.
		/// </summary>
		private static uint ReadCount(BinaryReader reader, int minElementSize) {
			uint count = reader.ReadUInt32();
			long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
			if ((long)count * minElementSize > remaining) {
				throw new FormatException(string.Format("Element count {0} exceeds the remaining file size", count));
			}
			return count;
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void ReadBones(BinaryReader reader) {
			reader.ReadBoolean();
			uint boneCount = reader.ReadUInt32();
			for (uint i = 0; i < boneCount; i++) {
				string boneName = SelrovelFileReader.ReadString(reader);
				string parentName = SelrovelFileReader.ReadString(reader);
				skeletonBones_.Add(new SkeletonBone(boneName, parentName));
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void ReadLODs(BinaryReader reader, IEnumerable<P3DLODHeader> lodHeaders) {
			foreach (P3DLODHeader lodHeader in lodHeaders) {
				// An absolute seek makes each LOD independent of where the previous one ended.
				reader.BaseStream.Seek(lodHeader.StartOffset, SeekOrigin.Begin);
				uint numFaces = reader.ReadUInt32();
				for (uint i = 0; i < numFaces; i++) {
					SelrovelFileReader.ReadString(reader);
					SelrovelFileReader.ReadVector3(reader);
					SelrovelFileReader.ReadVector3(reader);
					SelrovelFileReader.ReadVector3(reader);
					SelrovelFileReader.ReadVector3(reader);
					reader.ReadUInt32();
					reader.ReadUInt32();
					reader.ReadInt32();
					reader.ReadUInt32();
				}
				uint numFaces2 = reader.ReadUInt32();
				for (uint i = 0; i < numFaces2; i++) {
					reader.ReadUInt32();
				}

				uint numFaces3 = reader.ReadUInt32();
				for (uint i = 0; i < numFaces3; i++) {
					for (uint i1 = reader.ReadUInt32(), j = 0; j < i1; j++) {
						reader.ReadUInt32();
					}
				}

				// A zero count reads nothing more. A true flag means a single uint32 follows.
				// Otherwise count times 4 bytes come through ReadEncodedData; the checked
				// expression throws OverflowException, so a count of 0x40000000 fails on the
				// multiplication instead of wrapping.
				uint numFaces5 = reader.ReadUInt32();
				bool boolean = reader.ReadBoolean();
				if (numFaces5 > 0) {
					if (boolean) {
						reader.ReadUInt32();
					} else {
						using (BinaryReader reader1 = new BinaryReader(SelrovelFileReader.ReadEncodedData(reader, checked((int)numFaces5 * 4)))) {
							for (uint i = 0; i != numFaces5; i++) {
								reader1.ReadUInt32();
							}
						}
					}
				}
				reader.ReadUInt32();
				reader.ReadUInt32();
				SelrovelFileReader.ReadVector3(reader);
				SelrovelFileReader.ReadVector3(reader);
				SelrovelFileReader.ReadVector3(reader);
				reader.ReadSingle();
				// A minimum element size of 1 serves as the lower bound for the string entries;
				// names are kept in file order.
				uint numFaces6 = ReadCount(reader, 1);
				List<string> boneNames = new List<string>((int)numFaces6);
				for (uint i = 0; i < numFaces6; i++) {
					string boneName = SelrovelFileReader.ReadString(reader);
					boneNames.Add(boneName);
				}
				// The per-entry value n adds trailing fields: n of 10 or more adds a uint, a
				// string and a uint, and n of 11 or more also adds one string.
				uint numFaces7 = reader.ReadUInt32();
				for (uint i = 0; i < numFaces7; i++) {
					SelrovelFileReader.ReadString(reader);
					uint n = reader.ReadUInt32();
					SelrovelFileReader.ReadVector4(reader);
					SelrovelFileReader.ReadVector4(reader);
					SelrovelFileReader.ReadVector4(reader);
					SelrovelFileReader.ReadVector4(reader);
					SelrovelFileReader.ReadVector4(reader);
					SelrovelFileReader.ReadVector4(reader);
					reader.ReadSingle();
					reader.ReadUInt32();
					reader.ReadUInt32();
					reader.ReadUInt32();
					reader.ReadUInt32();
					SelrovelFileReader.ReadString(reader);
					reader.ReadUInt32();
					reader.ReadUInt32();
					// Both counts are read before either loop, so the m triples come first and the
					// num records follow.
					uint m = reader.ReadUInt32();
					uint num = reader.ReadUInt32();
					for (uint j = 0; j < m; j++) {
						reader.ReadUInt32();
						SelrovelFileReader.ReadString(reader);
						reader.ReadUInt32();
					}
					for (uint j1 = 0; j1 < num; j1++) {
						reader.ReadUInt32();
						SelrovelFileReader.ReadVector3(reader);
						SelrovelFileReader.ReadVector3(reader);
						SelrovelFileReader.ReadVector3(reader);
						SelrovelFileReader.ReadVector3(reader);
					}
					if (n >= 10) {
						reader.ReadUInt32();
						SelrovelFileReader.ReadString(reader);
						reader.ReadUInt32();
					}	
					if (n >= 11) {
						SelrovelFileReader.ReadString(reader);
					}
				}

				uint numFace8 = reader.ReadUInt32();
				for (uint i = 0; i < numFace8; i++) {
					reader.ReadUInt16();
				}

				uint numFace9 = reader.ReadUInt32();
				for (uint i = 0; i < numFace9; i++) {
					reader.ReadUInt16();
				}

				// The entry count comes before a uint and a ushort; each entry then gives a byte
				// length of 0 to 255 ushort values.
				uint numFace10 = reader.ReadUInt32();
				reader.ReadUInt32();
				reader.ReadUInt16();

				for (uint i = 0; i < numFace10; i++) {
					byte taggByteLength = reader.ReadByte();
					for (uint j = 0; j < taggByteLength; j++) {
						reader.ReadUInt16();
					}
				}

				uint numFace11 = reader.ReadUInt32();
				for (uint i = 0; i < numFace11; i++) {
					reader.ReadUInt32();
					reader.ReadUInt32();
					reader.ReadUInt32();
					reader.ReadUInt32();
					reader.ReadUInt32();
					reader.ReadUInt16();
					reader.ReadUInt32();
					int temp888 = reader.ReadInt32();
					// A name string follows only when this value is -1.
					if (temp888 == -1) {
						SelrovelFileReader.ReadString(reader);
					}
					// Version 36 or later stores a counted float list; older versions hold exactly
					// one float.
					if (Version >= 36) {
						uint numMaterials = reader.ReadUInt32();
						for (uint j = 0; j < numMaterials; j++) {
							reader.ReadSingle();
						}
					} else {
						uint what2 = 0x00000001;
						for (uint j = 0; j < what2; j++) {
							reader.ReadSingle();
						}
					}
				}

				// Each selection has a name and four count-prefixed arrays read through
				// ReadEncodedData with the byte size of count times element size. For example, 10
				// ushort faces request 20 bytes. Only the name and first count are kept.
				uint namedSelectorCount = ReadCount(reader, sizeof(uint));
				NamedSelection[] namedSelections = new NamedSelection[namedSelectorCount];
				for (uint i = 0; i < namedSelectorCount; i++) {
					string name = SelrovelFileReader.ReadString(reader);
					uint selectionFaceCount;
					selectionFaceCount = reader.ReadUInt32();

					using (BinaryReader reader1 = new BinaryReader(SelrovelFileReader.ReadEncodedData(reader, checked((int)selectionFaceCount * 2)))) {
						ushort[] faces = new ushort[selectionFaceCount];
						for (uint j = 0; j != selectionFaceCount; j++) {
							faces[j] = reader1.ReadUInt16();
						}
					}

					reader.ReadUInt32();
					reader.ReadBoolean();
					uint sizeOfArray;
					sizeOfArray = reader.ReadUInt32();

					using (BinaryReader reader1 = new BinaryReader(SelrovelFileReader.ReadEncodedData(reader, checked((int)sizeOfArray * 4)))) {
						uint[] faces = new uint[sizeOfArray];
						for (uint j = 0; j != sizeOfArray; j++) {
							faces[j] = reader1.ReadUInt32();
						}
					}
					uint sizeOfArrayx2 = reader.ReadUInt32();

					using (BinaryReader reader1 = new BinaryReader(SelrovelFileReader.ReadEncodedData(reader, checked((int)sizeOfArrayx2 * 2)))) {
						ushort[] faces = new ushort[sizeOfArrayx2];
						for (uint j = 0; j != sizeOfArrayx2; j++) {
							faces[j] = reader1.ReadUInt16();
						}
					}
					uint sizeOfArray2 = reader.ReadUInt32();

					using (BinaryReader reader1 = new BinaryReader(SelrovelFileReader.ReadEncodedData(reader, checked((int)sizeOfArray2)))) {
						byte[] faces = new byte[sizeOfArray2];
						for (uint j = 0; j != sizeOfArray2; j++) {
							faces[j] = reader1.ReadByte();
						}
					}

					namedSelections[i] = new NamedSelection(name, selectionFaceCount);

				}
				lods_.Add(new P3DLOD(lodHeader.Type, numFace10, numFaces7, boneNames, namedSelections));
			}
		}
		/// <summary>
		/// Both radii come from the header and are set before any LOD is read.
		/// </summary>
		public float BoundingRadius { get; private set; }
		public float GeometrySphereRadius { get; private set; }
		public IEnumerable<P3DLOD> LODs {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get { return lods_; }
		}

		public string SkeletonName { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] private set; }
		public IEnumerable<SkeletonBone> SkeletonBones {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get { return skeletonBones_; }
		}

		/// <summary>
		/// Set from the uint32 after the signature; it gates optional fields in both the header and
		/// ReadLODs.
		/// </summary>
		public uint Version { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] private set; }

		/// <summary>
		/// Created before the file is opened and filled only by ReadLODs and ReadBones.
		/// </summary>
		List<P3DLOD> lods_;
		List<SkeletonBone> skeletonBones_;
	}
}
