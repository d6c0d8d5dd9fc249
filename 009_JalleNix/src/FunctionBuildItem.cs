/*
 * An immutable holder that ties a function's name and comment to the logic node it starts from and
 * an action name. The constructor sets all four values once, and read-only properties expose them
 * unchanged, with no checks for null or empty values.
 */
namespace JalleNix
{
    public class FunctionBuildItem
    {
        private string functionName;
        private string functionComment;
        private LogicNode startNode;
        private string actionName;

        public FunctionBuildItem(string functionName, LogicNode startNode, string actionName,
                                    string functionComment)
        {
            this.functionName = functionName;
            this.functionComment = functionComment;
            this.startNode = startNode;
            this.actionName = actionName;
        }

        public string FunctionName
        {
            get
            {
                return functionName;
            }
        }

        public LogicNode StartNode
        {
            get
            {
                return startNode;
            }
        }

        public string ActionName
        {
            get
            {
                return actionName;
            }
        }

        public string FunctionComment
        {
            get
            {
                return functionComment;
            }
        }
    }
}
