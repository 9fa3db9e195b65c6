/*
 * Defines a flat data contract for one transport bill record, deriving from ContractBase.
 * Properties with a Map attribute name a dotted path through related objects, such as the branch,
 * the carrier and the bill's item, while unmarked ones such as Codigo and DataCadastro carry no
 * path.
 */
using System;
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Transporte.Contratos.ConhecimentoTransporte
{
    public class ConhecimentoTransporteContract : ContractBase
    {
        public int Codigo { get; set; }

        [Map("Filial.Codigo")]
        public string CodigoFilial { get; set; }

        [Map("Filial.Nome")]
        public string NomeFilial { get; set; }

        public DateTime DataCadastro { get; set; }

        public  string Observacao { get; set; }

        [Map("Transportadora.Codigo")]
        public string CodigoTransportadora { get; set; }

        [Map("Transportadora.Nome")]
        public string Transportadora { get; set; }

        /// <summary>
        /// Carga is mapped from the item's NumeroLista, so the property name and its source field
        /// differ.
        /// </summary>
        [Map("ItemConhecimentoTransporte.NumeroLista")]
        public string Carga { get; set; }

        /// <summary>
        /// This path reaches three levels down to the billed item's own branch, which is separate
        /// from the bill's branch mapped to CodigoFilial.
        /// </summary>
        [Map("ItemConhecimentoTransporte.ItemFaturado.Filial.Codigo")]
        public string CodigoFilialItemFaturado { get; set; }

        [Map("ItemConhecimentoTransporte.ItemFaturado.Filial.Nome")]
        public string NomeFilialItemFaturado { get; set; }
    }
}
