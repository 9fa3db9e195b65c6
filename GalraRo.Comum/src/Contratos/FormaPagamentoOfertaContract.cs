/*
 * Payment form offered in a promotion. Every property carries a Map attribute with OriginTypeName
 * set to PromocaoPlano, naming paths under FormaPagamento and TipoDocumento. This places the codes
 * and names of both on one flat contract.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos
{
    public class FormaPagamentoOfertaContract : ContractBase
    {
        [Map("FormaPagamento.Codigo", OriginTypeName = "PromocaoPlano")]
        public int Codigo { get; set; }

        [Map("FormaPagamento.Nome", OriginTypeName = "PromocaoPlano")]
        public string Nome { get; set; }

        [Map("TipoDocumento.Nome", OriginTypeName = "PromocaoPlano")]
        public string NomeTipoDocumento { get; set; }

        [Map("TipoDocumento.Codigo", OriginTypeName = "PromocaoPlano")]
        public int CodigoTipoDocumento { get; set; }
    }
}
