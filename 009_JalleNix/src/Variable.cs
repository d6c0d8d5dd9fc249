using System;
using System.Text.RegularExpressions;

namespace JalleNix
{
	public abstract class Variable
	{
        private string name;
		public abstract string GetDeclarationScript();
		public abstract string GetInitialisationScript();
		public static string CreateValidIdentifier(string name)
		{
			// Each disallowed character becomes one underscore, so length is kept; "a b-c" gives
			// "a_b_c". Leading digits are not altered.
			Regex invalidChars = new Regex(@"[^\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}\p{Nl}\p{Mn}\p{Mc}\p{Cf}\p{Pc}\p{Lm}]");
			return invalidChars.Replace(name, "_");
		}
        public Variable(string name)
        {
            // The name is sanitised once here, so Name always returns the identifier form.
            this.name = CreateValidIdentifier(name);
        }
        /// <summary>
        /// The metadata the variable was declared with; entry 1 is "Callback" when a spline-end
        /// variable calls back. Nothing in the tool sets it, so both entries stay empty.
        /// </summary>
        public string[] OriginalMetaData = new string[] { "", "" };
        public string Name
        {
            get
            {
                return name;
            }
        }
	}
}
