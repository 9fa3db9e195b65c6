/*
 * Records client-side script errors. The detailed constructor formats the message, URL, line,
 * column and stack into an inner JavaScriptException, so the base class logs that formatted text.
 */
namespace GalraRo.Core.Exceptions
{
    public class JavaScriptException : BaseException
    {
        public JavaScriptException(string message)
            : base(message)
        {
            LogError = true;
        }

        /// <summary>
        /// The inner instance is built while the arguments are evaluated, and its own constructor
        /// sets LogError to true first. The base logging check therefore sees the flag and writes
        /// the text.
        /// </summary>
        public JavaScriptException(string message, string url, int line, int col, string stack)
            : base(message, GetInnerException(message, url, line, col, stack))
        {
            LogError = true;
        }

        private static JavaScriptException GetInnerException(string message, string url, int line, int col, string stack)
        {
            return new JavaScriptException(GetMessage(message, url, line, col, stack));
        }

        private static string GetMessage(string message, string url, int line, int col, string stack)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("Error: " + message);
            sb.AppendLine("Url: " + url);
            sb.AppendLine(string.Format("Linha: {0}", line));
            sb.AppendLine(string.Format("Coluna: {0}", col));
            sb.AppendLine("Stack: " + stack);

            return sb.ToString();
        }
    }
}
