/*
 * Wraps a native state entity as a Node and keeps a second, typed pointer to the same address for
 * processor calls. Processor builds a wrapper without checking HasProcessor, so callers test
 * HasProcessor first to know that a processor exists.
 */
namespace Dratavex.Engine
{
    public class StateEntity : Node
    {
        unsafe private dratavex.StateEntity* _rawStateEntity;

        //
        // Constructor
        //
        unsafe public StateEntity(dratavex.StateEntity* rawStateEntity) : base((dratavex.Node*)rawStateEntity)
        {
            _rawStateEntity = rawStateEntity;
        }

        // processor
        unsafe public bool HasProcessor { get { return (NativeHelpers.GetStateEntityProcessor(_rawStateEntity) != null) ? true : false; } }
        unsafe public CScriptProcessor Processor
        {
            get
            {
                CScriptProcessor processor = null;
                processor = new CScriptProcessor(NativeHelpers.GetStateEntityProcessor(_rawStateEntity));
                return processor;
            }
        }
    }
}
