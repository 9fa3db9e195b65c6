/*
 * Lists a product's offers as a page, inside a read-only transaction. A system parameter chooses
 * the source: promotions when GRUPO_OFERTAS is S, plain offers otherwise.
 */
using GalraRo.Produto.Contratos.Preco;
using GalraRo.Spring.Data;
using Spring.Transaction.Interceptor;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Comum;

namespace GalraRo.Produto.Servicos
{
    public class OfertaService : IOfertaService
    {
        [Transaction(ReadOnly = true)]
        public virtual Data.Pagging.PageMessage<OfertaProdutoContract> ListarOfertasProduto(FiltrosListarOfertasProdutoContract filtros)
        {
            // Only the exact value S selects promotions; any other value sends the query to the
            // offer repository.
            var _grupoOfertas = Entidades.Comum.Parametro.Obter("GRUPO_OFERTAS") == "S";
            if (_grupoOfertas)
            {
                var _promocao = DomainBaseRepository<Entidades.Produto.Preco.Promocao, Repositorios.Produto.Preco.IPromocaoRepository>.Repository.ListarPromocoesProduto(filtros);
                // A null or empty result on either path raises RegisterNotFoundException instead
                // of returning an empty page.
                if (_promocao == null || !_promocao.HasEntities)
                    throw new RegisterNotFoundException();
                return _promocao.Transform<Data.Pagging.PageMessage<OfertaProdutoContract>>();
            } else {
            var oferta = DomainBaseRepository<Entidades.Produto.Preco.Oferta, Repositorios.Produto.Preco.IOfertaRepository>.Repository.ListarOfertasProduto(filtros);
            if (oferta == null || !oferta.HasEntities)
                throw new RegisterNotFoundException();
            return oferta != null ? oferta.Transform<Data.Pagging.PageMessage<OfertaProdutoContract>>() : null;
            }
        }
    }
}
