/*
 * Exposes stock queries and stock-record creation for products. Each method reaches the product
 * repository through the static DomainBase accessor and converts entities to contracts with
 * Transform. Consultar and ConsultarReservasProduto first load a page of entities and set one
 * field on every entity. Only then do they transform the page, so the value they set reaches the
 * contract. Salvar builds a fresh branch stock entity and persists it through the entity's own
 * Salvar.
 */
using System.Linq;
using GalraRo.Produto.Contratos;
using GalraRo.Core;
using GalraRo.Spring.Data;
using GalraRo.Spring;
using GalraRo.Produto.Contratos.Estoque;

namespace GalraRo.Produto.Servicos
{
    public class EstoqueService : IEstoqueService
    {
        public Data.Pagging.PageMessage<EstoqueContract> Consultar(FiltrosConsultarEstoqueContract filtros)
        {
            var _estoque = DomainBase<Entidades.Produto.Produto, Repositorios.Produto.IProdutoRepository, Regras.Produto.IProdutoRules>.Repository.ConsultarEstoque(filtros);
            if (_estoque.Entities.Any())
            {
                foreach (Entidades.Produto.Estoque.Estoque estoque in _estoque.Entities)
                {
                    // Runs one product lookup per stock row, resolving IProdutoService from
                    // ObjectFactory each time, so a page of 20 rows makes 20 lookups. The
                    // description comes from the product and overwrites whatever the stock query
                    // returned.
                    estoque.Descricao = ObjectFactory.GetObject<IProdutoService>().ObterProduto(estoque.Codigo).Descricao;
                }
            }
            return _estoque.Transform<Data.Pagging.PageMessage<EstoqueContract>>();
        }

        public double ConsultarEstoqueDeposito(string codigoProduto, string codigoFilial)
        {

            return DomainBase<Entidades.Produto.Produto, Repositorios.Produto.IProdutoRepository, Regras.Produto.IProdutoRules>.Repository.ConsultarEstoqueDeposito(codigoProduto, codigoFilial);
        }

        public Data.Pagging.PageMessage<ReservaProdutoContract> ConsultarReservasProduto(FiltrosListarProdutosContract pesquisa)
        {
            var retorno = DomainBase<Entidades.Produto.Produto, Repositorios.Produto.IProdutoRepository, Regras.Produto.IProdutoRules>.Repository.ConsultarReservasProduto(pesquisa);
            // Read once for the filter's product and branch, then copied onto every reservation
            // row, so all rows show the same deposit quantity, e.g. 40 on each.
            double estoqueAtual = DomainBase<Entidades.Produto.Produto, Repositorios.Produto.IProdutoRepository, Regras.Produto.IProdutoRules>.Repository.ConsultarEstoqueDeposito(pesquisa.Codigo, pesquisa.CodigoFilial);

            foreach (Entidades.Produto.ReservaProduto item in retorno.Entities)
            {
                item.QuantidadeDeposito = estoqueAtual;
            }

            return retorno.Transform<Data.Pagging.PageMessage<ReservaProdutoContract>>();
        }

        public System.Collections.Generic.IList<ProdutoForaEstoqueContract> ListarProdutosForaEstoque()
        {
            var produtoForaEstoque = DomainBaseNoRules<Entidades.Produto.ProdutoForaEstoque, Repositorios.Produto.IProdutoRepository>.Repository.ListarProdutosForaEstoque();

            // A null repository result is passed on as null, not as an empty list.
            return produtoForaEstoque != null ? produtoForaEstoque.TransformList<ProdutoForaEstoqueContract>() : null;
        }

        public bool Salvar(string codigoProduto, string codigoFilial)
        {
            Entidades.Produto.Estoque.EstoqueProdutoFilial estoque = new Entidades.Produto.Estoque.EstoqueProdutoFilial();
            estoque.CodigoFilial = codigoFilial;
            estoque.Produto = DomainBase<Entidades.Produto.Produto, Repositorios.Produto.IProdutoRepository, Regras.Produto.IProdutoRules>.Repository.Obter(codigoProduto);
            // A new record starts with stock, available, reserved and in-transit quantities all at
            // zero.
            estoque.Quantidade = 0;
            estoque.QuantidadeDisponivel = 0;
            estoque.QuantidadeReservada = 0;
            estoque.QuantidadeTransito = 0;
            try
            {
                estoque.Salvar();
            }
            catch (System.Exception exc)
            {
                
                // The exception is written to the console and rethrown unchanged, so the method
                // returns true only after a successful save and never returns false.
                System.Console.WriteLine(exc);
                throw;
            }
           

            return true;
        }
    }
}
