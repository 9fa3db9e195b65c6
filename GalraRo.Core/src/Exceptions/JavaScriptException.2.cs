/*
 * Exception for script errors reported with message, URL, line, column and stack. When those
 * details are given, they are packed into an inner JavaScriptException so that BaseException logs
 * them.
 */
using System.Text;

namespace GalraRo.Core.Exceptions
{
  public class JavaScriptException : BaseException
  {
    public JavaScriptException(string message)
      : base(message)
    {
      // Set after the base constructor has already run LogException, so it matters only when this
      // instance becomes another exception's inner exception.
      this.LogError = true;
    }

    public JavaScriptException(string message, string url, int line, int col, string stack)
      : base(message, GetInnerException(message, url, line, col, stack))
    {
      this.LogError = true;
    }

    private static JavaScriptException GetInnerException(string message, string url, int line, int col, string stack)
    {
      return new JavaScriptException(GetMessage(message, url, line, col, stack));
    }

    private static string GetMessage(string message, string url, int line, int col, string stack)
    {
      StringBuilder sb = new StringBuilder();

      sb.AppendLine(string.Format("Error: {0}", message));
      sb.AppendLine(string.Format("Url: {0}", url));
      sb.AppendLine(string.Format("Linha: {0}", line));
      sb.AppendLine(string.Format("Coluna: {0}", col));
      sb.AppendLine(string.Format("Stack: {0}", stack));

      return sb.ToString();
    }
  }
}
