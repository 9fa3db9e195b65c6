/*
 * Every method first loads the quote with Orcamento.Obter from its identifier. The edit methods
 * then call the matching method on that quote and map the quote to their result contract. The list
 * methods pass the loaded quote to the Orcamento repository and map the rows it returns. The
 * service keeps no fields, so no state is shared between calls and they need no set order.
 */
using GalraRo.Core;
using GalraRo.Core.Enums;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Financeiro.Contratos;
using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using GalraRo.Venda.Contratos.Orcamento;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Venda.Servicos
{
    /// <summary>
    /// Manages a quote's instalments. Each change is made on the quote, and the whole quote is
    /// mapped back so the caller sees the recalculated totals.
    /// </summary>
    public class FinanceiroOrcamentoService : IFinanceiroOrcamentoService
    {
        /// <summary>
        /// The quote itself applies the instalment. The response is mapped from the quote after the
        /// change, not from the instalment passed in.
        /// </summary>
        public AtualizarParcelaContract AtualizarParcela(string identificadorOrcamento, ParcelaContract parcela)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.AtualizarParcela(parcela);
            return orcamento.Transform<AtualizarParcelaContract>();
        }

        /// <summary>
        /// This follows the same load, change and map steps as AtualizarParcela, but calls the
        /// quote's contract-instalment update and maps to its own contract type.
        /// </summary>
        public AtualizarParcelaContratoContract AtualizarParcelaContrato(string identificadorOrcamento, ParcelaContract parcela)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.AtualizarParcelaContrato(parcela);
            return orcamento.Transform<AtualizarParcelaContratoContract>();
        }

        /// <summary>
        /// All the given instalments go to the quote in one call, and the quote is mapped once
        /// after they are removed.
        /// </summary>
        public ExcluirParcelasContract ExcluirParcelas(string identificadorOrcamento, IList<ParcelaContract> parcelas)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.ExcluirParcelas(parcelas);
            return orcamento.Transform<ExcluirParcelasContract>();
        }

        public IList<ContaPortadoraContract> ListarContasPortadoras(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The repository builds the list from the loaded quote. A null result is returned as
            // null, not as an empty list.
            var result = Entidades.Venda.Orcamento.Orcamento.Repository.ListarContasPortadoras(orcamento);
            return result?.TransformList<ContaPortadoraContract>();
        }

        public IList<TipoDocumentoContract> ListarTiposDocumentoParaEdicao(string identificadorOrcamento, Financeiro.TipoParcela? tipoParcela = null)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // tipoParcela defaults to null and is passed on unchanged, so the repository receives
            // either a type or null.
            var result = Entidades.Venda.Orcamento.Orcamento.Repository.ListarTiposDocumentoParaEdicao(orcamento, tipoParcela);
            return result?.TransformList<TipoDocumentoContract>();
        }

        public IList<TipoParcelaContract> ListarTiposParcelas(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var result = Entidades.Venda.Orcamento.Orcamento.Repository.ListarTiposParcelas(orcamento);
            // Each instalment type is sent as its numeric enum value, with its description
            // attribute as the text. A null list from the repository comes back as null.
            return result?.Select(t => new TipoParcelaContract
            {
                Codigo = (int)t,
                Descricao = EnumHelper.GetItemDescription(typeof(Financeiro.TipoParcela), t.ToString())
            }).ToList();
        }

        public TipoDocumentoContract ObterTipoDocumento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The quote chooses its own document type. When it returns none, the caller gets null.
            var tipoDocumento = orcamento.ObterTipoDocumento();
            return tipoDocumento?.Transform<TipoDocumentoContract>();
        }

        /// <summary>
        /// The quote computes the amount not yet covered by its instalments. This service only
        /// passes it on.
        /// </summary>
        public double ObterValorRestanteParcela(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            return orcamento.ObterValorRestanteParcela();
        }
    }
}
