/*
 * Looks up transport bills and their items with NHibernate QueryOver on the base repository's
 * Session, either by order number or by billed-item code. Each query declares typed aliases and
 * joins from the bill or item to the billed item. It then filters on a joined alias.
 */
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Transporte;
using GalraRo.Entidades.Venda;
using GalraRo.Entidades.Venda.Faturamento;
using GalraRo.Repositorios.Transporte;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Transporte.Repositorios
{
    public class TransporteRepository : RepositoryBase<ConhecimentoTransporte>, ITransporteRepository
    {
        /// <summary>
        /// Returns the bills with an item whose order number equals numeroOrcamento. Branch and
        /// carrier are left-joined, so they are optional, but the filter on the item alias drops
        /// bills that have no matching item.
        /// </summary>
        public IList<ConhecimentoTransporte> ListarConhecimentoTransportePorOrcamento(int numeroOrcamento)
        {
            ConhecimentoTransporte conhecimentoTransporteAlias = null;
            ItemConhecimentoTransporte itemConhecimentoTransporteAlias = null;
            ItemFaturado itemFaturadoAlias = null;
            Filial filialAlias = null;
            Filial filialAlias2 = null;
            Entidades.Transporte.Transportadora transportadoraAlias = null;

            return Session.QueryOver(() => conhecimentoTransporteAlias)
                .Left.JoinAlias(() => conhecimentoTransporteAlias.ItemConhecimentoTransporte, () => itemConhecimentoTransporteAlias)
                .Left.JoinAlias(() => itemConhecimentoTransporteAlias.ItemFaturado, () => itemFaturadoAlias)
                .Left.JoinAlias(() => conhecimentoTransporteAlias.Filial, () => filialAlias)
                .Left.JoinAlias(() => itemFaturadoAlias.Filial, () => filialAlias2) 
                .Left.JoinAlias(() => conhecimentoTransporteAlias.Transportadora, () => transportadoraAlias)
                .Where(() => itemConhecimentoTransporteAlias.Pedido.Numero == numeroOrcamento)
                .TransformUsing(Transformers.DistinctRootEntity)
                .List();
        }

        /// <summary>
        /// Inner-joins bill to item to billed item and returns the bill whose billed item has
        /// Codigo equal to codigoItem. It returns null when nothing matches, and SingleOrDefault
        /// throws if more than one row comes back.
        /// </summary>
        public ConhecimentoTransporte ObterConhecimentoTransportePorItem(int codigoItem)
        {
            ConhecimentoTransporte conhecimentoTransporteAlias = null;
            ItemConhecimentoTransporte itemConhecimentoTransporteAlias = null;
            ItemFaturado itemFaturadoAlias = null;

            return Session.QueryOver(() => conhecimentoTransporteAlias)
                .JoinAlias(() => conhecimentoTransporteAlias.ItemConhecimentoTransporte, () => itemConhecimentoTransporteAlias)
                .JoinAlias(() => itemConhecimentoTransporteAlias.ItemFaturado, () => itemFaturadoAlias)
                .Where(() => itemFaturadoAlias.Codigo == codigoItem)
                .SingleOrDefault();
        }

        /// <summary>
        /// Does the same lookup but returns the item itself rather than its bill, with the same
        /// behaviour for no match or several matches.
        /// </summary>
        public Entidades.Transporte.ItemConhecimentoTransporte ObterItemConhecimentoTransporte(int codigoItem)
        {
            Entidades.Transporte.ItemConhecimentoTransporte itemConhecimentoTransporteAlias = null;
            ItemFaturado itemFaturadoAlias = null;

            return Session.QueryOver(() => itemConhecimentoTransporteAlias) 
                .JoinAlias(() => itemConhecimentoTransporteAlias.ItemFaturado, () => itemFaturadoAlias)
                .Where(() => itemFaturadoAlias.Codigo == codigoItem)
                .SingleOrDefault();
        }
    }
}
