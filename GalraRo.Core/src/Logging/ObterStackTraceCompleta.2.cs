/*
 * Builds one text block describing an exception and its whole InnerException chain. Each level
 * gets a type, message and stack trace, numbered from the chain length at the outermost exception
 * down to 1 at the innermost.
 */
using System;

namespace GalraRo.Core.Logging
{
    public class ObterStackTraceCompleta
    {
        public static string Obter(Exception exception)
        {
            // For an exception with one inner, CalcularTamanhoStackTrace returns 2, so the outer
            // is labeled 2 and the inner 1; a null exception yields "".
            return ObterLogParaExcecao(exception, CalcularTamanhoStackTrace(exception, 1));
        }

        private static string ObterLogParaExcecao(Exception exception, int indiceExcecao)
        {
            if (exception == null || exception.InnerException == exception)
            {
                return "";
            }

            return string.Format(
                "Excecao {0} => Tipo: {1}, Mensagem: {2}, StackTrace: {3}\n{4}",
                indiceExcecao,
                exception.GetType().FullName,
                exception.Message,
                exception.StackTrace,
                ObterLogParaExcecao(exception.InnerException, indiceExcecao - 1)
            );
        }

        /// <summary>
        /// Walks the chain adding one per level and subtracts one at the end, stopping on null or
        /// an exception that is its own inner exception.
        /// </summary>
        private static int CalcularTamanhoStackTrace(Exception exception, int indiceExcecao)
        {
            if (exception == null || exception.InnerException == exception)
            {
                return indiceExcecao - 1;
            }

            return CalcularTamanhoStackTrace(exception.InnerException, indiceExcecao + 1);
        }
    }
}
