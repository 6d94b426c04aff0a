using System;
using System.Text;

namespace CapeFix
{
    public static class Utils
    {
        /// <summary>
        /// Flattens an exception into a string, including the exception message and stack trace
        /// up through all of its nested inner exceptions.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns>The flattened string due to the given exception.</returns>
        public static string FlattenException(this Exception exception)
        {
            var stringBuilder = new StringBuilder();

            // The outermost exception comes first. A null input yields an empty string, and a
            // missing stack trace adds only a blank line.
            while (exception != null)
            {
                stringBuilder.AppendLine(exception.Message);
                stringBuilder.AppendLine(exception.StackTrace);

                exception = exception.InnerException;
            }

            return stringBuilder.ToString();
        }
    }
}
