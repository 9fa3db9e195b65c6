/*
 * Sets an item's delivery shift and validates a budget, in both cases through an InvokeContext
 * opened over the budget that reads and calls members of an underlying object via lambdas. The
 * shift method writes a shift code to the item, then copies the stored shift and delivery dates
 * back onto the domain item. Validation runs the underlying check, rebuilds the budget's grouped
 * inconsistencies from the repository, clears error logs and can throw.
 */
using System;
using System.Linq;
using GalraRo.Comum.Enum;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        /// <summary>
        /// OBJETIVO: define turno de entrega para item orçamento
        /// </summary>
        public void DefinirTurnoEntregaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, Entidades.Orcamento.ItemOrcamento itemOrcamento, TurnosEntrega? turnoEntrega)
        {
            using (var invokeContext = new InvokeContext(orcamento))
            {
                #region Definir turno de entrega

                var oItem = invokeContext.Read(i => i.Obter(itemOrcamento.Index), i => i.oItens);

				// Manhã maps to "M" and Tarde to "T"; any other shift, or no shift at all, is
				// stored as an empty string.
				invokeContext.Call(i => i.cTurnoEntrega = turnoEntrega.HasValue ? turnoEntrega.Value == TurnosEntrega.Manhã ? "M" : turnoEntrega.Value == TurnosEntrega.Tarde ? "T" : string.Empty : string.Empty, i => oItem);
                // The shift is read back from the item rather than copied from the argument, so
                // the entity holds what was stored; any code other than "M" or "T" becomes null.
                itemOrcamento.TurnoEntrega = invokeContext.Read(
                    i => i.cTurnoEntrega == ("M") ? TurnosEntrega.Manhã : i.cTurnoEntrega == "T" ? TurnosEntrega.Tarde : (TurnosEntrega?)null,
                    i => oItem);
                itemOrcamento.DataMarcadaEntrega = invokeContext.Read(i => i.dEntregaMarcada, i => oItem);
                itemOrcamento.DataPrevisaoEntrega = invokeContext.Read(i => i.dPrevisaoEntrega, i => oItem);

                #endregion

                // Pending user messages are raised before generic errors.
                invokeContext.ThrowUserMessageIfExists<ItensTotaisOrcamentoContract>(orcamento);
                invokeContext.ThrowErrorsIfExists();
            }
        }

        #region Validar

        /// <summary>
        /// Valida o Orçamento e carrega suas inconsistências agrupadas por tipo.
        /// </summary>
        public bool Validar(Entidades.Orcamento.Orcamento orcamento, bool jogarExcecaoSeInvalido = false)
        {
            using (var invokeContext = new InvokeContext(orcamento))
            {
                var result = invokeContext.Call(i => i.Validar());
                var inconsistencias = Entidades.Orcamento.Orcamento.Repository.ListarInconsistencias(orcamento);
                // Groups are ordered by the numeric value of Tipo, and each takes the color of its
                // first entry. For example, types 2, 1, 2 give group 1 and then group 2 with two
                // entries. A null or empty list leaves Inconsistencias null.
                orcamento.Inconsistencias = 
                    inconsistencias?.Any() == true
                    ?
                    inconsistencias
                        .GroupBy(i => i.Tipo)
                        .OrderBy(i => i.Key.ToInt32())
                        .Select(i => new TipoInconsistencia
                        {
                            Tipo = i.Key,
                            Cor = i.First().Cor,
                            Inconsistencias = i.ToList()
                        })
                        .ToList()
                    :
                    null;
                orcamento.CleanUserMessage();

                invokeContext.Call(i => i.LimparLogErro());
                // Error logs are cleared on both the budget and its installment plan.
                invokeContext.Call(i => i.LimparLogErro(), i => i.oParcelamento);
                if (jogarExcecaoSeInvalido)
                {
                    // Because && binds tighter than ||, this throws when the situation is "1" and
                    // there are inconsistencies, or whenever PossuiErros is true.
                    if (orcamento.Situacao == "1" && orcamento.Inconsistencias?.Any() == true ||
                        orcamento.PossuiErros)
                    {
                        throw new DomainLayerException("Orçamento possui erros ou pendências", orcamento.Inconsistencias?.TransformList<TipoInconsistenciaContract>());
                    }
                }
                // The return value comes from the underlying Validar call, not from the
                // inconsistency list.
                return result;
            }
        }
        #endregion
    }
}
