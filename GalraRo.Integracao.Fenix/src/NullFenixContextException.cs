/*
 * Reports that a session id has no entry in the current request's context.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Integracao.Fenix
{
    public class NullFenixContextException : BaseException
    {
        public NullFenixContextException(int? idSessao) : base(string.Format("Não existe a sessão {0} no contexto para a requisição atual.", idSessao)) { }
    }
}
