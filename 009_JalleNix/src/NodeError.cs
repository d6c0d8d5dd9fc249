#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Dratavex.Forms;
using Dratavex.Maths;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Utils;
using Dratavex.Resource;
using Dratavex.Asset;

#endregion // Using Directives

namespace JalleNix
{
#region NodeError

    /// <summary>
    /// Represents information about an error associated with a specified
    /// node.
    /// </summary>
    public struct NodeError
    {
        #region Members

        /// <summary>
        /// Because NodeError is a struct, a default instance has a null message and a null node.
        /// Code reading Message or Node must allow for null.
        /// </summary>
        string message;
        LogicNode node;

        #endregion

        #region NodeError(string message, LogicNode node)

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeError"/> class
        /// with the specified <see cref="message"/> and <see cref="node"/>.
        /// </summary>
        /// <param name="message">Specifies the error message.</param>
        /// <param name="node">Specifies the node associated with the error.
        /// </param>
        public NodeError(string message, LogicNode node)
        {
            // The struct keeps references only. The node is not copied, so later changes to it
            // show through Node.
            this.message = message;
            this.node = node;
        }

        #endregion

        #region Message

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public string Message
        {
            get { return message; }
        }

        #endregion

        #region Node

        /// <summary>
        /// Gets the node associated with this error.
        /// </summary>
        public LogicNode Node
        {
            get { return node; }
        }

        #endregion
    }

#endregion // NodeError
}
