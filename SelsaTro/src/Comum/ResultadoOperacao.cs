/*
 * Carries the outcome of an operation: a status, a result on success and an ErroSistema on
 * failure. The factory methods keep these consistent, with a null error on success and a default
 * result on failure. RBang turns a failed outcome back into an exception.
 */
using SelsaTro.Comum;
using System;

namespace SelsaTro.Comum
{
    public class ResultadoOperacao<S>
    {
        public StatusOperacao Status { get; set; }
        public S Resultado { get; set; }
        public ErroSistema Erro { get; set; }


        public static ResultadoOperacao<S> Sucesso(S resultado = default(S))
        {
            return new ResultadoOperacao<S>()
            {
                Erro = null,
                Status = StatusOperacao.SUCESSO,
                Resultado = resultado
            };
        }

        public static ResultadoOperacao<S> Falha(ErroSistema erro)
        {
            return new ResultadoOperacao<S>()
            {
                Erro = erro,
                Status = StatusOperacao.ERRO,
                Resultado = default(S)
            };
        }

        /// <summary>
        /// Validation failures use the fixed code E000A, which sets them apart from the E0000 used
        /// for caught exceptions.
        /// </summary>
        public static ResultadoOperacao<S> ErroValidacao(string mensagem)
        {
            return new ResultadoOperacao<S>()
            {
                Status = StatusOperacao.ERRO,
                Resultado = default(S),
                Erro = new ErroSistema()
                {
                    CodigoErro = "E000A",
                    Mensagem = mensagem
                }
            };
        }

        /// <summary>
        /// On failure, throws a plain Exception whose message is the error's code and text, for
        /// example "E000A - mensagem". On success it returns Resultado, which may itself be the
        /// default value.
        /// </summary>
        public S RBang()
        {
            if (Status == StatusOperacao.ERRO)
            {
                throw new Exception(Erro.ToString());
            }
            return Resultado;
        }
    }
}
