/*
 * Colour search filter by product, manufacturer colour code, description and legend; CoresProduto
 * also holds a PageMessage page of CorProdutoContract results.
 */
using System;
using GalraRo.Core;
using GalraRo.Data.Pagging;

namespace GalraRo.Comum.Contratos
{
    public class PesquisarCorContract : PesquisaPadraoContract
    {
        public String CodigoProduto { get; set; }

        public String CodigoCorFabricante { get; set; }

        public String DescricaoCor { get; set; }

        public String Legenda { get; set; }

        public PageMessage<CorProdutoContract> CoresProduto { get; set; }
    }
}
