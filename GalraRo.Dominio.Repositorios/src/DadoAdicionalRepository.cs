/*
 * Finds the DadoAdicional that belongs to a given item and has a given Tipo code.
 */
using System.Linq;

using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Repositorios.Comum;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;

namespace GalraRo.Dominio.Repositorios
{
    public class DadoAdicionalRepository : RepositoryBase<DadoAdicional>, IDadoAdicionalRepository
    {
        #region IDadoAdicionalRepository Members

        public DadoAdicional ObterPorTipo(int codigoItem, int codigoTipo)
        {
            DadoAdicional aliasDadoAdicional = null;

            return Session.QueryOver(() => aliasDadoAdicional)
                .Where(() => aliasDadoAdicional.Item.Codigo == codigoItem)
                .Where(() => aliasDadoAdicional.Tipo.Codigo == codigoTipo)
                .Take(1)
                .SingleOrDefault<DadoAdicional>();
        }

        #endregion
    }
}
