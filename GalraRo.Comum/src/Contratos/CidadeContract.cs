/*
 * Describes a city by code, name, postal code, area code, nested state contract and an optional
 * integration code.
 */
namespace GalraRo.Comum.Contratos
{
    public class CidadeContract
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }

        public string Cep { get; set; }

        public string DDD { get; set; }

        public EstadoContract Estado { get; set; }

        public int? CodigoIntegracao { get; set; }
    }
}
