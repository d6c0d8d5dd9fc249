/*
 * The three outcomes a license check reports: valid, invalid or expired.
 */
namespace JalleNix
{
	public enum LicenseState
	{
		Valid,
		Invalid,
		Expired
	}
}
