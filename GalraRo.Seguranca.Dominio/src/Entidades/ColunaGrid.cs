/*
 * Names one column of a Grid, tied to its grid and name at construction, with a Codigo key that
 * the constructor does not set.
 */
namespace GalraRo.Seguranca.Dominio.Entidades
{
    public class ColunaGrid
    {
        protected ColunaGrid() { }

        public ColunaGrid(Grid grid, string nome)
        {
            Grid = grid;
            Nome = nome;
        }

        public virtual int Codigo { get; set;}

        public virtual string Nome { get; set; }

        public virtual Grid Grid { get; set; }

    }
}
