/*
 * Wraps native script pointers for managed callers. CScriptProcessor keeps only its raw pointer
 * and asks NativeHelpers for the function on every read. Function returns null when none is set,
 * else a new CScriptFunction, whose Resource base throws on a null pointer.
 */
using Dratavex.Utils;

namespace Dratavex.Engine
{
    public class CScriptFunction : Resource
    {

        unsafe public CScriptFunction(dratavex.CScriptFunction* rawCScriptFunction) : base((dratavex.Resource*)rawCScriptFunction)
        {
        }
    }

    public class CScriptProcessor
    {
        unsafe private dratavex.CScriptProcessor* _rawCScriptProcessor;


        unsafe public CScriptProcessor(dratavex.CScriptProcessor* rawCScriptProcessor)
        {
            _rawCScriptProcessor = rawCScriptProcessor;
        }
        unsafe public bool HasFunction { get { return (NativeHelpers.GetScriptFunction(_rawCScriptProcessor) != null) ? true : false; } }
        unsafe public CScriptFunction Function
        {
            get
            {
                if (HasFunction == false) return null;
                else return new CScriptFunction(NativeHelpers.GetScriptFunction(_rawCScriptProcessor));
            }
        }
    }
}
