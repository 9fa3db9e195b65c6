/*
 * Plain service record holding a code, a short description and a full description.
 */
namespace GalraRo.Entidades.Produto
{
    public class Servico
    {
        public virtual string Codigo { get; set; }

        public virtual string Descricao { get; set; }

        public virtual string DescricaoCompleta { get; set; }
    }
}
