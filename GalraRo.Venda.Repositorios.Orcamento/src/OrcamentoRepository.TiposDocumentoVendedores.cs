/*
 * Reads quote data out of the current Fenix script session: the document types filtered by cash or
 * term, the installment types a payment method allows, and the sellers linked to the quote. The
 * three listing methods each open an InvokeContext on the quote inside a using block, so the
 * context is disposed once their reads finish. In the document-type listing, the filter is added
 * through Call in the same context before the list is fetched. Obter takes the current session
 * instead and returns the quote instance stored under the given identifier.
 */
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Financeiro;
using GalraRo.Integracao.Fenix;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, GalraRo.Repositorios.Venda.Orcamento.IOrcamentoRepository
    {
        /// <summary>
        /// Método em script fenix responsável por busca tipos de documento com base na forma de pagamento, tipo de parcelamento e sinal.
        /// </summary>
        /// <param name="orcamento"></param>
        /// <param name="tipoParcela">Quando vazio busca todos os tipo de documentos</param>
        /// <returns></returns>
        public IList<TipoDocumento> ListarTiposDocumentoParaEdicao(Entidades.Venda.Orcamento.Orcamento orcamento, TipoParcela? tipoParcela)
        {
            using (var context = new InvokeContext(orcamento, true))
            {
                // A null tipoParcela skips the switch, so no filter call is made at all. This
                // differs from the default branch, which still adds a filter, only with an empty
                // string.
                if (tipoParcela.HasValue)
                {
                    switch (tipoParcela.Value)
                    {
                        // Entrada falls through to the Vista case, so a down payment gets the same
                        // VISTA filter and the same document types as a cash sale.
                        case TipoParcela.Vista:
                        case TipoParcela.Entrada:
                            context.Call(i => i.AdicionarFiltro(i.oENum.Enum_VistaPrazo(), "VISTA"), true, false, null, true);
                            break;
                        case TipoParcela.Prazo:
                            context.Call(i => i.AdicionarFiltro(i.oENum.Enum_VistaPrazo(), "PRAZO"), true, false, null, true);
                            break;
                        default:
                            context.Call(i => i.AdicionarFiltro(i.oENum.Enum_VistaPrazo(), string.Empty), true, false, null, true);
                            break;
                    }
                }

                // The list is read from oTipoDeDocumentoEdicao under oParcelamento.
                var msg = context.List<TipoDocumento>(
                    (o, c) => o.BuscarLista(),
                    i => i.oParcelamento.oTipoDeDocumentoEdicao,
                0, 0, true);

                // The null-conditional operators make a missing message or entity set return null
                // rather than an empty list, so callers must check for null.
                return msg?.Entities?.ToList();
            }
        }

        public IList<TipoParcela> ListarTiposParcelas(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento, true))
            {
                // A cash payment method allows only the Vista installment type; any other method
                // allows a down payment plus term installments.
                var vista = context.Read(i => i.ObterAVista(), i => i.oParcelamento.oFormaDePagamento)
                    ? new List<TipoParcela>()
                    {
                        TipoParcela.Vista
                    }
                    : new List<TipoParcela>()
                    {
                        TipoParcela.Entrada
                        ,TipoParcela.Prazo
                    };

                return vista;
            }
        }

        public IList<GalraRo.Entidades.Vendedor.Vendedor> ListarVendedores(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // The count is first read as an object because the script can return DBNull. In
                // that case the method returns null instead of an empty list.
                object countNode = context.Read(i => i.vendedores.Count);
                if (countNode is DBNull)
                    return null;

                // The count is read a second time and cast to int. A count of zero also returns
                // null, so callers never receive an empty list from this method.
                var count = (int)context.Read(i => i.Count, i => i.vendedores);
                if (count == 0)
                    return null;

                var list = new List<GalraRo.Entidades.Vendedor.Vendedor>();
                for (int i = 0; i < count; i++)
                {
                    // Each seller entry is fetched by index and then passed as the root (dv =>
                    // det) of the property reads below, so every field comes from that same entry.
                    var det = context.Read(x => x[i], x => x.vendedores);

                    // UltimoPedido is cast to int?, so a null value read from the script stays
                    // null instead of failing the cast.
                    list.Add(new GalraRo.Entidades.Vendedor.Vendedor()
                    {
                        Codigo = (string)context.Read(x => x.oVendedor.Codigo, dv => det)
                        ,
                        CodigoFilial = (string)context.Read(x => x.oPedidoDoUltimoOrcamento.Filial.Codigo, dv => det)
                        ,
                        Nome = (string)context.Read(x => x.oVendedor.Nome, dv => det)
                        ,
                        UltimoPedido = (int?)context.Read(x => x.oPedidoDoUltimoOrcamento.Codigo, dv => det)
                        ,
                        FilialUltimoPedido = (string)context.Read(x => x.oPedidoDoUltimoOrcamento.Filial.Codigo, dv => det)
                    });
                }

                return list;
            }
        }

        public GalraRo.Entidades.Venda.Orcamento.Orcamento Obter(string identificadorOrcamento)
        {
            // Obter throws a plain Exception when no current session exists, instead of returning
            // null.
            var context = FenixSession.GetCurrent(true);

            if (context == null)
                throw new Exception("Não foi possível obter a sessão.");

            return context.ObterInstanciaSessao<GalraRo.Entidades.Venda.Orcamento.Orcamento>(identificadorOrcamento);
        }
    }
}
