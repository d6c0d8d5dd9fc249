/*
 * Checks license keys against this machine's network adapter addresses and handles key entry and
 * purchase through UI event handlers. ValidateLicenseKey decodes the key, rejects decode failures
 * and a blocked email, then reads the local addresses and accepts the key only if either stored
 * address matches either non-empty local address. PurchaseLicense opens the purchase page with the
 * saved key as a query parameter.
 */
using System;
using System.Security.Cryptography;
using System.Diagnostics;
using Dratavex.Utils;
using JalleNix.Properties;
using System.Runtime.CompilerServices;

namespace JalleNix
{
	public static class Licensing
	{
		public const string LicensingURL = "http://www.purchase.example/purchase";

		private const string BlockedRegistrationEmail = "blocked@keys.example";

		/// <summary>
		/// Local addresses equal to this value are never compared, so a key storing it cannot match
		/// on it.
		/// </summary>
		private const string EmptyMAC = "000000000000";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnterKey(object sender, EventArgs e)
		{
			// Display the license key entry dialog.
			using (var dialog = new ManualAuthorisation())
			{
				dialog.ShowDialog();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LicenseState ValidateLicenseKey(string licenseKey)
		{
			if (string.IsNullOrEmpty(licenseKey))
			{
				return LicenseState.Invalid;
			}

			Key key;
			try
			{
				key = Key.Decode(licenseKey);
			}
			catch (ArgumentNullException)
			{
				return LicenseState.Invalid;
			}
			catch (ArgumentException)
			{
				return LicenseState.Invalid;
			}
			catch (CryptographicException)
			{
				return LicenseState.Invalid;
			}

			if (key.Email == BlockedRegistrationEmail)
			{
				return LicenseState.Invalid;
			}

			// Runs before NetworkInterfaces.MAC1 and MAC2 are read below.
			NetworkInterfaces.FindNetworkInterfaces();
			bool exactValidVersion = false;
			string MAC1 = Key.MACValidate(NetworkInterfaces.MAC1);
			string MAC2 = Key.MACValidate(NetworkInterfaces.MAC2);

			// Matching is crossed: for example, key.MAC2 equal to local MAC1 validates.
			if (MAC1 != EmptyMAC)
			{
				if (key.MAC1 == MAC1) exactValidVersion = true;
				if (key.MAC2 == MAC1) exactValidVersion = true;
			}

			if (MAC2 != EmptyMAC)
			{
				if (key.MAC1 == MAC2) exactValidVersion = true;
				if (key.MAC2 == MAC2) exactValidVersion = true;
			}

			return exactValidVersion ? LicenseState.Valid : LicenseState.Invalid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void PurchaseLicense(object sender, EventArgs e)
		{
			// Open the key purchasing web site in the default browser.
			if (!NetworkInterfaces.CheckInternetConnectionExists())
			{
				// Without a connection, the method returns silently and no browser opens.
				return;
			}

			Process p = new Process();
			p.StartInfo.FileName = LicensingURL + "?lk=" + Settings.Default.LicenseKey;
			p.Start();
		}
	}
}
