/*
 * A column of a Grid, identified within it by Nome. Grid.AtualizarColunas creates these with the
 * public constructor, and each user's state for a column is kept in UsuarioColunaGrid.
 */
using GalraRo.Repositorios.Seguranca;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Seguranca
{
    public class ColunaGrid
    {
        #region Construtor

        protected ColunaGrid()
        {
        }

        public ColunaGrid(Grid grid, string nome)
        {
            Grid = grid;
            Nome = nome;
        }

        #endregion

        #region Colunas BD

        public virtual int Codigo { get; set; }

        public virtual Grid Grid { get; set; }

        public virtual string Nome { get; set; }

        #endregion
    }
}
