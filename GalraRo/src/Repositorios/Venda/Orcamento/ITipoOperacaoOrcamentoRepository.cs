/*
 * Extends IRepositoryBase for TipoOperacaoOrcamento with one listing keyed by a hierarchy string.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Venda.Orcamento;
using System.Collections.Generic;


namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("TipoOperacaoOrcamentoRepository")]
    public interface ITipoOperacaoOrcamentoRepository : IRepositoryBase<TipoOperacaoOrcamento>
    {
        /// <summary>
        /// oidFilial defaults to null, so Listar(h) may be called without a filial argument.
        /// </summary>
        IList<TipoOperacaoOrcamento> Listar(string hierarquia, int? oidFilial = null);
    }
}
