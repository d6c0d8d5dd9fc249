/*
 * Wraps a native variable, reads its float value and builds wrappers for its child nodes. Children
 * takes its count from GetVariableFlags and fetches each child by index from 0 upwards. Every read
 * makes a new list of new wrappers around the same native nodes.
 */
namespace Dratavex.Engine
{
    using System.Collections.Generic;
    using static Dratavex.Engine.NativeMethods;

    public class Variable
    {
        unsafe public Variable(dratavex.Variable *rawVariable)
        {
            _rawVariable = rawVariable;
        }

        unsafe public float AsFloatValue
        {
            get
            {
                return Variable_GetFloatValue(_rawVariable);
            }
        }

        public List<Variable> Children
        {
            get
            {
                unsafe
                {
                    List<Variable> nodes = null;
                    nodes = new List<Variable>();
                    uint stlSize = GetVariableFlags(_rawVariable);
                    // A count of zero gives an empty list; the count is read once, before the
                    // loop.
                    for (uint nodeIndex = 0; nodeIndex < stlSize; ++nodeIndex)
                    {
                        Variable thisNode = null;
                        thisNode = new Variable(Variable_GetNode(_rawVariable, nodeIndex));
                        nodes.Add(thisNode);
                    }
                    return nodes;
                }
            }
        }
        
        unsafe private dratavex.Variable *_rawVariable;
    }
}
