/*
 * Formats an exception and its chain of inner exceptions into one text. Each exception gets one
 * line with its type, message and stack trace, numbered from the outermost down to 1 for the
 * innermost.
 */
using System;

namespace SelsaTro.CasosDeUso
{
    public class ObterStackTraceCompleta
    {
        public static string Obter(Exception exception)
        { 
            return ObterLogParaExcecao(exception, CalcularTamanhoStackTrace(exception, 1));
        }

        private static string ObterLogParaExcecao(Exception exception, int indiceExcecao)
        {
            // Stopping when an exception is its own inner exception keeps a self-referencing chain
            // from recursing forever.
            if (exception == null || exception.InnerException == exception)
                return "";

            return $"Excecao {indiceExcecao} {exception.GetType()} : {exception.Message} {exception.StackTrace}\n" +
                   $"{ObterLogParaExcecao(exception.InnerException, indiceExcecao - 1)}";
        }
        
        /// <summary>
        /// Counts the chain. For three nested exceptions, calls with indices 1, 2 and 3 reach null
        /// at 4 and return 3; a null exception gives 0 and therefore empty text.
        /// </summary>
        private static int CalcularTamanhoStackTrace(Exception exception, int indiceExcecao)
        {
            if (exception == null || exception.InnerException == exception)
                return indiceExcecao - 1;
            
            return CalcularTamanhoStackTrace(exception.InnerException, indiceExcecao + 1);
        }
    }
}
