using static Dratavex.Engine.NativeMethods;

namespace Dratavex.Engine
{
    /// <summary>
    /// Wraps a native string resource. The ID comes from the resource name, the text is read from
    /// the native object, and both are written as one line to a string bank file.
    /// </summary>
    public class StringResource : Resource
    {
        unsafe public StringResource(dratavex.StringResource *rawStringResource) :
            base((dratavex.Resource *)rawStringResource)
        {
        }

        unsafe public string ID
        {
            get
            {
                return new string(GetResourceName(resource_));
            }
        }

        unsafe public string Text
        {
            get
            {
                return new string(StringResource_GetString((dratavex.UTF16 *)((byte *)resource_ + 23 * 4)));
            }
        }

        public void ExportToStringBankFile(Dratavex.Utils.HierarchicalTextWriter writer)
        {
            object[] objs = new object[2];
            objs[0] = ID;
            objs[1] = Text;
            // For example, ID greet and text Hi give the line "greet", a tab, then "Hi", with each
            // value in double quotes as written and nothing escaped.
            writer.WriteLine("\"{0}\"\t\"{1}\"", objs);
        }


        unsafe public dratavex.StringResource *GetRawStringResource()
        {
            return (dratavex.StringResource *)resource_;
        }
    }
}
