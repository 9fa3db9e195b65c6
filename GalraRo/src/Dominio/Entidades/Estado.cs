using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Spring.Data;

namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// Entidade Estado
    /// </summary>
    public class Estado
        : DomainBase<Estado, IEstadoRepository, IEstadoRules>
    {
        #region Fields
        private int _oid;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Inicializa uma nova instancia da entidade Estado
        /// </summary>
        public Estado()
        {

        }

        /// <summary>
        /// Inicializa uma nova instancia da entidade Estado
        /// <param name="codigoEstado">Codigo do estado que ira ser atribuida a propriedade Codigo</param>
        /// </summary>
        public Estado(int codigoEstado)
        {
            SetCodigo(codigoEstado);
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Obtém/Define o valor da propriedade Codigo
        /// </summary>
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Setting Oid also overwrites Codigo; SetCodigo changes only Codigo.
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

        /// <summary>
        /// Obtém/Define o valor da propriedade Sigla
        /// </summary>
        public virtual string Sigla { get; set; }
        /// <summary>
        /// Obtém/Define o valor da propriedade CodigoPais
        /// </summary>
        public int CodigoPais { get; set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Does not touch Oid, so the two can differ after this call.
        /// </summary>
        public void SetCodigo(int codigo)
        {
            Codigo = codigo;
        }



        #endregion Methods

    }
}
