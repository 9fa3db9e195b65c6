using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    /// <summary>
    /// Entidade de dominio do Usuario
    /// </summary>
    public class Usuario : DomainBase<Usuario, IUsuarioRepository, IUsuarioRules>
    {
        #region Properties

        /// <summary>
        /// OID do banco de dados
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Both the numeric ids and the string branch code are carried, because repository methods
        /// take the branch code as a string.
        /// </summary>
        public int OidEmpresa { get; set; }

        public int OidFilial { get; set; }

        public string CodigoFilial { get; set; }

        public string Filial { get; set; }

        public string Nome { get; set; }

        #endregion
    }
}
