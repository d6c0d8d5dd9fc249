using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;

namespace Dratavex.Utils
{
    public class FileName
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDirectoryFromPathName(string pathName)
        {
            // Returns the text up to and including the last separator, mixing '/' and '\' freely,
            // e.g. "a/b\c.txt" gives "a/b\".
            string returnValue = null;
            #region Get the last "/" or "\"

            int lastSlashPos = pathName.LastIndexOf('/');


            int lastBackSlashPos = pathName.LastIndexOf('\\');

            // No separator at all gives null, not an empty string; callers check for null.
            if (lastSlashPos == -1 && lastBackSlashPos == -1)
            {
                return null;
            }

            int lastOfBoth = lastSlashPos;

            if (lastBackSlashPos > lastOfBoth)
            {
                lastOfBoth = lastBackSlashPos;
            }

            returnValue = pathName.Substring(0, lastOfBoth + 1);



            #endregion

            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MakeFileWritable(string filePath)
        {
            #region Make the file attributes normal if it is read only
            // Check to see if we need to unreadOnly the file  
            if (File.Exists(filePath))
            {
                FileAttributes attributes = File.GetAttributes(filePath);

                // Only the read-only bit is cleared; other attributes are kept.
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // We don't want to subtract everything, just readonly.  That way we know
                    // it will be readable still in the game:
                    const uint readOnly = 0x00000001;
                    attributes &= (~(FileAttributes)readOnly);

                    File.SetAttributes(filePath, attributes);
                }
            }
            #endregion
        }

        /// <summary>
        /// Returns false only when the file is read-only and the user says No; otherwise it also
        /// makes sure the folder exists and returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PromptToMakeFileWritable(string filePath)
        {
            if (File.Exists(filePath))
            {
                // Check to seem if we need to unreadOnly the file
                FileAttributes attributes = File.GetAttributes(filePath);
                const uint isReadOnly = 0x00000001;
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    string message = string.Format("File \"{0}\" is read only, would you like to make it writable?",
                        filePath);
                    DialogResult result = MessageBox.Show(message, "Target file is read-only", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // We don't want to subtract everything, just readonly.  That way we know
                        // it will be readable still in the game:
                        attributes &= (~(FileAttributes)isReadOnly);

                        File.SetAttributes(filePath, attributes);
                    }
                    else
                    {
                        // user hit cancel, let's cancel
                        return false;
                    }
                }
            }

            // See if we can create the directory.  
            string directory = FileName.GetDirectoryFromPathName(filePath);

            // A bare file name yields a null directory, so nothing is created for it.
            if (directory != null && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReplaceInvalidFileNameCharacters(string fileName)
        {
            // Replaces the characters below with '_' but leaves '/' and '\', and the colon of a
            // leading drive such as "C:\", so a full path can be passed in.
            string suggestedName = (string)fileName.Clone();
            suggestedName = suggestedName.Replace('\"', '_');
            suggestedName = suggestedName.Replace('<', '_');
            suggestedName = suggestedName.Replace('>', '_');
            suggestedName = suggestedName.Replace('|', '_');
            suggestedName = suggestedName.Replace('?', '_');
            int driveLength = suggestedName.Length > 2 && char.IsLetter(suggestedName[0]) && suggestedName[1] == ':' && (suggestedName[2] == '\\' || suggestedName[2] == '/') ? 2 : 0;
            suggestedName = suggestedName.Substring(0, driveLength) + suggestedName.Substring(driveLength).Replace(':', '_');
            suggestedName = suggestedName.Replace('*', '_');

            return suggestedName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PathNameIsValid(string pathName)
        {
            bool valid = true;

            string pathDirectory = "";
            string fileName = "";
            try
            {
                pathDirectory = System.IO.Path.GetDirectoryName(pathName);
                // GetDirectoryName returns null for a root such as "C:\" or a null path, which
                // counts as invalid here.
                if(pathDirectory == null)
                {
                    valid = false;
                    return valid;
                }
                else
                {
                    fileName = System.IO.Path.GetFileName(pathName);
                }
            }
            catch
            {
                valid = false;
                return valid;
            }

            // If we use the exception stuff in FileManager, this shouldn't be 
            // necessary:
            char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
            char[] invalidFileChars = System.IO.Path.GetInvalidFileNameChars();

            for(int i = 0; i < invalidPathChars.Length; i++)
            {
                char badChar = invalidPathChars[i];

                if(pathDirectory != null && pathDirectory.Contains(badChar.ToString()))
                {
                    valid = false;
                    break;
                }
            }
            if(valid)
            {
                for(int i = 0; i < invalidFileChars.Length; i++)
                {
                    char badChar = invalidFileChars[i];

                    if(fileName.Contains(badChar.ToString()))
                    {
                        valid = false;
                        break;
                    }
                }
                // Jan 7, 2012
                // I don't know if IsPathRooted is necessary, but
                // it doesn't hurt, so we'll keep it. 
                // The root directory should be absolute
                try
                {
                    // Relative paths are rejected even when all their characters are allowed.
                    if (!System.IO.Path.IsPathRooted(pathName))
                    {
                        valid = false;
                    }
                }
                catch (System.ArgumentException)
                {
                    // This can be thrown by something like an invalid character in the file name.
                    valid = false;
                }
            }
            return valid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFreeFilePath(string desiredFilePath)
        {
            // Tries the desired name first, then adds 1, 2, 3 and so on before the extension, e.g.
            // "C:\x\a.txt", "C:\x\a1.txt", "C:\x\a2.txt".
            int count = 0;

            string suffixName = null;
            string suffixNameWithoutExtension = null;
            string suffixExtension = null;
            string suffixDirectory = null;
            suffixDirectory = System.IO.Path.GetDirectoryName(desiredFilePath);

            // Loops until a name is free, so it always returns a path that did not exist when
            // checked.
            while (true)
            {
                if (count == 0)
                {
                    suffixExtension = System.IO.Path.GetExtension(desiredFilePath);
                    suffixNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(desiredFilePath);
                }

                // This is quite very slow, but I don't know if it will be slow enough to notice:
                suffixName = count == 0 ? "" : count.ToString();

                // Rebuilds the path in the folder of the desired path.
                string rfd = System.IO.Path.Combine(suffixDirectory, $"{suffixNameWithoutExtension}{suffixName}{suffixExtension}");

                count++;

                if (System.IO.File.Exists(rfd) == false)
                {
                    return rfd;
                }
            }
        }
    }
}
