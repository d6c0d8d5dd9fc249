using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using Dratavex.IO;
using static Dratavex.IO.CScriptKeyboard;
using System.Drawing.Design;

namespace JalleNix
{
	/// <summary>
	/// Represents a node property containing a script keyboard key, so users can select
	/// a key from a list and ensure that the right key constant is used (to save trying
	/// to remember ('A' 'b' SCK_A SCK_B among other combinations/mistakes)
	/// </summary>
    [Serializable]
	public class KeyProperty : NodeProperty
	{
		/// <summary>
		/// The script key property itself
		/// </summary>
		private KeyboardKey key;

		/// <summary>
		/// Create a keyboard key property.
		/// </summary>
		/// <param name="name">The user friendly name, shown in the treeview</param>
		/// <param name="defaultKey">The initial KeyboardKey this property holds</param>
        public KeyProperty(string name, KeyboardKey defaultKey)
			: base(name, "Key", false)
		{
			// The key is a plain enum value, so it can never point at a missing resource and needs
			// no cleanup.
			key = defaultKey;
		}

		/// <summary>
		/// Shows a small entry form which uses a combo box for the user to select
		/// a key from a pre-generated list.
		/// </summary>
		/// <returns>The dialog's return result, will be ignored by the tree view</returns>
		public override DialogResult Edit()
		{
			// The form is given this property, so it can read and set Key directly; the dialog
			// result itself is not acted on here.
			KeyPropertyForm form = new KeyPropertyForm(this);
			DialogResult result = form.ShowDialog();
			// Disposed explicitly because ShowDialog does not dispose a modal form when it closes.
			form.Dispose();
			return result;
		}

		/// <summary>
		/// Nothing to worry about with this property since it just contains an enum
		/// </summary>
		public override void RemoveDeadReferences()
		{
			// Nothing to worry about with this property (never points to a missing object or resource)
		}

		/// <summary>
		/// Converts the object to a string, just using a lookup to convert from the enum
		/// constant to a user-friendly string.
		/// </summary>
		/// <returns>The user friendly string for the keyboard key</returns>
		public override string ToString()
		{
			// Shows the friendly key name rather than the raw enum constant.
			return CScriptKeyboard.GetScriptKeyName(key);
		}

		/// <summary>
		/// The script keyboard key
		/// </summary>
		public KeyboardKey Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}
	}
}
