using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring;
using System.Collections.Generic;

namespace GalraRo.Entidades.Venda.Orcamento
{
    /// <summary>
    /// Operation types available to quotes.
    /// </summary>
    public class TipoOperacaoOrcamento : GalraRo.Entidades.Comum.TipoOperacao
    {
        private static ITipoOperacaoOrcamentoRepository _repository;

        /// <summary>
        /// Resolved from the object factory on first use and shared statically.
        /// </summary>
        public static ITipoOperacaoOrcamentoRepository Repository => _repository ?? (_repository = ObjectFactory.GetObject<ITipoOperacaoOrcamentoRepository>());

        /// <summary>
        /// Lista os tipos de operação por grupo de usuário
        /// </summary>
        /// <param name="hierarquia">Grupo do usuário</param>
        /// <param name="oidFilial">Identificador da filial do usuário</param>
        /// <returns>Lista de Tipos de operação</returns>
        public static IList<TipoOperacaoOrcamento> Listar(string hierarquia, int? oidFilial)
        {
            // A null branch is passed through to the repository unchanged.
            return Repository.Listar(hierarquia, oidFilial);
        }
    }
}
