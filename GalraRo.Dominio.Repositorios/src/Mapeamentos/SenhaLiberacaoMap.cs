/*
 * Maps SenhaLiberacao to the SENHVENCAD table, keyed by CODSEN, with its name in NOMEAUT.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class SenhaLiberacaoMap : ClassMap<SenhaLiberacao>
    {
        public SenhaLiberacaoMap()
        {
            Table("SENHVENCAD");

            Id(m => m.Codigo, "CODSEN");

            Map(m => m.Nome, "NOMEAUT");
        }
    }
}
