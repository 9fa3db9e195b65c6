/*
 * Looks up Aditivo rows whose ValorTexto equals an item code written as text and whose
 * DadoAdicional has a given code. ObterPorTipo returns the whole entity, and
 * ObterCodigoItemPorTipo returns only the code of the linked Item.
 */
using System;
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
    public class AditivoRepository : RepositoryBase<Aditivo>, IAditivoRepository
    {
        public Aditivo ObterPorTipo(int codigoItem, int codigoTipo)
        {
            Aditivo aliasAditivo = null;

            // The integer is turned into its decimal text because ValorTexto is a string column,
            // so 42 is compared as "42".
            string valorFiltro = codigoItem.ToString().Trim();

            return Session.QueryOver(() => aliasAditivo)
                .Where(() => aliasAditivo.ValorTexto == valorFiltro)
                .Where(() => aliasAditivo.DadoAdicional.Codigo == codigoTipo)
                .Take(1)
                .SingleOrDefault<Aditivo>();
        }

        public int ObterCodigoItemPorTipo(int codigoItem, int codigoTipo)
        {
            Aditivo aliasAditivo = null;

            string valorFiltro = codigoItem.ToString().Trim();

            return Session.QueryOver(() => aliasAditivo)
                .Where(() => aliasAditivo.ValorTexto == valorFiltro)
                .Where(() => aliasAditivo.DadoAdicional.Codigo == codigoTipo)
                .Select(Projections.Property(() => aliasAditivo.Item.Codigo))
                .Take(1)
                .SingleOrDefault<int>();
        }
    }
}
