/*
 * Exception type carrying a message and, optionally, the inner exception that caused it.
 */
using System;

namespace SelsaTro.CasosDeUso.ArquivoDeConfiguracao
{
    public class GerenciarVersoesException : Exception
    {
        public GerenciarVersoesException(string msg) : base(msg)
        {
        }

        public GerenciarVersoesException(string msg, Exception innerException) : base(msg, innerException)
        {
        }
    }
}
