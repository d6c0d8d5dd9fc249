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
			string text = str;

			if (text.Length == 0)
				text = "new1";

			// Loops until the candidate is absent; "item9" becomes "item10", and "abc" becomes
			// "abc1".
			while (this.strings.Contains(text))
			{
				if (char.IsDigit(text[text.Length - 1]))
				{
					int num1 = text.Length - 1;

					// Walks back over the trailing digit run; stops at -1 when the whole string is
					// digits, so the prefix becomes empty.
					while (char.IsDigit(text[num1]))
					{
						--num1;
						if (num1 < 0)
							break;
					}

					string str1 = num1 >= 0 ? text.Substring(0, num1 + 1) : "";
					string str2 = text.Substring(num1 + 1);
					// int.Parse throws on a digit run too long for an int.
					text = str1 + (int.Parse(str2) + 1).ToString();
				}
				else
					text = text + "1";
			}

			return text;
		}

		/// <summary>
		/// Reserves the suggested name so later calls cannot return it again.
		/// </summary>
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
            // Keeps the bank free of duplicates.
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
