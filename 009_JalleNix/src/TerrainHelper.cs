/*
 * Loads terrain references from a config file and its binary WRP grid file, checks their size
 * against suggested limits, and copies a terrain with its data folder to a new location.
 * TerrainRef.Load first reads the config, which yields the terrain name and the WRP path, and then
 * parses the WRP into a WRPFile. The config is read through RapParser, and plain text scanning is
 * used when that parse returns null. Validate and CopyAndLoad both work on a loaded TerrainRef,
 * and GetTexturesRequired adds texture paths from the material files a WRP names to lists the
 * caller passes in.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;
using Dratavex.Progress;
using Dratavex.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.Resources;

namespace JalleNix
{
    class TerrainHelper
    {
        /// <summary>
        /// Suggested maximum object count. Going over it only adds a warning and never makes
        /// validation fail.
        /// </summary>
        private const int TOTAL_ALLOWBALE_OBJECTS = 8500;
        /// <summary>
        /// Suggested maximum vertex count, compared against the product of the terrain grid's X and
        /// Y sizes.
        /// </summary>
        private const int TOTAL_ALLOWBALE_VERTICES = 4000;

        #region Validation Code
        /// <summary>
        /// Confirms that the terrain is not of too large a size.  Issues warnings if any problems are detect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Validate(TerrainRef terrain)
        {
            // A missing terrain or an unloaded WRP is the only case that returns false. The size
            // checks below only warn.
            if (terrain == null || terrain.WRPFile == null) return false;
            // For example, a 64 by 64 grid has 4096 vertices, which is over 4000 and gives a
            // warning, but validation still returns true.
            if (terrain.WRPFile.GetTotalVerts() > TOTAL_ALLOWBALE_VERTICES)
            {
                MainForm.ErrorReport.AddWarning("Terrain is too large", string.Format("Terrain has {0} vertices, suggested maximum {1}", terrain.WRPFile.GetTotalVerts(), TOTAL_ALLOWBALE_VERTICES));
            }
            // The object count is the number of object name records read from the end of the WRP
            // file.
            int totalObjects = terrain.WRPFile.ObjectNames.Count;
            if (totalObjects > TOTAL_ALLOWBALE_OBJECTS)
            {
                MainForm.ErrorReport.AddWarning("Terrain object count too high", string.Format("Terrain has {0} objects, suggested maximum {1}", totalObjects, TOTAL_ALLOWBALE_OBJECTS));
            }
            return true;
        }

        /// <summary>
        /// Loads the source terrain, validates it, copies it under destinationLocation and then
        /// loads the copy. Returns null if the source fails to load or to validate, and in that
        /// case nothing is copied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TerrainRef CopyAndLoad(string sourceLocation, string destinationLocation, bool reportErrors)
        {
            // The progress total of 3 matches the three Step calls made on the success path.
            int stepCounter = 3;
            IProgressReport report = ProgressTask.Start("Copying Terrain...", stepCounter);
            try
            {
                report.UpdateStatus("Loading source terrain");
                // Errors are reported here only if the caller asks for them. A null result skips
                // the copy entirely.
                TerrainRef sourceTerrain = TerrainRef.Load(sourceLocation, reportErrors);
                report.Step("Validating source terrain");
                if (sourceTerrain != null && TerrainHelper.Validate(sourceTerrain))
                {
                    report.Step("Copying source terrain");
                    // CopyToLocation appends the terrain name straight onto destinationLocation,
                    // so the destination is expected to end with a path separator.
                    TerrainHelper.CopyToLocation(sourceTerrain, destinationLocation);
                    // Rebuilds the same path CopyToLocation gave the config file, destination plus
                    // name plus the config's file name, so the copy can be loaded from there.
                    string filePath = string.Format("{0}{1}\\{2}", destinationLocation, sourceTerrain.Name, Path.GetFileName(sourceTerrain.ConfigFilePath));
                    report.Step("Loading copied terrain");
                    // The copy is loaded from the new config, so its WRP path resolves to the
                    // copied WRP next to it.
                    TerrainRef terrain = TerrainRef.Load(filePath, false);//no need to report the errors are this point, they would have been previously
                    return terrain;
                }
                report.End();
            }
            finally
            {
                // The progress report is ended on every path out of the try block, including an
                // exception thrown from loading or copying.
                report.End();
            }
            return null;
        }

        /// <summary>
        /// Copies the config file, the whole data folder next to it and the WRP file into a folder
        /// named after the terrain under filePath. Existing files are overwritten.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CopyToLocation(TerrainRef terrain, string filePath)
        {
            // From here on filePath is the terrain's own folder. The trailing separator added
            // below lets file names be appended directly.
            filePath += terrain.Name;
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            filePath += "\\";
            //copy the configuration file
            string configPath = filePath + Path.GetFileName(terrain.ConfigFilePath);
            // The config is copied before the data folder is listed. If the source has no data
            // folder, Directory.GetFiles throws after this copy has already been made.
            File.Copy(terrain.ConfigFilePath, configPath, true);
            //make sure the data folder exists
            string folderPath = string.Format("{0}\\data\\", Path.GetDirectoryName(terrain.ConfigFilePath));
            // The source data folder is the config's directory plus "\data\". The copy goes to a
            // data folder inside the new terrain folder.
            string newFolder = string.Format("{0}data\\", filePath);
            // Lists files in all subfolders, so nested data folders are rebuilt under the new data
            // folder.
            string[] files = Directory.GetFiles(folderPath, "*", SearchOption.AllDirectories);
            //copies directories
            if (!Directory.Exists(newFolder))
            {
                Directory.CreateDirectory(newFolder);
            }
            foreach (string file in files)
            {
                string checker = Path.GetExtension(file);
                // Files with a .db extension and any path containing ".svn" are left behind.
                if (checker == ".db" || file.Contains(".svn"))
                {
                    continue;
                }
                //copy the same files as in te source to the dest
                string nameing = StringHelper.RemoveICaseSubStringFromStart(file, folderPath);
                // StringHelper removes the source data folder prefix from the file path, and what
                // remains is used as the relative path under the new data folder.
                string dest = newFolder + nameing;
                string directory = Path.GetDirectoryName(dest);
                // Subfolders are created for each file as it is copied, since File.Copy does not
                // create missing directories.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                File.Copy(file, dest, true);
            }
            //Copy the wrp file to the location
            File.Copy(terrain.WrpFilePath, filePath + Path.GetFileName(terrain.WrpFilePath), true);
        }
        #endregion

        /// <summary>
        /// Validates the terrain's file
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Validate(string fileName)
        {
            // Errors are reported during the load. A failed load gives null, which Validate turns
            // into false.
            TerrainRef terrain = TerrainRef.Load(fileName, true);
            return TerrainHelper.Validate(terrain);
        }

        /// <summary>
        /// The parsed contents of a WRP file: header grid sizes, one elevation per terrain vertex,
        /// a grid of material indices, material file names and object names.
        /// </summary>
        public class WRPFile
        {
            /// <summary>
            /// Header values in the order LoadWRP reads them. Its first value, named unknown there,
            /// becomes TextureGridX and is one factor of the material index grid size.
            /// </summary>
            public class WRPHeader
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                public WRPHeader(uint textureGridX, uint textureGridY, uint terrainGridX, uint terrainGridY, float cellSize)
                {
                    this.TextureGridX = textureGridX;
                    this.TextureGridY = textureGridY;
                    this.TerrainGridX = terrainGridX;
                    this.TerrainGridY = terrainGridY;
                    this.CellSize = cellSize;
                }

                public uint TextureGridX { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
                public uint TextureGridY { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
                public uint TerrainGridX { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
                public uint TerrainGridY { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
                public float CellSize { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
            }

            /// <summary>
            /// Set only by the constructor, which LoadWRP calls after every section has been read.
            /// </summary>
            public WRPHeader Header { [MethodImpl(MethodImplOptions.NoInlining)] get; private set; }

            /// <summary>
            /// Row data of TerrainGridX times TerrainGridY floats, read in file order.
            /// </summary>
            public float[] Elevations { [MethodImpl(MethodImplOptions.NoInlining)] get; private set; }
            /// <summary>
            /// TextureGridX times TextureGridY indices, read in file order.
            /// </summary>
            public ushort[] MaterialIndices { [MethodImpl(MethodImplOptions.NoInlining)] get; private set; }
            /// <summary>
            /// Has the length of the stored name count, but only the entries before the last are
            /// read. The last slot stays null.
            /// </summary>
            public string[] MaterialNames { [MethodImpl(MethodImplOptions.NoInlining)] get; private set; }
            /// <summary>
            /// One entry per object record read before the end of the stream. Its count is what
            /// Validate compares against the object limit.
            /// </summary>
            public List<string> ObjectNames { [MethodImpl(MethodImplOptions.NoInlining)] get; private set; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public WRPFile(WRPHeader header, float[] elevations, ushort[] materialIndices, string[] materialNames, List<string> objectNames)
            {
                this.Header = header;
                this.Elevations = elevations;
                this.MaterialIndices = materialIndices;
                this.MaterialNames = materialNames;
                this.ObjectNames = objectNames;
            }

            #region Loading

            /// <summary>
            /// Opens the file, parses it with the stream overload and closes the file once parsing
            /// returns.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static WRPFile LoadWRP(string fileName, bool reportErrors)
            {
                Stream fs;
                //Open the stream for reading
                fs = File.OpenRead(fileName);
                //Read the file contents
                WRPFile file = LoadWRP(fs, reportErrors);
                //Close the file stream
                if (fs != null)
                {
                    fs.Close();
                }
                return file;
            }
            //The actual loading of the data
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static WRPFile LoadWRP(Stream stream, bool reportErrors)
            {
                // The stream is read in a fixed order: a 4 character marker, four uint values and
                // a float, the elevations, the material indices, the material names and then
                // object records up to the end of the stream.
                BinaryReader data = new BinaryReader(stream);
                //If the header text is incorrect then there is a problem file and nothing else should be read
                string wv1 = new string(data.ReadChars(4));
                // Any other marker means nothing after it is parsed, and null is returned.
                if (wv1 != "9WBV")//V1WS//check for the uint 9WBV
                {
                    if (reportErrors)
                    {
                        MainForm.ErrorReport.AddError("No WRP file", "Terrain wrp file was incorrect format, \"9WBV\" expected");
                    }
                    return null;
                }
                //Read header info
                uint unknown = data.ReadUInt32();
                // The remaining header values in order are the texture grid Y size, the terrain
                // grid X and Y sizes and the cell size.
                uint texGridSize = data.ReadUInt32();
                uint x = data.ReadUInt32();
                uint y = data.ReadUInt32();
                float gridSize = data.ReadSingle();

                // The product is formed in 64 bits so that a header claiming a grid too large for
                // a uint is caught here, not wrapped around.
                ulong vertTotal = (ulong)x * y;
                // The grid must also fit in the bytes left. For example, a 2048 by 2048 grid gives
                // 4,194,304 floats and needs 16,777,216 bytes remaining.
                if (vertTotal > uint.MaxValue || !FitsInStream(stream, vertTotal, sizeof(float)))
                {
                    ReportCorruption(reportErrors, string.Format("elevation grid of {0} by {1} exceeds the file size", x, y));
                    return null;
                }
                uint vertCount;
                // Safe to form in 32 bits now, since the check above ruled out overflow.
                vertCount = x * y;
                //Read Elevation Values
                float[] elevationData = new float[vertCount];
                for (long i = 0; i < vertCount; i++)
                {
                    elevationData[i] = data.ReadSingle();
                }
                //Read Material Index Texture
                ulong texelTotal = (ulong)unknown * texGridSize;
                // Same overflow and remaining size test as for elevations, using 2 bytes per
                // material index.
                if (texelTotal > uint.MaxValue || !FitsInStream(stream, texelTotal, sizeof(ushort)))
                {
                    ReportCorruption(reportErrors, string.Format("material index grid of {0} by {1} exceeds the file size", unknown, texGridSize));
                    return null;
                }
                uint texelCount = unknown * texGridSize;
                ushort[] materialIndexTextureData = new ushort[texelCount];
                for (uint i = 0; i < texelCount; i++)
                {
                    materialIndexTextureData[i] = data.ReadUInt16();
                }

                //Read material lookup
                long nameCount = data.ReadInt64();
                // A negative count is rejected. Each of the nameCount minus 1 entries read below
                // takes at least 8 bytes, a 4 byte length and a 4 byte trailing value, so that
                // many entries must fit.
                if (nameCount < 0 || (nameCount > 0 && !FitsInStream(stream, (ulong)(nameCount - 1), 8)))
                {
                    ReportCorruption(reportErrors, string.Format("material name count {0} exceeds the file size", nameCount));
                    return null;
                }
                string[] matNames = new string[nameCount];
                // Reads nameCount minus 1 entries. For a count of 0 the loop does not run, because
                // the unsigned index is compared as a long against -1.
                for (uint i = 0; i < nameCount - 1; i++)//only reads name up to the 1 value less then the total count
                {
                    uint length = data.ReadUInt32();
                    // The length is checked against the bytes left before it is cast to int for
                    // ReadChars.
                    if (length > int.MaxValue || !FitsInStream(stream, length, 1))
                    {
                        ReportCorruption(reportErrors, string.Format("material name length {0} exceeds the file size", length));
                        return null;
                    }
                    if (length > 0)
                    {
                        // ReadChars counts characters decoded with the reader's default UTF-8
                        // encoding, not raw bytes.
                        char[] name = data.ReadChars((int)length);
                        matNames[i] = new string(name);
                    }
                    else
                    {
                        matNames[i] = "";
                    }
                    //Skip the dword
                    data.ReadBytes(4);
                }
                // Skips 4 bytes between the material names and the object records.
                data.ReadBytes(4);//read off the last 0 object name count

                //Read object lookup
                List<string> objName = new List<string>();
                try
                {//reading of floats and straight off the string to the read buffer, length is known upfront.
                    // Object records are read until the stream's position reaches its length. No
                    // count is stored in the file.
                    while (stream.Position < stream.Length)
                    {
                        //X*X amount of 0 bytes
                        data.ReadBytes(48);
                        //Count instance of 1 - is a uint and is of value 1 - std CString
                        data.ReadUInt32();
                        //String length
                        uint nameSize = data.ReadUInt32();
                        // A name longer than 300 is taken as corruption. The FormatException is
                        // caught below, and the whole load returns null.
                        if (nameSize > 300)
                        {
                            throw new FormatException(string.Format("Object name length is of length {0}, possible corruption", nameSize));
                        }
                        char[] objNameBuff = data.ReadChars((int)nameSize);
                        objName.Add(new string(objNameBuff));
                    }
                }
                catch (FormatException fe)
                {
                    // Format errors are logged and, if asked for, reported to the user.
                    LogFile.Add("Exception - TerrainHelper::LoadWRP");
                    LogFile.Add("{0}", fe);
                    if (reportErrors)
                    {
                        MainForm.ErrorReport.AddError("Possible corrupted WRP file", string.Format("Terrain wrp file may be corrupted, {0}", fe.Message));
                    }
                    return null;
                }
                catch (Exception ee)
                {
                    // Any other error, such as running past the end inside a record, is only
                    // logged. The load returns null with no user report.
                    LogFile.Add("Exception - TerrainHelper::LoadWRP");
                    LogFile.Add("{0}", ee);
                    return null;
                }
                // The header is built only after every section was read successfully.
                WRPHeader header = new WRPHeader(unknown, texGridSize, x, y, gridSize);
                WRPFile wrpFile = new WRPFile(header, elevationData, materialIndexTextureData, matNames, objName);
                return wrpFile;
            }

            /// <summary>
            /// Tests whether count elements of elementSize bytes fit between the current position
            /// and the end. Dividing the remaining bytes avoids overflowing count times
            /// elementSize. For example, 10 bytes left with a size of 4 allows at most 2 elements.
            /// </summary>
            private static bool FitsInStream(Stream stream, ulong count, ulong elementSize)
            {
                long remaining = stream.Length - stream.Position;
                return remaining >= 0 && count <= (ulong)remaining / elementSize;
            }

            /// <summary>
            /// Always writes the detail to the log. The user report depends on reportErrors,
            /// matching the FormatException handler in LoadWRP.
            /// </summary>
            private static void ReportCorruption(bool reportErrors, string detail)
            {
                LogFile.Add("Exception - TerrainHelper::LoadWRP");
                LogFile.Add("{0}", detail);
                if (reportErrors)
                {
                    MainForm.ErrorReport.AddError("Possible corrupted WRP file", string.Format("Terrain wrp file may be corrupted, {0}", detail));
                }
            }
            #endregion


            /// <summary>
            /// Returns the total number of vertices in the terrain
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public uint GetTotalVerts()
            {
                // Multiplies the terrain grid sizes from the header, the same X and Y that set how
                // many elevations were read.
                return this.Header.TerrainGridX * this.Header.TerrainGridY;

            }

            /// <summary>
            /// For each material file that exists under root, finds the texture in its Stage0 block
            /// and adds it to satelliteTextureFiles, and finds the Stage1 texture and adds it to
            /// maskTextureFiles. Paths already in a list are not added again.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void GetTexturesRequired(List<string> satelliteTextureFiles, List<string> maskTextureFiles, string root)
            {
                foreach (string filePathComponent in this.MaterialNames)
                {
                    // Material names are joined to root by plain concatenation, so root is
                    // expected to end with a separator.
                    string layerFilePath = string.Format("{0}{1}", root, filePathComponent);
                    if (!File.Exists(layerFilePath))
                    {
                        continue;
                    }
                    //Parse Rap file
                    RapParser.RapClass layerFile = RapParser.ParseRap(layerFilePath);
                    // A null parse result falls back to scanning the file as text.
                    if (layerFile == null)
                    {
                        //try old XML paa
                        string fileText = File.ReadAllText(layerFilePath);
                        int index = fileText.IndexOf("Stage0");
                        // The value starts just after the marker. The spaced form "texture = \""
                        // is 2 characters longer, hence the extra 2 below.
                        int offset = "texture=\"".Length;
                        // Only searches after Stage0. If Stage0 is absent, the spaced search is
                        // also skipped, and index stays negative.
                        int temp = index < 0 ? -1 : fileText.IndexOf("texture=\"", index);
                        if (temp < 0)
                        {
                            offset += 2;
                            index = index < 0 ? -1 : fileText.IndexOf("texture = \"", index);
                        }
                        else
                        {
                            index = temp;
                        }
                        if (index >= 0)
                        {
                            // For text like Stage0 { texture="a\b.paa"; }, index lands on
                            // texture=", moves 9 characters to the a, and the value ends before ";
                            // giving a\b.paa.
                            int end = fileText.IndexOf("\";", index);
                            index += offset;
                            string filePath = fileText.Substring(index, end - index);
                            LogFile.Add("{0}", filePath);
                            filePath = Path.Combine(root, filePath);
                            if (!satelliteTextureFiles.Contains(filePath))
                            {
                                satelliteTextureFiles.Add(filePath);
                            }
                        }
                        // Repeats the same search for the Stage1 block, which feeds the mask list
                        // instead.
                        index = fileText.IndexOf("Stage1");
                        offset = "texture=\"".Length;
                        temp = index < 0 ? -1 : fileText.IndexOf("texture=\"", index);
                        if (temp < 0)
                        {
                            offset += 2;
                            index = index < 0 ? -1 : fileText.IndexOf("texture = \"", index);
                        }
                        else
                        {
                            index = temp;
                        }
                        if (index >= 0)
                        {
                            int end = fileText.IndexOf("\";", index);
                            index += offset;
                            string filePath = fileText.Substring(index, end - index);
                            LogFile.Add("{0}", filePath);
                            filePath = Path.Combine(root, filePath);
                            if (!maskTextureFiles.Contains(filePath))
                            {
                                maskTextureFiles.Add(filePath);
                            }
                        }
                    }
                    else
                    {
                        // Only direct child classes are looked at, as the false argument is passed
                        // to GetAllClassEntries.
                        List<RapParser.RapClass> subClasses = layerFile.ClassBody.GetAllClassEntries(false);
                        foreach (RapParser.RapClass subClass in subClasses)
                        {
                            if (subClass.ClassName == "Stage0")
                            {
                                List<RapParser.RapValueEq> equalValues = subClass.ClassBody.GetAllValueEqEntries(false);
                                foreach (RapParser.RapValueEq equalValue in equalValues)
                                {
                                    if (equalValue.AName == "texture")
                                    {
                                        // The cast requires the texture value to be a string entry
                                        // in the parsed file.
                                        RapParser.RapValueString path = (RapParser.RapValueString)equalValue.Value;
                                        string filePath = Path.Combine(root, path.Value);
                                        if (!satelliteTextureFiles.Contains(filePath))
                                        {
                                            satelliteTextureFiles.Add(filePath);
                                        }
                                    }
                                }
                            }
                            else if (subClass.ClassName == "Stage1")
                            {
                                List<RapParser.RapValueEq> equalValues = subClass.ClassBody.GetAllValueEqEntries(false);
                                foreach (RapParser.RapValueEq equalValue in equalValues)
                                {
                                    if (equalValue.AName == "texture")
                                    {
                                        RapParser.RapValueString path = (RapParser.RapValueString)equalValue.Value;
                                        string filePath = Path.Combine(root, path.Value);
                                        if (!maskTextureFiles.Contains(filePath))
                                        {
                                            maskTextureFiles.Add(filePath);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds all the information required to reference a terrain but does not necessarily contain the loaded terrain data itself
        /// </summary>
        public class TerrainRef
        {
            public string ConfigFilePath { [MethodImpl(MethodImplOptions.NoInlining)] get; private set; }
            public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get; private set; }
            public string WrpFilePath { [MethodImpl(MethodImplOptions.NoInlining)] get; private set; }
            public WRPFile WRPFile { [MethodImpl(MethodImplOptions.NoInlining)] get; private set; }
            public List<string> ClutterModels { [MethodImpl(MethodImplOptions.NoInlining)] get; private set; }
            public List<string> SurfaceFiles { [MethodImpl(MethodImplOptions.NoInlining)] get; private set; }

            /// <summary>
            /// Returns a terrain only if both the config and its WRP load. Otherwise it returns
            /// null, with errors reported if requested.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static TerrainRef Load(string fileName, bool reportErrors)
            {
                TerrainRef terrainRef;
                bool validLoad;
                terrainRef = new TerrainRef(fileName);
                // The config must load first, because it sets WrpFilePath, which LoadWRP reads.
                validLoad = terrainRef.LoadConfig(reportErrors);
                if (validLoad)
                {
                    //load wrp file
                    validLoad = terrainRef.LoadWRP(reportErrors);
                }
                if (validLoad)
                {
                    return terrainRef;
                }
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public TerrainRef(string configFilePath)
            {
                this.ConfigFilePath = configFilePath;
            }

            /// <summary>
            /// Fills the name, clutter models and surface files from the config and works out the
            /// WRP path. It returns false only for a missing config or a text config with a missing
            /// or unterminated entry.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool LoadConfig(bool reportErrors)
            {
                string configDirectory = Path.GetDirectoryName(ConfigFilePath);
                string worldName = "";
                this.SurfaceFiles = new List<string>();
                this.ClutterModels = new List<string>();//important so this list is always a blank list at the start
                RapParser.RapClass configData = RapParser.ParseRap(ConfigFilePath);
                if (configData != null)
                {
                    // Entries are gathered with the true argument, unlike the direct child search
                    // used for textures.
                    List<RapParser.RapValueEq> equalValues = configData.ClassBody.GetAllValueEqEntries(true);
                    foreach (RapParser.RapValueEq equalValue in equalValues)
                    {
                        //Load Terrain name
                        if (equalValue.AName == "worldName")
                        {
                            // A later worldName entry replaces an earlier one.
                            worldName = ((RapParser.RapValueString)equalValue.Value).Value;
                            continue;
                        }
                        //Load Terrain models
                        if (equalValue.AName == "model")
                        {
                            string modelLocation = ((RapParser.RapValueString)equalValue.Value).Value;
                            if (!ClutterModels.Contains(modelLocation))
                            {
                                ClutterModels.Add(modelLocation);
                            }
                            continue;
                        }
                        if (equalValue.AName == "files")
                        {
                            string surfaceFile = ((RapParser.RapValueString)equalValue.Value).Value;
                            // Drops the last character of the value. The text branch below
                            // likewise stops before the "*;" terminator, leaving the final * out.
                            surfaceFile = surfaceFile.Substring(0, surfaceFile.Length - 1);
                            if (!SurfaceFiles.Contains(surfaceFile))
                            {
                                SurfaceFiles.Add(surfaceFile);
                            }
                        }
                    }
                }
                else if (!File.Exists(ConfigFilePath))
                {
                    if (reportErrors)
                    {
                        MainForm.ErrorReport.AddError("Config file could not be found", "The specified config file could not be found");
                    }
                    return false;
                }
                else
                {
                    string configFileData = File.ReadAllText(ConfigFilePath);
                    //Get worldName
                    int startIndex = configFileData.LastIndexOf("worldName = ");
                    int endIndex = startIndex < 0 ? -1 : configFileData.IndexOf(";", startIndex);
                    if (startIndex < 0 || endIndex < 0)
                    {
                        if (reportErrors)
                        {
                            MainForm.ErrorReport.AddError("Config file has no world name", "The specified config file contains no world name reference");
                        }
                        return false;
                    }
                    // For the text worldName = "a\b.wrp"; the taken value runs from just after the
                    // marker up to the ";", with the surrounding quotes removed.
                    worldName = configFileData.Substring(startIndex + "worldName = ".Length, endIndex - (startIndex + "worldName = ".Length)).Trim().Trim('"');
                    //Get models
                    startIndex = configFileData.IndexOf("model = ");
                    while (startIndex >= 0)
                    {
                        endIndex = configFileData.IndexOf(";", startIndex);
                        if (endIndex < 0)
                        {
                            if (reportErrors)
                            {
                                MainForm.ErrorReport.AddError("Config file has an invalid model entry", "The specified config file contains a model entry without a terminator");
                            }
                            return false;
                        }
                        // The value is kept exactly as it lies between the marker and the
                        // semicolon, with no trimming or quote removal.
                        string modelLocation = configFileData.Substring(startIndex + "model = ".Length, endIndex - (startIndex + "model = ".Length));
                        if (!ClutterModels.Contains(modelLocation))
                        {
                            ClutterModels.Add(modelLocation);
                        }
                        // Searching again from the semicolon moves past the current entry, so each
                        // entry is taken once.
                        startIndex = configFileData.IndexOf("model = ", endIndex);
                    }
                    //Get Terrain surfaces
                    startIndex = configFileData.IndexOf("files = ");
                    while (startIndex >= 0)
                    {
                        // Surface entries end at "*;" rather than a plain semicolon.
                        endIndex = configFileData.IndexOf("*;", startIndex);
                        if (endIndex < 0)
                        {
                            if (reportErrors)
                            {
                                MainForm.ErrorReport.AddError("Config file has an invalid surface entry", "The specified config file contains a files entry without a terminator");
                            }
                            return false;
                        }
                        string textureFile = configFileData.Substring(startIndex + "files = ".Length, endIndex - (startIndex + "files = ".Length));
                        if (!SurfaceFiles.Contains(textureFile))
                        {
                            SurfaceFiles.Add(textureFile);
                        }
                        startIndex = configFileData.IndexOf("files = ", endIndex);
                    }
                }
                //Get the wrp file
                Name = System.IO.Path.GetFileNameWithoutExtension(worldName);
                string fileName = System.IO.Path.GetFileName(worldName);
                // Only the file name of worldName is kept. The WRP is always looked for in the
                // config's own directory.
                worldName = string.Format("{0}\\{1}", configDirectory, fileName);
                this.WrpFilePath = worldName;
                return true;
            }
            //Loads the WRP file
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool LoadWRP(bool reportErrors)
            {
                // An empty worldName gives a path ending in the separator, which File.Exists
                // reports as missing.
                if (!File.Exists(this.WrpFilePath))
                {
                    if (reportErrors)
                    {
                        MainForm.ErrorReport.AddError("No WRP file", "Terrain wrp file could not be found");
                    }
                    return false;
                }
                // WRPFile is replaced by the parse result, which may be null.
                this.WRPFile = WRPFile.LoadWRP(this.WrpFilePath, reportErrors);
                return this.WRPFile != null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                // Returns the name taken from worldName, which is null until LoadConfig has run.
                return this.Name;
            }
        }
    }
}
