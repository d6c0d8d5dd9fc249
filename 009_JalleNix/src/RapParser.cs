/*
 * Reads a binary class tree from a seekable stream: a 10-byte header is checked, then the root
 * class body is read in place and each nested class body is loaded from the absolute offset stored
 * with its entry. ParseRap checks the header through IsRapFile, then the root RapClass constructor
 * reads a RapClassBody, whose entries come one by one from ReadEntry and the entry constructors,
 * all built on ReadZeroTerminatedString and ReadCodedInteger. Nested class entries hold only a
 * name and an offset until the root's loading pass seeks to each one. The position of the one
 * BinaryReader is the state every step shares: each read starts where the previous one ended. The
 * finished tree is queried through the GetAll methods of RapClassBody.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace JalleNix
{
    /// <summary>
    /// Parser for RAP files
    /// </summary>
    partial class RapParser
    {
        #region Static Helper functions

        /// <summary>
        /// Returns false without opening anything when the path does not exist; otherwise the
        /// opened stream goes to the Stream overload, which closes it once the header has been
        /// checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRapFile(string filename)
        {
            if (!File.Exists(filename))
                return false;

            return IsRapFile(File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        }

        /// <summary>
        /// Checks only the header at the stream's current position and then closes the stream, so
        /// the caller cannot reuse it; ParseRap calls the private reader overload instead, which
        /// keeps the stream open and positioned after the header.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRapFile(Stream stream)
        {
            bool result = IsRapFile(new BinaryReader(stream));
            stream.Close();

            return result;
        }

        /// <summary>
        /// The header is 10 bytes: four signature characters, a 4-byte value that must be zero and
        /// a 2-byte version that must be 8. A stream shorter than four bytes yields a shorter array
        /// that fails the comparison, while a matching signature followed by too few bytes makes
        /// the later reads throw EndOfStreamException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsRapFile(BinaryReader reader)
        {
            char[] sig = reader.ReadChars(4);

            if (new string(sig) != "\0raP")
                return false;

            uint enum_flag = reader.ReadUInt32();

            if (enum_flag != 0)
                return false;

            ushort version = reader.ReadUInt16();

            if (version != 8)
                return false;

            // On success the reader sits just past the header, which is where the root RapClass
            // expects its body to begin.
            return true;
        }

        /// <summary>
        /// Returns null for a missing path; the stream opened here is closed after parsing, whereas
        /// the Stream overload leaves closing to its caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RapClass ParseRap(string filename)
        {
            if (!File.Exists(filename))
                return null;

            Stream stream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            RapClass ret = ParseRap(stream);

            stream.Close();

            return ret;
        }

        /// <summary>
        /// Returns null when the header check fails; otherwise it builds the root class, whose
        /// constructor also loads all nested class bodies by setting Position, so the stream must
        /// be seekable. The stream is left open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RapClass ParseRap(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);

            if (!IsRapFile(reader))
                return null;

            // Passing false marks the root: its body starts at the current position and carries an
            // inherited class name, unlike embedded bodies.
            RapClass ret = new RapClass(reader, false);

            Stream str = reader.BaseStream;

            // After nested loading, the reader is wherever the last body read ended. When the root
            // body offset lies more than four bytes before the end of the stream, one more 4-byte
            // value is read and discarded; it is not stored in the result.
            if (ret.ClassBodyOffset < str.Length - 4)
            {
                reader.ReadUInt32();
            }

            return ret;
        }

        /// <summary>
        /// The first byte selects the entry kind as numbered in RapEntryType, and the matching
        /// constructor consumes the rest of the entry. A byte outside 0 to 4 returns null after
        /// consuming only that byte, and the caller stores the null in its Entries array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static RapEntry ReadEntry(BinaryReader reader)
        {
            byte door = reader.ReadByte();

            RapEntryType type = (RapEntryType)door;

            switch (type)
            {
                case RapEntryType.ValueEq:
                    return new RapValueEq(reader);

                case RapEntryType.ClassType:
                    // A class entry read here is embedded: only its name and body offset are read
                    // now, and its body stays null until LoadClassBodyNestedClasses seeks to it.
                    return new RapClass(reader, true);

                case RapEntryType.Array:
                    return new RapArray(reader);

                case RapEntryType.ExternClass:
                    return new RapExternClass(reader);

                case RapEntryType.DeleteClass:
                    return new RapDeleteClass(reader);

                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Scans forward to the terminator, rewinds by the counted length and re-reads the bytes
        /// before it. Example: bytes 61 62 00 give strlength 3, a rewind of 3 and a 2-byte read
        /// decoded as "ab", then the final ReadByte consumes the 00 so the next read starts after
        /// it. A lone 00 yields an empty string. A missing terminator makes ReadByte throw
        /// EndOfStreamException at the end of the stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ReadZeroTerminatedString(BinaryReader reader)
        {
            int strlength = 0;
            byte current;

            do
            {
                current = reader.ReadByte();

                strlength++;
            }
            while (current != 0x00);

            reader.BaseStream.Position -= strlength;

            // This decodes exactly the rewound byte span as UTF-8, so multi-byte characters do
            // not move the stream past the terminator.
            string ret = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(strlength - 1));

            reader.ReadByte();

            return ret;
        }

        /// <summary>
        /// The first byte is kept whole, high bit included; while the last byte read has its high
        /// bit set, the next byte is read and (byte - 1) * 128 is added. Example: 05 gives 5, and
        /// 85 02 gives 133 + (2 - 1) * 128 = 261.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int ReadCodedInteger(BinaryReader reader)
        {
            int value = 0;

            value = reader.ReadByte();

            int more = value;

            while ((more & 0x80) != 0)
            {
                more = reader.ReadByte();
                value += (more - 1) * 0x80;
            }

            return value;
        }

        #endregion


        /// <summary>
        /// Common base for all entry kinds; each derived constructor sets EntryType, which the
        /// query methods in RapClassBody test before casting.
        /// </summary>
        public class RapEntry
        {
            private RapEntryType type;
            public RapEntryType EntryType
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return type; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                protected set { type = value; }
            }
        }

        public partial class RapClass : RapEntry
        {
            private bool embeddedClass;
            private string classname;
            private uint classBodyOffset;
            private RapClassBody classBody;

            /// <summary>
            /// An embedded class entry holds its name and the offset of its body, which is loaded
            /// later. The root class has its body right here, and loads the nested bodies from it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public RapClass(BinaryReader reader, bool embeddedClass)
            {
                EntryType = RapEntryType.ClassType;
                this.embeddedClass = embeddedClass;

                if (embeddedClass)
                {
                    ClassName = RapParser.ReadZeroTerminatedString(reader);
                    // The offset is an absolute stream position used later by LoadClassBody;
                    // nothing at that position is read here.
                    ClassBodyOffset = reader.ReadUInt32();
                }
                else
                {
                    // The root's body begins at the current position, just past the header when
                    // called from ParseRap. That position is recorded as its offset so the cycle
                    // check can include the root.
                    ClassBodyOffset = (uint)reader.BaseStream.Position;
                    ClassBody = new RapClassBody(reader, false);
                    // The root entry has no name of its own in the stream, so its name is taken
                    // from its body.
                    ClassName = ClassBody.Classname;
                    // This must run after the root body has been read completely, because loading
                    // nested bodies moves the stream to each stored offset.
                    LoadClassBodyNestedClasses(reader);
                }
            }

            public string ClassName
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return classname; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private set { classname = value; }
            }



            public uint ClassBodyOffset
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return classBodyOffset; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private set { classBodyOffset = value; }
            }

            public RapClassBody ClassBody
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return classBody; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private set { classBody = value; }
            }

            /// <summary>
            /// Moves the stream to the stored absolute offset and reads the body in embedded mode,
            /// which has no inherited class name; afterwards the reader sits at the end of that
            /// body, not where it was before.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void LoadClassBody(BinaryReader reader)
            {
                reader.BaseStream.Position = ClassBodyOffset;
                ClassBody = new RapClassBody(reader, true);
            }

            /// <summary>
            /// Seeds the set with the root's own offset, so a nested body that points back to the
            /// root is caught.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void LoadClassBodyNestedClasses(BinaryReader reader)
            {
                LoadClassBodyNestedClasses(reader, new HashSet<uint> { ClassBodyOffset });
            }

            /// <summary>
            /// Loads every class reachable from this body, depth-first. The set holds only the
            /// offsets of bodies on the current path: an offset is added before descending and
            /// removed afterwards. A cycle therefore throws, while two siblings that share an
            /// offset are each loaded. Example: root at 10 holds A at 50; if A's body holds a class
            /// whose offset is 10 or 50, Add returns false and InvalidDataException is thrown.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void LoadClassBodyNestedClasses(BinaryReader reader, HashSet<uint> loading)
            {
                RapEntry[] subEntries = ClassBody.Entries;

                for (int z = 0; z < subEntries.Length; z++)
                {
                    RapEntry entry = subEntries[z];

                    // The is test is false for the null entries left by unknown type bytes, so
                    // they are skipped here.
                    if (entry is RapClass)
                    {
                        RapClass sub = (RapClass)entry;

                        if (!loading.Add(sub.ClassBodyOffset))
                            throw new InvalidDataException("Class body refers back to an enclosing class body.");

                        sub.LoadClassBody(reader);
                        sub.LoadClassBodyNestedClasses(reader, loading);

                        loading.Remove(sub.ClassBodyOffset);
                    }
                }

            }

            /// <summary>
            /// Holds a class name, an inherited class name that is read only for the root and stays
            /// null for embedded bodies, and the entries in stream order.
            /// </summary>
            public class RapClassBody
            {
                private string classname;
                private string inheritedClassname;
                private RapEntry[] entries;

                [MethodImpl(MethodImplOptions.NoInlining)]
                public RapClassBody(BinaryReader reader, bool embeddedClass)
                {
                    Classname = RapParser.ReadZeroTerminatedString(reader);

                    if (!embeddedClass)
                    {
                        InheritedClassname = RapParser.ReadZeroTerminatedString(reader);
                    }

                    int size = RapParser.ReadCodedInteger(reader);

                    // Each entry takes at least its one type byte, so a count larger than the
                    // bytes left cannot be valid. It is rejected before it sizes the array.
                    // Example: with 5 bytes left, a count of 6 throws.
                    if (size < 0 || size > reader.BaseStream.Length - reader.BaseStream.Position)
                        throw new InvalidDataException("Class body entry count exceeds the remaining data.");

                    Entries = new RapEntry[size];

                    // Entries are read back to back; nested class entries contribute only a name
                    // and an offset, so this loop does no seeking.
                    for (int i = 0; i < size; i++)
                    {
                        Entries[i] = RapParser.ReadEntry(reader);
                    }
                }

                public string Classname
                {
                    [MethodImpl(MethodImplOptions.NoInlining)]
                    get { return classname; }

                    [MethodImpl(MethodImplOptions.NoInlining)]
                    private set { classname = value; }
                }

                public string InheritedClassname
                {
                    [MethodImpl(MethodImplOptions.NoInlining)]
                    get { return inheritedClassname; }

                    [MethodImpl(MethodImplOptions.NoInlining)]
                    private set { inheritedClassname = value; }
                }

                public RapEntry[] Entries
                {
                    [MethodImpl(MethodImplOptions.NoInlining)]
                    get { return entries; }

                    [MethodImpl(MethodImplOptions.NoInlining)]
                    private set { entries = value; }
                }

                /// <summary>
                /// Returns class entries in pre-order, with each class added before the classes
                /// inside it. Example: a body [A, B] where A holds C yields A, C, B; without
                /// recursion it yields A, B. Recursion reads each ClassBody, which is set for every
                /// class under a root built by ParseRap.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                public List<RapClass> GetAllClassEntries(bool recursive)
                {
                    List<RapClass> entries = new List<RapClass>();

                    RapClassBody body = this;

                    GetAllClassEntries(ref body, recursive, ref entries);

                    return entries;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private void GetAllClassEntries(ref RapClassBody body, bool recursive, ref List<RapClass> entries)
                {
                    RapEntry[] subEntries = body.Entries;

                    for (int i = 0; i < subEntries.Length; i++)
                    {
                        RapEntry entry = subEntries[i];

                        if (entry.EntryType != RapEntryType.ClassType)
                            continue;

                        RapClass clss = (RapClass)entry;

                        entries.Add(clss);

                        if (recursive)
                        {
                            RapClassBody bbody = clss.ClassBody;

                            GetAllClassEntries(ref bbody, recursive, ref entries);
                        }
                    }
                }

                /// <summary>
                /// With recursion, a nested class's values appear at that class's position among
                /// this body's values. Example: [x, class A { y }, z] yields x, y, z; without
                /// recursion it yields x, z. Array, extern and delete entries are never included.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                public List<RapValueEq> GetAllValueEqEntries(bool recursive)
                {
                    List<RapValueEq> entries = new List<RapValueEq>();

                    RapClassBody body = this;
                    GetAllValueEqEntries(ref body, recursive, ref entries);

                    return entries;
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private void GetAllValueEqEntries(ref RapClassBody body, bool recursive, ref List<RapValueEq> entries)
                {
                    RapEntry[] subEntries = body.Entries;

                    for (int i = 0; i < subEntries.Length; i++)
                    {
                        RapEntry entry = subEntries[i];

                        if (entry.EntryType == RapEntryType.ValueEq)
                        {
                            entries.Add((RapValueEq)entry);
                        }
                        else if (entry.EntryType == RapEntryType.ClassType)
                        {
                            RapClass clss = (RapClass)entry;

                            if (!recursive)
                                continue;

                            RapClassBody bbody = clss.ClassBody;
                            GetAllValueEqEntries(ref bbody, recursive, ref entries);
                        }
                    }
                }
            }
        }

        public partial class RapValueEq : RapEntry
        {
            private byte subType;
            private string aname;
            private RapValue val;

            /// <summary>
            /// The layout is a subtype byte, a zero-terminated name, then a value whose size
            /// depends on the subtype. The subtype numbering is separate from RapEntryType.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public RapValueEq(BinaryReader reader)
            {
                EntryType = RapEntryType.ValueEq;
                SubType = reader.ReadByte();
                AName = RapParser.ReadZeroTerminatedString(reader);
                ReadValue(reader);
            }

            /// <summary>
            /// Subtype 0 is a zero-terminated string, 1 a 4-byte float and 2 a 4-byte int. Any
            /// other subtype leaves Value null and reads nothing more, so the next entry is read
            /// from the byte right after the name.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ReadValue(BinaryReader reader)
            {
                byte subType = SubType;

                switch (subType)
                {
                    case 0:
                        Value = new RapValueString(RapParser.ReadZeroTerminatedString(reader));
                        break;

                    case 1:
                        Value = new RapValueFloat(reader.ReadSingle());
                        break;

                    case 2:
                        Value = new RapValueInt(reader.ReadInt32());
                        break;

                    default:
                        break;
                }
            }

            public byte SubType
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return subType; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private set { subType = value; }
            }

            public string AName
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return aname; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private set { aname = value; }
            }

            public RapValue Value
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return val; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private set{ val = value; }
            }
        }

        public partial class RapArray : RapEntry
        {
            private string arrayname;
            private int nElements;
            private RapValue[] data;

            /// <summary>
            /// Each element is a subtype byte and a value, read as for RapValueEq.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public RapArray(BinaryReader reader)
            {
                EntryType = RapEntryType.Array;
                ArrayName = RapParser.ReadZeroTerminatedString(reader);
                ElementsNo = RapParser.ReadCodedInteger(reader);
                Data = new RapValue[ElementsNo];

                for (int i = 0; i < ElementsNo; i++)
                {
                    // An unknown element subtype leaves a null slot and reads nothing more, so the
                    // next element's subtype byte follows immediately.
                    switch (reader.ReadByte())
                    {
                        case 0:
                            Data[i] = new RapValueString(RapParser.ReadZeroTerminatedString(reader));
                            break;

                        case 1:
                            Data[i] = new RapValueFloat(reader.ReadSingle());
                            break;

                        case 2:
                            Data[i] = new RapValueInt(reader.ReadInt32());
                            break;

                        default:
                            break;
                    }
                }
            }

            public string ArrayName
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return arrayname; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private set { arrayname = value; }
            }

            /// <summary>
            /// After construction this equals Data.Length, null slots included.
            /// </summary>
            public int ElementsNo
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return nElements; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private set { nElements = value; }
            }

            public RapValue[] Data
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return data; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private set { data = value; }
            }
        }

        public partial class RapExternClass : RapEntry
        {
            private string className;

            /// <summary>
            /// After the type byte, only a zero-terminated name follows.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public RapExternClass(BinaryReader reader)
            {
                EntryType = RapEntryType.ExternClass;
                ClassName = RapParser.ReadZeroTerminatedString(reader);
            }

            public string ClassName
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return className; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private set { className = value; }
            }
        }

        public partial class RapDeleteClass : RapEntry
        {
            private string className;

            /// <summary>
            /// An entry of type 4 is a zero-terminated name with nothing after it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public RapDeleteClass(BinaryReader reader)
            {
                EntryType = RapEntryType.DeleteClass;
                ClassName = RapParser.ReadZeroTerminatedString(reader);
            }

            public string ClassName
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return className; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                private set { className = value; }
            }
        }

        /// <summary>
        /// Has no members; callers tell values apart by their concrete type: RapValueString,
        /// RapValueFloat or RapValueInt.
        /// </summary>
        public class RapValue
        {
        }

        public class RapValueString : RapValue
        {
            private string val;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public RapValueString(string value)
            {
                Value = value;
            }

            public string Value
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return val; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set { val = value; }
            }
        }

        public class RapValueFloat : RapValue
        {
            private float val;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public RapValueFloat(float value)
            {
                Value = value;
            }

            public float Value
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return val; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set { val = value; }
            }
        }

        public class RapValueInt : RapValue
        {
            private int val;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public RapValueInt(int value)
            {
                Value = value;
            }

            public int Value
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return val; }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set { val = value; }
            }
        }

        /// <summary>
        /// ReadEntry casts the entry type byte directly to these numbers; a byte that matches no
        /// member makes ReadEntry return null.
        /// </summary>
        public enum RapEntryType : int
        {
            ClassType = 0,
            ValueEq = 1,
            Array = 2,
            ExternClass = 3,
            DeleteClass = 4
        }
    }
}
