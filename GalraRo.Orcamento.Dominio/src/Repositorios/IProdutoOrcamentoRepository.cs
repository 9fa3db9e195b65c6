/*
 * Extends IProdutoRepository with one lookup that resolves the Produto for an ItemOrcamento.
 * Implementers must also satisfy every inherited member.
 */
using GalraRo.Core;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Repositorios;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("ProdutoOrcamentoRepository")]
    public interface IProdutoOrcamentoRepository : GalraRo.Dominio.Repositorios.IProdutoRepository
    {
        GalraRo.Dominio.Entidades.Produto Obter(ItemOrcamento itemOrcamento);
    }
}
