/*
 * Maps product statuses in STATPROCAD with commission percentage and type.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Produto;

namespace GalraRo.Produto.Repositorios.Mapeamentos
{
    public class StatusProdutoMap : ClassMap<StatusProduto>
    {
        public StatusProdutoMap()
        {
            Table("STATPROCAD");
            // CODIGO is assigned by the application, so it must be set before saving.
            Id(m => m.Codigo, "CODIGO").GeneratedBy.Assigned();
            Map(m => m.Descricao, "DESCRICAO");
            Map(m => m.PercentualComissao, "PERCCOMISSAO");
            Map(m => m.Tipo, "TIPO");
        }
    }
}
