/*
 * Contract carrying a load's code, name and sales-area code, plus the list of product entries it
 * holds.
 */
using System.Collections.Generic;

using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Empresa.Franquia.Contratos
{
    public class CargaContract : ContractBase
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }

        /// <summary>
        /// The Map attribute pairs this property with the path AreaVenda.Codigo.
        /// </summary>
        [Map("AreaVenda.Codigo")]
        public int CodigoAreaVenda { get; set; }

        public IList<ProdutoCargaContract> Produtos { get; set; }
    }
}
