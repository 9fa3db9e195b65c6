/*
 * Action entity belonging to a Funcionalidade; Funcionalidade.AcoesCadastro and
 * AdicionarPermissaoAcoes fetch these through Acao.Repository and match them by Codigo.
 */
using GalraRo.Repositorios.Seguranca;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Seguranca
{
    public class Acao : DomainBaseNoRules<Acao, IAcaoRepository>
    {
        #region Colunas BD

        public virtual int Codigo { get; set; }

        public virtual string Descricao { get; set; }

        public virtual Funcionalidade Funcionalidade { get; set; }

        public virtual string Sigla { get; set; }

        #endregion
    }
}
