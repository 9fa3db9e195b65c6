/*
 * Maps a product's alternate references onto PRODREFCAD for NHibernate, with an EAN barcode per
 * reference.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Produto;

namespace GalraRo.Produto.Repositorios.Mapeamentos
{
    public class OutrasReferenciasMap : ClassMap<OutrasReferencias> {
        public OutrasReferenciasMap() {
            Table("PRODREFCAD");
            // Rows are keyed by product and reference together, so one product may hold several
            // references.
            CompositeId().KeyReference(m => m.Produto, new[]{"CODPRO"})
                .KeyProperty(m => m.Referencia, "REFERENCIA");
            Map(m => m.CodigoBarraEAN, "CODIGOBARRAEAN");
        }
    }
}
