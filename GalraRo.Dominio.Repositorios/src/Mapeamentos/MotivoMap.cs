/*
 * Maps Motivo to the MOTIVOSCAD table, keyed by the MOTIVO column, with its name.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class MotivoMap : ClassMap<Motivo>
    {
        public MotivoMap()
        {
            Table("MOTIVOSCAD");

            Id(m => m.Codigo, "MOTIVO");

            Map(m => m.Nome, "NOME");
        }
    }
}
