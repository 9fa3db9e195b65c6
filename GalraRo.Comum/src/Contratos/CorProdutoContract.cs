/*
 * Describes a product colour: string code and name, two external codes, the ExigeFundoLoc flag, an
 * inactive flag and a lowercase selecionado flag.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class CorProdutoContract : ContractBase 
    {
        public String Codigo { get; set; }

        public String Nome { get; set; }

        public String CodigoExterno { get; set; }

        public String CodigoExterno2 { get; set; }

        public Boolean ExigeFundoLoc { get; set; }

        public Boolean Inativo { get; set; }

        public Boolean selecionado { get; set; }
    }
}
