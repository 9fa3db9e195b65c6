/*
 * Maps services from CADTEXTCAD, exposing a read-only full description.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Produto;

namespace GalraRo.Produto.Repositorios.Mapeamentos
{
    public class ServicoMap : ClassMap<Servico>
    {
        public ServicoMap()
        {
            Table("CADTEXTCAD");
            Id(m =>m.Codigo, "CODPRO");
            Map(m => m.Descricao, "DESCR");
            // Null extra texts become empty, but a null DESCR makes the whole value null.
            Map(m => m.DescricaoCompleta)
                .Formula("(DESCR + isnull(DESCTEXT2,'') + isnull(DESCTEXT3,'') + isnull(DESCTEXT4,'')) + isnull(DESCTEXT5,'')");
        }
    }
}
