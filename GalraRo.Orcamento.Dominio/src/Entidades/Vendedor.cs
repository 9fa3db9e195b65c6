using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    /// <summary>
    /// Entidade de dominio do Vendedor
    /// </summary>
    public class Vendedor : DomainBase<Vendedor, IVendedorRepository, IVendedorRules>
    {
        #region Properties

        /// <summary>
        /// OID do banco de dados
        /// </summary>
        public string Codigo { get; set; }

        /// <summary>
        /// Holds the salesperson's password as a string on the entity, so it goes wherever the
        /// entity goes.
        /// </summary>
        public string SenhaVendedor { get; set; }

        public string CodigoFilial { get; set; }

        public string Filial { get; set; }

        public string NomeVendedor { get; set; }

        /// <summary>
        /// Last order number of the salesperson, kept as an int.
        /// </summary>
        public int UltimoPedido { get; set; }
        #endregion
    }
}
