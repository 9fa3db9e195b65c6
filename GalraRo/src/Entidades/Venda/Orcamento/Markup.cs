/*
 * Holds a markup result read from JSON, with the product list under the key retorno1 and the
 * aggregate values under retorno2; there is no behavior beyond its DomainBase parent.
 */
using GalraRo.Spring.Data;
using System.Collections.Generic;
using Newtonsoft.Json;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Regras.Venda.Orcamento;

namespace GalraRo.Entidades.Venda.Orcamento {

    public class Markup : DomainBase<Markup, IOrcamentoRepository, IOrcamentoRules> {

        [JsonProperty("retorno1")]
        public IList<ProdutoMarkup> Produtos { get; set; }

        [JsonProperty("retorno2")]
        public ValoresMarkup Valores { get; set; }
    }
}
