/*
 * Availability option with a code, a name and an integer selection marker.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class DisponibilidadeContract
    {
        public string Codigo { get; set; }

        public string Nome { get; set; }

        public int Selecionado { get; set; }
    }
}
