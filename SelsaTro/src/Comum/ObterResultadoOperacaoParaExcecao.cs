/*
 * Turns an unexpected exception into a failed ResultadoOperacao with code E0000, a default result
 * value and a message built from the exception. It records the error in the Log file before
 * returning, so callers can report the failure without rethrowing.
 */
using System;

namespace SelsaTro.Comum
{
    public class ObterResultadoOperacaoParaExcecao<T> {
        public static ResultadoOperacao<T> Obter(Exception ex)
        {
            var resultadoParaRetornar = new ResultadoOperacao<T>()
            {
                Status = StatusOperacao.ERRO,
                Resultado = default (T),
                Erro = new ErroSistema()
                {
                    CodigoErro = "E0000",
                    Mensagem = CasosDeUso.ObterStackTraceCompleta.Obter(ex)
                }
            };
            var log = new Log("ObterResultadoOperacaoParaExcecao");
            log.Error("Erro insperado");
            log.Error(resultadoParaRetornar.Erro.ToString());
            return resultadoParaRetornar;
        }
    }
}
