/*
 * Declares the Promocao repository contract, adding ProdutoEmOferta, a boolean check on a string
 * product code.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("PromocaoRepository")]
    public interface IPromocaoRepository : IRepositoryBase<Promocao>
    {
        bool ProdutoEmOferta(string codigoProduto);
    }
}
