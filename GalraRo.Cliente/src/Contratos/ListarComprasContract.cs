/*
 * Paged filter for ListarCompras, with a required client code and optional product codes and date
 * range.
 */
using System;
using System.Collections.Generic;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;

namespace GalraRo.Cliente.Contratos
{
    public class ListarComprasContract : PesquisaPadraoContract
    {
        public int CodigoCliente { get; set; }

        /// <summary>
        /// Not initialized, so it is null unless the caller sets it.
        /// </summary>
        public IList<string> CodigosProdutos { get; set; }

        public DateTime? DataFinal { get; set; }

        public DateTime? DataInicial { get; set; }
    }
}
