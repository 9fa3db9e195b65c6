/*
 * Contact entry contract holding a TipoComunicacao and its text value. The address and item codes
 * are tagged with Map paths, and CodigoEndereco is nullable, so an entry may have no address.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos
{
    public class ComunicacaoContract : ContractBase
    {
        public int Codigo { get; set; }

        [Map("Endereco.Codigo")]
        public int? CodigoEndereco { get; set; }

        [Map("Item.Codigo")]
        public int CodigoItem { get; set; }

        public TipoComunicacao Tipo { get; set; }
        public string Valor { get; set; }
    }
}
