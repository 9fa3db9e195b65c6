/*
 * Maps Atividade to table TBATIVICAD, keyed by CODATIV, the same column AtendimentoMap uses to
 * reference it.
 */
using FluentNHibernate.Mapping;

namespace GalraRo.Cliente.Repositorios.Mapeamentos.Atendimento
{
    public class AtividadeMap : ClassMap<GalraRo.Entidades.Cliente.Atendimento.Atividade>
    {
        public AtividadeMap()
        {
            Table("TBATIVICAD");
            Id(m => m.Codigo, "CODATIV");
            Map(m => m.Descricao, "DESCRICAO");
        }
    }
}
