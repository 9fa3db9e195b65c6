/*
 * Builds a TransportadoraOrcamento for a budget by reading carrier data through an InvokeContext
 * opened on that budget. Carrier, redispatch carrier, freight type, delivery route and note fields
 * are each read through the same context.
 */
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Comum.Enum;
using GalraRo.Core;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{   
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        public TransportadoraOrcamento ObterTransportadora(Dominio.Entidades.Orcamento.Orcamento orcamento)
        {
            // Every read happens inside this using, so the context is disposed only after the
            // result object is fully built, even though the return is inside the block.
            using (var c = new InvokeContext(orcamento))
            {
                // The redispatch code is read first so that a null or empty code yields a null
                // TransportadoraRedespacho and its name is never read.
                var codigoRedespacho = c.Read(i => i.ObterCodigo(), i => i.oTransportadoraRedespacho);
                return new TransportadoraOrcamento()
                {
                    Transportadora = new Dominio.Entidades.Orcamento.Transportadora() {
                        Codigo = c.Read(i => i.ObterCodigo(), i => i.oTransportadora),
                        Nome = c.Read(i => i.ObterNome(), i => i.oTransportadora)
                    },
                    TransportadoraRedespacho = (string.IsNullOrEmpty(codigoRedespacho)) ? null : new Dominio.Entidades.Orcamento.Transportadora() {
                        Codigo = codigoRedespacho,
                        Nome = c.Read(i => i.ObterNome(), i => i.oTransportadoraRedespacho)
                    },
                    TipoFrete = (TipoFrete?)c.Read(i => ObjectExtensions.ToInt32(i.ObterTipo()), i => i.oFrete),
                    CodigoRoteiroEntrega = c.Read(i => i.ObterRoteiroEntrega(), i => i.oEndereco),
                    ObservacaoNF = c.Read(i => i.cObservacaoNF),
                    ObservacaoOrcamento = c.Read(i => i.cObservacaoOrcamento),
                    UsarObservacaoTextoLivreNF = c.Read(i => i.lUsaObservacaoTextoLivreNF)
                };
            }
        }
    }
}
