/*
 * Delivery type as a string code and description.
 */
namespace GalraRo.Orcamento.Comum.Contratos
{
    public class TipoEntregaContract
    {
        public string Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
