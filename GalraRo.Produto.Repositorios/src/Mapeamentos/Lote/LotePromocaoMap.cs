/*
 * Maps LotePromocao rows to a key of product and internal lot, with no branch column, plus the
 * reserved quantity.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Produto.Lote;

namespace GalraRo.Produto.Repositorios.Mapeamentos.Lote
{
    public class LotePromocaoMap : ClassMap<LotePromocao>
    {
        public LotePromocaoMap()
        {
            Table("LotePromocao");

            // A lot number repeated across branches shares one row here.
            CompositeId()               
               .KeyReference(m => m.Produto, new[] { "CODPRO" })                                  
               .KeyProperty(m => m.LoteInterno, "LOTEINTERNO");

            Map(m => m.Codigo, "ID");
            Map(m => m.QuantidadeReservada, "QtdeReservada");         
        }
    }
}
