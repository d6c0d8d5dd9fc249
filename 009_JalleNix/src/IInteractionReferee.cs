using Dratavex.IO;

namespace JalleNix
{
	/// <summary>
	/// This interface allows us to get information about the state (and possibly components) of a form outside of the WinForms realm. Generally this is useful for
	/// auxillary windows who want to access properties on their parent forms.
	/// </summary>
	internal interface IInteractionReferee
	{
		/// <summary>
		/// Lets auxiliary windows read the interaction name from their parent form without
		/// depending on the form type.
		/// </summary>
		string GetInteractionName ();
	}
}
