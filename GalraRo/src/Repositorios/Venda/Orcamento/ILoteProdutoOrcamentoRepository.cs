/*
 * Declares three read operations on LoteProdutoOrcamento data, each taking the Orcamento entity
 * first: a paged Listar driven by a filter contract, a single lookup by two Int32 codes, and a
 * Double reserved quantity.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Venda.Contratos.Orcamento.Produto;
using System;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("LoteProdutoOrcamentoRepository")]
    public interface ILoteProdutoOrcamentoRepository
    {
        PageMessage<LoteProdutoOrcamento> Listar(Entidades.Venda.Orcamento.Orcamento orcamento, FiltrosListarLotesProdutoContract filtros);

        LoteProdutoOrcamento ObterLoteProduto(Entidades.Venda.Orcamento.Orcamento orcamento, Int32 codigoObjetoItemOrcamento, Int32 codigo);

        Double ObterQuantidadeReservada(Entidades.Venda.Orcamento.Orcamento orcamento, Int32 codigoItemOrcamento);
    }
}
