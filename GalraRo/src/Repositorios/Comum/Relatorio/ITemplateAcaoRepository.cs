/*
 * Repository contract for TemplateAcao entities, labelled TemplateAcaoRelatorioRepository by
 * ObjectMap, adding a void call that updates the padrão of a given TemplateAcao.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum.Relatorio;

namespace GalraRo.Repositorios.Comum.Relatorio
{
    [ObjectMap("TemplateAcaoRelatorioRepository")]
    public interface ITemplateAcaoRepository : IRepositoryBase<TemplateAcao>
    {
        void AtualizarPadraoAcao(TemplateAcao templateAcao);
    }
}
