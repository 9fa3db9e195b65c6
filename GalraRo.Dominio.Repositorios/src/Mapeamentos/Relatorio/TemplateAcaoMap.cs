/*
 * Maps each template-action link row in web.TemplateRelatorioAcao.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Comum.Relatorio;

namespace GalraRo.Dominio.Repositorios.Mapeamentos.Relatorio
{
    public class TemplateAcaoMap : ClassMap<TemplateAcao>
    {
        public TemplateAcaoMap()
        {
            Schema("web");
            Table("TemplateRelatorioAcao");

            // The key is the pair of foreign keys, so an action can link to a given template only
            // once.
            CompositeId().KeyReference(m => m.Template, "CodigoTemplate").KeyReference(m => m.Acao, "CodigoAcao");
            Map(m => m.Padrao);
        }
    }
}
