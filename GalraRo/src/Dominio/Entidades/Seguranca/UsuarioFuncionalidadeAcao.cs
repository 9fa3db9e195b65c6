/*
 * Stores one user's decision on one action of one functionality: the row that Funcionalidade and
 * Usuario look up by user, functionality and action codes and persist with SaveOrUpdate.
 */
using GalraRo.Dominio.Repositorios.Seguranca;
using GalraRo.Spring.Data;

namespace GalraRo.Dominio.Entidades.Seguranca
{
    public class UsuarioFuncionalidadeAcao : DomainBaseRepository<UsuarioFuncionalidadeAcao, IUsuarioFuncionalidadeAcaoRepository>
    {
        protected UsuarioFuncionalidadeAcao()
        {

        }

        public UsuarioFuncionalidadeAcao(int codigoUsuario, Funcionalidade funcionalidade, Acao acao)
        {
            CodigoUsuario = codigoUsuario;
            Funcionalidade = funcionalidade;
            Acao = acao;
        }

        public virtual int CodigoUsuario { get; set; }

        public virtual Funcionalidade Funcionalidade { get; set; }

        public virtual Acao Acao { get; set; }

        /// <summary>
        /// Null leaves the decision open, so Usuario.VerificarPermissaoAcao falls back to the main
        /// group.
        /// </summary>
        public virtual bool? Permitido { get; set; }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
