using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;

namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// Entidade Cidade
    /// </summary>
    public class Cidade
       : DomainBase<Cidade, ICidadeRepository, ICidadeRules>
    {
        #region Fields
        private int _oid;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Inicializa uma nova instancia da entidade Cidade
        /// </summary>
        public Cidade()
        {

        }

        /// <summary>
        /// Inicializa uma nova instancia da entidade Cidade
        /// <param name="codigoCidade">Codigo da cidade que ira ser atribuida a propriedade Codigo</param>
        /// </summary>
        public Cidade(int codigoCidade)
        {
            SetCodigo(codigoCidade);
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Obtém/Define o valor da propriedade Codigo
        /// </summary>
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Setting Oid also overwrites Codigo, so whichever of the two is assigned last wins.
        /// </summary>
        public virtual int Oid
        {
            get { return _oid; }
            set { _oid = value; Codigo = value; }
        }
        /// <summary>
        /// Obtém/Define o valor da propriedade Nome
        /// </summary>
        public virtual string Nome { get; set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Only assigns Codigo; Oid keeps its previous value.
        /// </summary>
        public void SetCodigo(int codigo)
        {
            Codigo = codigo;
        }
        #endregion Methods
    }
}
