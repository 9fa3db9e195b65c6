/*
 * Formats an exception and its chain of inner exceptions into one block of text. Entries are
 * numbered from the chain length down to 1, so the innermost exception is 1.
 */
using System;

namespace GalraRo.Core.Logging
{
    public class ObterStackTraceCompleta
    {
        public static string Obter(Exception exception)
        {
            return ObterLogParaExcecao(exception, CalcularTamanhoStackTrace(exception, 1));
        }

        static string ObterLogParaExcecao(Exception exception, int indiceExcecao)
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
        /// Returns the chain length. For an exception with one inner, the calls run with index 1, 2
        /// and 3, and the null reached at 3 returns 2; a null exception gives 0. The chain ends at
        /// null or at an exception that is its own inner.
        /// </summary>
        static int CalcularTamanhoStackTrace(Exception exception, int indiceExcecao)
        {
            if (exception == null || exception.InnerException == exception)
            {
                return indiceExcecao - 1;
            }

            return CalcularTamanhoStackTrace(exception.InnerException, indiceExcecao + 1);
        }
    }
}
