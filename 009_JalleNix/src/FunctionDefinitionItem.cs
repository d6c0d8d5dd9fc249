/*
 * Holds a function's name, definition text and comment. All three are set once through the
 * constructor and exposed only through read-only properties.
 */
using System;

namespace JalleNix
{
    public class FunctionDefinitionItem
    {
        private String functionComment;
        private String functionName;
        private String functionDefinition;

        /// <summary>
        /// The parameter order is name, definition, comment. Each field is assigned from its
        /// matching parameter, even though the assignments come in a different order.
        /// </summary>
        public FunctionDefinitionItem(String functionName, String functionDefinition, String functionComment)
        {
            this.functionDefinition = functionDefinition;
            this.functionName = functionName;
            this.functionComment = functionComment;
        }

        public String FunctionName
        {
            get { return functionName; }
        }

        public String FunctionDefinition
        {
            get { return functionDefinition; }
        }

        public String FunctionComment
        {
            get { return functionComment; }
        }
    }
}
