using System;
using System.Text;

namespace Dratavex.Exceptions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The message of the exception and of each inner exception, outermost first, one per
        /// line, so a load failure shows the cause that the outer exception wraps.
        /// </summary>
        public static string ExceptionMessages(this Exception exception)
        {
            StringBuilder messages = new StringBuilder();
            for (Exception current = exception; current != null; current = current.InnerException)
            {
                if (messages.Length > 0)
                    messages.AppendLine();
                messages.Append(current.Message);
            }
            return messages.ToString();
        }
    }
}
