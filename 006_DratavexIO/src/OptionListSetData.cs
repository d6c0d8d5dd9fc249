using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
	/// <summary>
	/// Dratavex OptionListSetData class
	/// <para/>
	/// Each set of checkboxes (or option list set) in an OptionListItemData is held in an OptionListSetData instance.
	/// <para/>
	/// The OptionListSetData class acts as a container of CheckBoxData containing an option text guid and a correctCheckBox number (corresponding to a specific checkbox).
	/// </summary>
	[Serializable()]
	public class OptionListSetData : ISerializable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The version is written first so a reader can tell which fields a stream holds.
			info.AddValue("version", currentVersion);
			info.AddValue("optionTextGuid", optionTextGuid);
			info.AddValue("correctCheckBox", correctCheckBox);
			// The list is stored as a single value, so a null list is written as null.
			info.AddValue("checkBoxes", checkBoxes);
		}

		/// <summary>
		/// An option with numCheckBoxes unchecked boxes, of which correctCheckBox is the right one.
		/// </summary>
		public OptionListSetData(System.Guid optionTextGuid, int correctCheckBox, int numCheckBoxes)
		{
			this.optionTextGuid = optionTextGuid;
			this.correctCheckBox = correctCheckBox;
			this.checkBoxes = new List<CheckBoxData>();
			for (int i = 0; i < numCheckBoxes; i++)
			{
				this.checkBoxes.Add(new CheckBoxData(false));
			}
		}

		private OptionListSetData(SerializationInfo info, StreamingContext context)
		{
			optionTextGuid = (System.Guid)info.GetValue("optionTextGuid", typeof(System.Guid));
			correctCheckBox = info.GetInt32("correctCheckBox");
			checkBoxes = (List<CheckBoxData>)info.GetValue("checkBoxes", typeof(List<CheckBoxData>));
		}

		/// <summary>
		/// Accessor to get/set the option text of the OptionListSet
		/// </summary>
		/// <returns></returns>
		public System.Guid OptionTextGuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return optionTextGuid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				optionTextGuid = value;
			}
		}

		/// <summary>
		/// Accessor to get the checkboxes in the set
		/// </summary>
		/// <returns></returns>
		public List<CheckBoxData> CheckBoxes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return checkBoxes;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				checkBoxes = value;
			}
		}

		/// <summary>
		/// Accessor to get/set the correct check box in the set
		/// </summary>
		/// <returns></returns>
		public int CorrectCheckBox
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return correctCheckBox;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				correctCheckBox = value;
			}
		}

		/// <summary>
		/// Deprecated means of retrieving the option text in a non-localiseable way
		/// This is included here for backward compatibility with old content
		/// </summary>
		/// <returns></returns>
		public string DeprecatedNonLocalisedOptionText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Holds only text loaded from old content; GetObjectData never writes this field.
				return optionText;
			}
		}

		/// <summary>
		/// The checkboxes in the set
		/// </summary>
		private List<CheckBoxData> checkBoxes;

		/// <summary>
		/// The option text guid
		/// </summary>
		private System.Guid optionTextGuid;

		/// <summary>
		/// The correct check box in the set
		/// </summary>
		private int correctCheckBox;

		/// <summary>
		/// The option text - note, this is deprecated, only for backwards compatibility!
		/// </summary>
		private string optionText;

		/// <summary>
		/// Raise this when fields are added or removed so older streams can still be told apart.
		/// </summary>
		private static int currentVersion = 2;
	}
}
