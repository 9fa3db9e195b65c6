/*
 * Records whether one user may perform one action within one functionality, with that user,
 * functionality and action together identifying the record. Persistence comes from
 * DomainBaseRepository, which is typed with IUsuarioFuncionalidadeAcaoRepository. NHibernate
 * builds instances through the protected parameterless constructor, while code creates them
 * through the three-argument constructor and sets Permitido afterwards. Equality and hashing are
 * left entirely to the base class.
 */
using GalraRo.Repositorios.Seguranca;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Seguranca
{
    /// <summary>
    /// Classe para representar um objeto de negocio do tipo UsuarioFuncionalidadeAcao.
    /// </summary>
    public class UsuarioFuncionalidadeAcao : DomainBaseRepository<UsuarioFuncionalidadeAcao, IUsuarioFuncionalidadeAcaoRepository>
    {
        /// <summary>
        /// Construtor usado para o NHibernate.
        /// </summary>
        protected UsuarioFuncionalidadeAcao()
        {
        }

        /// <summary>
        /// Contrutor para a classe UsuarioFuncionalidadeAcao sem dependencias
        /// </summary>
        /// <param name="codigoUsuario">Codigo do usuario ao qual esta UsuarioFuncionalidadeAcao pertence</param>
        /// <param name="funcionalidade">Funcionalidade da UsuarioFuncionalidadeAcao</param>
        /// <param name="acao">Acao da UsuarioFuncionalidadeAcao</param>
        public UsuarioFuncionalidadeAcao(int codigoUsuario, Funcionalidade funcionalidade, Acao acao)
        {
            // Only the three identifying values are set here; Permitido stays null until it is
            // assigned explicitly, so null means no decision has been recorded yet.
            CodigoUsuario = codigoUsuario;
            // Stores the given Funcionalidade reference as it was passed in; the constructor does
            // no null check.
            Funcionalidade = funcionalidade;
            // Stores the given Acao reference; as with Funcionalidade, null is accepted without a
            // check.
            Acao = acao;
        }

        /// <summary>
        /// Propriedade virtual que representa a Acao da UsuarioFuncionalidadeAcao. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual Acao Acao { get; set; }

        /// <summary>
        /// Propriedade virtual que representa o codigo do usuario ao qual esta UsuarioFuncionalidadeAcao pertence. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual int CodigoUsuario { get; set; }

        /// <summary>
        /// Propriedade virtual que representa a Funcionalidade da UsuarioFuncionalidadeAcao. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual Funcionalidade Funcionalidade { get; set; }

        /// <summary>
        /// Indica se esta Acao esta permitida para este Usuario, considerando a Funcionalidade
        /// <value>boolean</value>
        /// </summary>
        public virtual bool? Permitido { get; set; }

        /// <summary>
        /// Serve para comparar objetos do mesmo tipo. Irá validar através do codigo de cada objeto se os mesmos são iguais.
        /// </summary>
        /// <param name="obj">objeto para comparar</param>
        /// <returns>false caso forem diferentes, true caso forem iguais</returns>
        public override bool Equals(object obj)
        {
            // Delegates completely to the base class's Equals, so the rule for when two records
            // are equal is defined there and not in this type.
            return base.Equals(obj);
        }

        /// <summary>
        /// Retorna o código hash para este objeto.
        /// </summary>
        /// <returns>o código hash para este objeto.</returns>
        public override int GetHashCode()
        {
            // Also delegates to the base class, which keeps hashing consistent with the delegated
            // Equals above.
            return base.GetHashCode();
        }
    }
}
