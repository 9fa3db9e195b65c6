/*
 * Links a user code to one ColunaGrid and is persisted through IUsuarioColunaGridRepository via
 * its base class. Equals and GetHashCode only defer to the base, so equality is whatever
 * DomainBaseRepository defines.
 */
using GalraRo.Seguranca.Dominio.Repositorios;
using GalraRo.Spring.Data;

namespace GalraRo.Seguranca.Dominio.Entidades
{
    public class UsuarioColunaGrid : DomainBaseRepository<UsuarioColunaGrid, IUsuarioColunaGridRepository>
    {
        protected UsuarioColunaGrid() { }

        public UsuarioColunaGrid(int codigoUsuario, ColunaGrid coluna)
        {
            CodigoUsuario = codigoUsuario;
            Coluna = coluna;
        }

		public virtual ColunaGrid Coluna { get; set; }

        public virtual int CodigoUsuario { get; set; }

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
