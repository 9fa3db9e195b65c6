/*
 * One entry in a seller's password history, holding the change date and the stored password.
 * Vendedor.AdicionarHistorico creates these, and the repository answers reuse and latest-change
 * queries.
 */
using System;
using GalraRo.Repositorios.Vendedor;
using GalraRo.Spring.Data;

// ReSharper disable VirtualMemberCallInConstructor
namespace GalraRo.Entidades.Vendedor
{
    public class HistoricoSenhaVendedor : DomainBaseRepository<HistoricoSenhaVendedor, IHistoricoSenhaVendedorRepository>
    {
        private Vendedor _vendedor;

        protected HistoricoSenhaVendedor()
        {   
        }

        public HistoricoSenhaVendedor(Vendedor vendedor)
        {
            Vendedor = vendedor;
        }

        public virtual DateTime DataTroca { get; set; }

        public virtual int Id { get; set; }

        public virtual string SenhaVendedor { get; set; }

        public virtual Vendedor Vendedor { get; set; }
    }
}
