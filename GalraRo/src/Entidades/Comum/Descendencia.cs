/*
 * Link object that joins a superior Categoria and an inferior Categoria under its own code.
 */
using GalraRo.Core;

namespace GalraRo.Entidades.Comum
{
    public class Descendencia : ObjectBase
    {
        public virtual int Codigo { get; set; }
        public virtual Categoria CategoriaSuperior { get; set; }
        public virtual Categoria CategoriaInferior { get; set; }
    }
}
