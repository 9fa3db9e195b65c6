/*
 * Builds transport data and the item list of a quote by reading through an InvokeContext opened on
 * the quote. Each method opens its own context, does all its reads inside it, and lets the using
 * block dispose it before the result is returned.
 */
using System.Collections.Generic;
using GalraRo.Comum;
using GalraRo.Core;
using GalraRo.Entidades.Transporte;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        /// <summary>
        /// Obtém os dados de transporte do orçamento
        /// </summary>
        /// <param name="orcamento">Objeto Orçamento com todos os códigos</param>
        /// <returns>Transportadoras, tipo de frete, roteiro de entrega e observações do orçamento</returns>
        public TransportadoraOrcamento ObterTransportadora(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            // The context is disposed when the block ends, even if a read throws, so every Read
            // call must happen inside it.
            using (var c = new InvokeContext(orcamento, true))
            {
                // The redispatch code is read first so that its carrier is built only when the
                // code is non-empty. An empty or null code leaves TransportadoraRedespacho null.
                string codigoRedespacho = c.Read((dynamic i) => i.ObterCodigo(), (dynamic i) => i.oTransportadoraRedespacho);

                // TipoFrete takes the value from ObterTipo on oFrete, converts it with ToInt32 and
                // casts it to the nullable enum.
                return new TransportadoraOrcamento()
                {
                    Transportadora = new Entidades.Transporte.Transportadora()
                    {
                        Codigo = c.Read((dynamic i) => i.ObterCodigo(), (dynamic i) => i.oTransportadora),
                        Nome = c.Read((dynamic i) => i.ObterNome(), (dynamic i) => i.oTransportadora)
                    },
                    TransportadoraRedespacho =
                        string.IsNullOrEmpty(codigoRedespacho) ? null :
                            new Entidades.Transporte.Transportadora()
                            {
                                Codigo = codigoRedespacho,
                                Nome = c.Read((dynamic i) => i.ObterNome(), (dynamic i) => i.oTransportadoraRedespacho)
                            },
                    TipoFrete = (TipoFrete?)c.Read((dynamic i) => ObjectExtensions.ToInt32(i.ObterTipo()), (dynamic i) => i.oFrete),
                    CodigoRoteiroEntrega = c.Read((dynamic i) => i.ObterRoteiroEntrega(), (dynamic i) => i.oEndereco),
                    ObservacaoNF = c.Read((dynamic i) => i.cObservacaoNF),
                    ObservacaoOrcamento = c.Read((dynamic i) => i.cObservacaoOrcamento)
                };
            }
        }

        /// <summary>
        /// Lista os itens dos orçamentos
        /// </summary>
        /// <param name="orcamento">Orçamento que terá os itens listados</param>
        public IList<ItemOrcamentoContract> ListarItensOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            // This context is also disposed before the list is handed back, so the list must be
            // fully built by then.
            using (var e = new InvokeContext(orcamento, true))
            {
                // The item list comes from oItens.ObterListaItens(true), called through Execute,
                // which hands the lambda the quote object and a FenixContext.
                return e.Execute<IList<ItemOrcamentoContract>>((dynamic o, FenixContext c) => o.oItens.ObterListaItens(true), true, true);
            }
        }
    }
}
