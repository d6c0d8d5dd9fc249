/*
 * Tracks strings already in use and proposes names that are not yet taken. SuggestUniqueString
 * only proposes a name. GetUniqueString also records it, so two suggestions made without recording
 * can return the same name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace JalleNix
{
    public partial class StringBank
    {
        private List<string> strings;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string SuggestUniqueString(string str)
		{
			string candidate = str;

			// An empty input starts from "new1".
			if (candidate.Length == 0)
				candidate = "new1";

			while (this.strings.Contains(candidate))
			{
				// A trailing number is incremented; otherwise "1" is appended. With "box" and
				// "box1" taken, "box" becomes "box1" and then "box2". An all-digit name such as
				// "9" has an empty prefix and becomes "10".
				if (char.IsDigit(candidate[candidate.Length - 1]))
				{
					int lastNonDigitIndex = candidate.Length - 1;

					while (char.IsDigit(candidate[lastNonDigitIndex]))
					{
						--lastNonDigitIndex;
						if (lastNonDigitIndex < 0)
							break;
					}

					string prefix = lastNonDigitIndex >= 0 ? candidate.Substring(0, lastNonDigitIndex + 1) : "";
					string digits = candidate.Substring(lastNonDigitIndex + 1);
					candidate = prefix + (int.Parse(digits) + 1).ToString();
				}
				else
					candidate = candidate + "1";
			}

			return candidate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUniqueString(string str)
        {
            string text = this.SuggestUniqueString(str);
            this.strings.Add(text);

            return text;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddString(string str)
        {
            if (!this.strings.Contains(str))
                this.strings.Add(str);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Contains(string str)
        {
            return this.strings.Contains(str);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringBank()
        {
            this.strings = new List<string>();
        }
    }
}
