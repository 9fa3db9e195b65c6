/*
 * Reads lists tied to a quote (professionals, quote statuses, sale statuses and document types)
 * through an InvokeContext that each method opens and disposes within a using block. Professionals
 * are counted first and then read item by item into new objects. The other methods hand the lookup
 * to the context's List or Execute helpers. Where List is used, a null result yields null rather
 * than an empty list.
 */
using System;
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Security;
using GalraRo.Repositorios.Venda.Orcamento;
using System.Linq;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        #region Lista

        public IList<Profissional> ListarProfissionais(Entidades.Venda.Orcamento.Orcamento orcamento)
        {

            using (var invoke = new InvokeContext(orcamento))
            {
                var vendedor = invoke.Read(x => x.oProdutoOrcamenta);

                // When the seller field reads as DBNull, null is returned instead of an empty
                // list. A count of zero does the same on the next line.
                if (vendedor is DBNull) return null;
                // The cast assumes the count comes back as a boxed int.
                var quantidade = (int)invoke.Read(x => x.Count, y => y.itemProfissional);
                if (quantidade == 0) return null;

                var profissionais = new List<Profissional>();

                // Indexes run from 0 to quantidade minus one, so a count of 3 reads items 0, 1 and
                // 2, and four fields are taken from each.
                for (var i = 0; i < quantidade; i++)
                {
                    var profissional = invoke.Read(x => x.itemProfissional.Item(i), y => y);
                    var profissional01 = new Profissional
                    {
                        Codigo = invoke.Read(x => x.idprofissional, y => profissional),
                        Identificador = invoke.Read(x => x.id_pdv_profissional, y => profissional),
                        Nome = invoke.Read(x => x.rzprofissional, y => profissional),
                        Externo = invoke.Read(x => x.ProfissionalExterno, y => profissional)
                    };
                    profissionais.Add(profissional01);
                }
               
                return profissionais;
            }
        }

        public IList<SituacaoOrcamento> ListarSituacoesOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var invoke = new InvokeContext(orcamento))
            {
                var list = invoke.List<SituacaoOrcamento>((o, c) => c.BuscarListaSituacaoOrcamento(o));
                return list?.Entities.ToList();
            }
        }

        public IList<SituacaoVenda> ListarSituacoesVenda()
        {
            // This lookup has no quote. It opens on the current Fenix session with
            // ConsultarOrcamentoListaClasse instead.
            using (var invoke = new InvokeContext(FenixSession.GetCurrent(), ConsultarOrcamentoListaClasse))
            {
                var list = invoke.List<SituacaoVenda>((o, c) => c.ObterListaSituacaoVenda(o));
                return list?.Entities.ToList();
            }
        }

        public IList<TipoDocumento> ListarTiposDocumento(Entidades.Venda.Orcamento.Orcamento orcamento, int codigoFormaPagamento)
        {
            using (var invoke = new InvokeContext(orcamento, true))
            {
                var parcelamento = invoke.Read(x => x.oParcelamento);

                // The form of payment is set only for a positive code, so 0 or a negative code
                // leaves the current one. It is set before the lookup below runs.
                if (codigoFormaPagamento > 0) invoke.Call(x => x.oFormaDePagamento.DefinirValor(codigoFormaPagamento), y => parcelamento, true);

                return
                    invoke.Execute<List<TipoDocumento>>((o, c) => o.oTipoDeDocumento.BuscarLista(), (object)parcelamento, false,
                        false);
            }
        }

        public IList<TipoDocumento> ListarTiposDocumentoEntrada(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var invoke = new InvokeContext(orcamento))
            {
                // Entry document types come from oTipoDeDocumentoEntrada, with
                // oParcelamento.oControlePlanodePagamento passed as the second selector.
                var tipoDocEntrada = invoke.List<TipoDocumento>((o, c) => c.BuscarLista(o.oTipoDeDocumentoEntrada), x => x.oParcelamento.oControlePlanodePagamento, false);

                return tipoDocEntrada?.Entities.ToList();
            }
        }

        #endregion

    }
}
