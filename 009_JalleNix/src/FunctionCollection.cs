/*
 * Collects generated functions in two lists, one for items built from a start node and action name
 * and one for items holding a ready definition string. Both overloads of AddFunction draw names
 * from one counter and return the new item so the caller can keep using it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JalleNix
{
    public class FunctionCollection
    {
        /// <summary>
        /// Static, so every FunctionCollection instance and both overloads share one sequence, and
        /// names stay distinct across collections.
        /// </summary>
        private static int functionIDs;
        private List<FunctionDefinitionItem> functionDefinitionData = new List<FunctionDefinitionItem>();
        private List<FunctionBuildItem> functionBuildData = new List<FunctionBuildItem>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FunctionBuildItem AddFunction(string functionComment, LogicNode startNode, string actionName)
        {
            string functionName = null;
            FunctionBuildItem item = null;

            // Pre-increment makes the first name Function1; a following call to either overload
            // yields Function2.
            functionName = string.Format("Function{0}", ++functionIDs);
            item = new FunctionBuildItem(functionName, startNode, actionName, functionComment);
            functionBuildData.Add(item);
            return item;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FunctionDefinitionItem AddFunction(string functionComment, string funtionDefinition)
        {
            string functionName = null;
            FunctionDefinitionItem item = null;

            functionName = string.Format("Function{0}", ++functionIDs);
            item = new FunctionDefinitionItem(functionName, funtionDefinition, functionComment);
            functionDefinitionData.Add(item);

            return item;
        }
        /// <summary>
        /// Returns the list itself rather than a copy, so changes made by callers show up in this
        /// collection.
        /// </summary>
        public List<FunctionDefinitionItem> FunctionDefinitionData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return functionDefinitionData; }
        }
        public List<FunctionBuildItem> FunctionBuildData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return functionBuildData; }
        }
    }
}
