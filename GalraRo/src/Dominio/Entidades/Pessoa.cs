/*
 * Plain person record holding only a numeric code and a name.
 */
namespace GalraRo.Dominio.Entidades
{
    public class Pessoa
    {
        public virtual int Codigo { get; set; }
        public virtual string Nome { get; set; }
    }
}
