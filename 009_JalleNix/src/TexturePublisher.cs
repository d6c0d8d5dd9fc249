/*
 * Copies the top-level files of a folder into a target folder and records each file it copies as a
 * dependency, swallowing every exception.
 */
using System.IO;


namespace JalleNix
{	
	class TexturePublisher
	{
		static private void CopyAllFilesInFolder(string sourceDir, string targetDir, DependencyCollection dependancyCollection)
		{
			try
			{
				Directory.CreateDirectory(targetDir);
			
				string[] files = Directory.GetFiles(sourceDir, "*.*", SearchOption.TopDirectoryOnly);
				foreach (string sourceFile in files)
				{
					// Plain concatenation means targetDir must end in a separator; for example,
					// "out\" and "a.png" give "out\a.png".
					string targetFile = targetDir + Path.GetFileName(sourceFile);
					bool success = true;
					try
					{
						// File.Copy without overwrite throws when the target already exists, so
						// such a file is skipped and not recorded.
						File.Copy(sourceFile, targetFile);
					}
					catch
					{
						success = false;
					}

					if (success)
					{
						dependancyCollection.AddDependantFile(targetFile);
					}
				}
			}
			catch
			{
			}
		}
	}
}
