/*
 * One user's state for one grid column: Permitido and Selecionada. Grid.AtualizarColunasUsuario
 * saves these rows, while ListarColunasUsuario builds unsaved ones to report which columns a user
 * may see and has chosen.
 */
using GalraRo.Repositorios.Seguranca;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Seguranca
{
    public class UsuarioColunaGrid : DomainBaseRepository<UsuarioColunaGrid, IUsuarioColunaGridRepository>
    {
        #region Construtores

        protected UsuarioColunaGrid()
        {
        }

        public UsuarioColunaGrid(int codigoUsuario, ColunaGrid coluna)
        {
            CodigoUsuario = codigoUsuario;
            Coluna = coluna;
        }

        #endregion

        #region Colunas BD

        public virtual int CodigoUsuario { get; set; }

        public virtual ColunaGrid Coluna { get; set; }

        public virtual bool Permitido { get; set; }

        public virtual bool Selecionada { get; set; }

        #endregion

        #region Sobrescrições

        /// <summary>
        /// Both overrides only defer to the base class, so equality is whatever the base defines.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
