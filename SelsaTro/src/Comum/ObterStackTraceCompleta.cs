/*
 * Formats an exception and all its inner exceptions into one text, with one block per exception,
 * outermost first and each ending in a newline.
 */
using System;

namespace SelsaTro.Comum
{
    public class ObterStackTraceCompleta {

        public static string Obter(Exception exception) {
            // Depth is counted first so the numbering runs downward. An exception with one inner
            // exception yields "Excecao 2" for the outer and "Excecao 1" for the inner. A null
            // exception gives an empty string.
            return ObterLogParaExcecao(exception, CalcularTamanhoStackTrace(exception, 1));
        }
        
        private static string ObterLogParaExcecao(Exception exception, int indiceExcecao)
        {
            // Stops at the end of the chain, or at an exception that is its own inner exception,
            // which would otherwise recurse forever.
            if(exception == null || exception.InnerException == exception)
            {
                return "";
            }
            return String.Format("Excecao {0} => Tipo: {1}, Mensagem: {2}, StackTrace: {3}\n{4}", indiceExcecao, exception.GetType().FullName, System.Convert.ToString(exception.Message), exception.StackTrace, ObterLogParaExcecao(exception.InnerException, indiceExcecao - 1));

        }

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
