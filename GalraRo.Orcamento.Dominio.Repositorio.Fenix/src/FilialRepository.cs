/*
 * Reads branch data through the Fenix integration layer using the session's current context.
 * ObterFilial gets a "Filial" instance, sets its code, then copies name, identifier and object id
 * into a Filial entity. ListarFiliais passes a lambda that calls BuscarLista to the base List
 * helper.
 */
using System.Collections.Generic;
using System.Linq;

using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public class FilialRepository : RepositoryBase, IFilialRepository
    {
        /// <summary>
        /// Fenix class name used by both lookups.
        /// </summary>
        private const string FilialClasse = "Filial";

        /// <summary>
        /// Busca os dados da filial
        /// </summary>
        /// <param name="codigoFilial">Código da filial</param>
        /// <returns>Dados da filial</returns>
        public Filial ObterFilial(string codigoFilial)
        {
            var fenixContext = FenixSession.GetCurrent();
            dynamic filial = fenixContext.ObterInstancia(FilialClasse);

            // Runs before the reads below, which query this same instance.
            filial.DefinirValorPorCodigo("Codigo", codigoFilial);

            // Codigo comes from the argument, not from Fenix.
            return new Filial
            {
                Codigo = codigoFilial,
                Descricao = filial.ObterNome(),
                Identificador = filial.ObterIdentificador(),
                Oid = filial.ObterIdObjeto()
            };
        }

        /// <summary>
        /// Retorna a lista de Filiais
        /// </summary>
        /// <returns>Lista de filiais</returns>
        public IList<Filial> ListarFiliais()
        {
            var result = base.List<Filial>((dynamic o, FenixContext context) => o.BuscarLista(),
                FilialClasse);

            // A null result is returned as null, not as an empty list.
            if (result == null)
                return null;

            return result.Entities.ToList();
        }

    }
}
