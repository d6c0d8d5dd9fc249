/*
 * String script variable, declared as "string <name>" and initialised with its stored value inside
 * double quotes.
 */
using System.Runtime.CompilerServices;

namespace JalleNix
{
    public class StringVariable : Variable
    {
        private string value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringVariable(string name, string value): base(name)
        {
            this.value = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetDeclarationScript()
        {
            return string.Format("string {0}", this.Name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetInitialisationScript()
        {          
            // The value is inserted as it is; name "msg" with value "hi" gives msg := "hi".
            return string.Format("{0} := \"{1}\"", this.Name, this.value);          
        }

        public string Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return value; }
        }
    }
}
