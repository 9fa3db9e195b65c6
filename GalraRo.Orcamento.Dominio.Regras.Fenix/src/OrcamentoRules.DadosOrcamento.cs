/*
 * Applies a budget contract to a budget entity and answers its validation questions, both through
 * an InvokeContext opened on the entity. AtualizarDadosOrcamento writes the supplied fields
 * through the context, reads them back into the entity, then calls ThrowUserMessageIfExists before
 * ThrowErrorsIfExists. ResponderPerguntas passes each answer of the question group to the context.
 */
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Dominio.MotorRegras;
using System;
using System.Collections.Generic;
using System.Linq;
using Ent = GalraRo.Orcamento.Dominio.Entidades;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public void AtualizarDadosOrcamento(Ent.Orcamento.Orcamento orcamento, OrcamentoContract orcamentoContract)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // An empty or null situation or finality, or a missing validity date, leaves the
                // current value in place.
                if (!String.IsNullOrEmpty(orcamentoContract.Situacao))
                    context.Call(i => i.cSituacaoOrcamento = orcamentoContract.Situacao);

                if (!String.IsNullOrEmpty(orcamentoContract.FinalidadeVenda))
                    context.Call(i => i.DefinirFinalidade(orcamentoContract.FinalidadeVenda));

                if (orcamentoContract.DataValidade.HasValue)
                    context.Call(i => i.dValidade = orcamentoContract.DataValidade.Value);

                // Written on every call, so a null or empty value here clears the purchase order
                // number.
                context.Call(i => i.cNumeroPedidoCompraDoCliente = orcamentoContract.PedidoCompraCliente);

                // Read back from the context instead of copied from the contract, so the entity
                // holds the values as the context ends up with them.
                orcamento.Situacao = context.Read(i => i.cSituacaoOrcamento);
                orcamento.FinalidadeVenda = context.Read(i => i.ObterFinalidade());
                orcamento.DataValidade = context.Read(i => i.dValidade);
                orcamento.VendaComAutorizado = context.Read(i => i.VerificarVendaComAutorizado());

                // Unlike the fields above, this one is copied straight from the contract.
                orcamento.PedidoCompraCliente = orcamentoContract.PedidoCompraCliente;

                context.ThrowUserMessageIfExists<AtualizarDadosOrcamentoContract>(orcamento);
                context.ThrowErrorsIfExists();
            }
        }

        public void ResponderPerguntas(Ent.Orcamento.Orcamento orcamento, IList<TipoInconsistenciaContract> inconsistencias)
        {
            // Only the first group whose Tipo is Pergunta is used; a null list or no such group
            // leaves nothing to answer.
            var perguntas = inconsistencias == null || !inconsistencias.Any(i => i.Tipo == TipoInconsistenciaOrcamento.Pergunta.ToString())
                ? null
                : inconsistencias.First(i => i.Tipo == TipoInconsistenciaOrcamento.Pergunta.ToString()).Inconsistencias;
            
            if (perguntas == null || !perguntas.Any())
                return;

            using (var context = new InvokeContext(orcamento))
            {
                // Each answer is cast to Boolean before being passed on with its question code.
                foreach (var pergunta in perguntas)
                    context.Call(i => i.ResponderPerguntaValidacacao(pergunta.Codigo, (Boolean)pergunta.Resposta));
            }
        }
    }
}
