/*
 * Reads the tools' install information from the local machine's registry under fixed keys. Each
 * property opens its key afresh on every read. It returns null, or false for IsInstalled, when the
 * key is missing, the value is missing or not a string, or the registry access throws. Values come
 * back as stored, without further checking.
 */
using Microsoft.Win32;

namespace Dratavex.Utils
{
	public static class VBS2Configuration
	{
		public static bool IsInstalled
		{
			get
			{
				try
				{
					using (var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Selrovel Interactive Studio\\VBS2_Tools"))
					{
						return key != null;
					}
				}
				catch (System.Exception) { }

				return false;
			}
		}

		public static string DriveLetter
		{
			get
			{
				try
				{
					using (var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Selrovel Interactive Studio\\VBS2_Tools"))
					{
						// A missing key leaves key null, so this line throws and the catch below
						// turns that into a null result.
						return (string)key.GetValue("DriveLetter");
					}
				}
				catch (System.Exception) { }

				return null;
			}
		}

		/// <summary>
		/// Returns the install directory of the Developer Suite
		/// </summary>
		public static string DeveloperSuiteDirectory
		{
			get
			{
				try
				{
					using (var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Selrovel Interactive Studio\\VBS2_Tools"))
					{
						return (string)key.GetValue("INSTDIR");
					}
				}
				catch (System.Exception) { }

				return null;
			}
		}

		/// <summary>
		/// Returns the install directory of VTK
		/// </summary>
		public static string VTKDirectory
		{
			get
			{
				try
				{
					// This key differs from the one the other properties read.
					using (var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Selrovel Interactive Studio\\VBS2 VTK\\YIMWI"))
					{
						return (string)key.GetValue("InstallDir");
					}
				}
				catch (System.Exception) { }

				return null;
			}
		}

		/// <summary>
		/// Gets the version of the Developer Suite
		/// </summary>
		public static string Version
		{
			get
			{
				try
				{
					using (var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Selrovel Interactive Studio\\VBS2_Tools"))
					{
						return (string)key.GetValue("Version");
					}
				}
				catch (System.Exception) { }

				return null;
			}
		}
	}
}
