/*
 * Maps Pessoa onto table PESSOA_R, keyed by column OID, with the name in NOME and no associations.
 */
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorio.NH.Mapeamentos
{
    public class PessoaMap : FluentNHibernate.Mapping.ClassMap<Pessoa>
    {
        public PessoaMap()
        {
            this.Table("PESSOA_R");

            this.Id(m => m.Codigo, "OID");
            this.Map(m => m.Nome, "NOME");
        }
    }
}
