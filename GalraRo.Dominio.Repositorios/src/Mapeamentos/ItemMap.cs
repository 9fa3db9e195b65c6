/*
 * Maps Item to the ITEM table: name, creation and update stamps, scope, CID and a separate code
 * column (CODIGO) apart from the OID key.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class ItemMap : ClassMap<Item>
    {
        public ItemMap()
        {
            Table("ITEM");

            Id(m => m.Codigo, "OID").GeneratedBy.Assigned();

            Map(m => m.Nome, "NOME");

            Map(m => m.AtualizadoEm, "ATUALIZADOEM");

            Map(m => m.AtualizadoPor, "ATUALIZADOPOR");

            Map(m => m.CriadoEm, "CRIADOEM");

            Map(m => m.CriadoPor, "CRIADOPOR");

            Map(m => m.Escopo, "RESCOPO");

            Map(m => m.CID, "CID");

            // CodigoItem is distinct from Codigo, which holds the OID key.
            Map(m => m.CodigoItem, "CODIGO");
        }
    }
}
