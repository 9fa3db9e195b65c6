/*
 * Collects validation checks over one data value and runs them in the order they were added,
 * stopping at the first failure. Adicionar appends a check with a fixed or data-dependent message
 * and returns the pipeline itself for chaining. Executar then folds over the list and reports
 * whether the data passed and, if not, the failing check's message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaTro.Comum
{
    public class PipelineValidacoes<T>
    {
        public PipelineValidacoes(T Dados = default(T))
        {
            this.Dados = Dados;
            this.Validacoes = new List<DadosValidacao<T>>();
        }
        public T Dados { get; set; }
        public List<DadosValidacao<T>> Validacoes { get; set; }

        public PipelineValidacoes<T> Adicionar(Func<T, bool> validacaoFn, string mensagem)
        {
            // Wraps the fixed message in a function that ignores its argument, so both overloads
            // store the same shape.
            return this.Adicionar(validacaoFn, (Dados =>
            {
                return mensagem;
            }));
        }

        public PipelineValidacoes<T> Adicionar(Func<T, bool> validacaoFn, Func<T, string> mensagemFn)
        {
            Validacoes.Add(new DadosValidacao<T>()
            {
                ValidacaoFn = validacaoFn,
                MensagemFn = mensagemFn
            });
            return this;
        }

        public ResultadoValidacao<T> Executar()
        {
            // The seed is a passing result, so with no checks added Executar returns valid with a
            // null message.
            var resultadoValidacao = Validacoes.Aggregate(
                    new ResultadoValidacao<T>()
                    {
                        DadosValidos = true,
                        Mensagem = null,
                        Dados = this.Dados
                    },
                    (resultadoValidacao, validacaoAtual) =>
                    {
                        // Once a check has failed, the rest are skipped and their functions are
                        // never called. For example, with Dados 15 and checks x > 0 then x < 10,
                        // the second check fails and a third would not run.
                        if (!resultadoValidacao.DadosValidos)
                        {
                            return resultadoValidacao;
                        }

                        // Exceptions thrown inside a check are not caught and escape from
                        // Executar.
                        if (!validacaoAtual.ValidacaoFn(resultadoValidacao.Dados))
                        {
                            return new ResultadoValidacao<T>()
                            {
                                DadosValidos = false,
                                Mensagem = validacaoAtual.MensagemFn(resultadoValidacao.Dados),
                                Dados = this.Dados
                            };
                        }

                        return resultadoValidacao;
                    }
                   );

            return resultadoValidacao;
        }
    }

    public class DadosValidacao<T>
    {
        public Func<T, bool> ValidacaoFn { get; set; }
        public Func<T, string> MensagemFn { get; set; }
    }

    /// <summary>
    /// Outcome of Executar. Mensagem is set only when DadosValidos is false, and Dados always holds
    /// the pipeline's data.
    /// </summary>
    public class ResultadoValidacao<T>
    {
        public bool DadosValidos { get; set; }
        public string Mensagem { get; set; }
        public T Dados { get; set; }
    }
}
