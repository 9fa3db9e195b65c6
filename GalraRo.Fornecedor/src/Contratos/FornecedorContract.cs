/*
 * Data contract for one supplier, holding its identity, tax documents, names and lists of
 * communications and addresses; the supplier service operations send and receive it.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System.Collections.Generic;

namespace GalraRo.Fornecedor.Contratos
{
    public class FornecedorContract : ContractBase
    {
        /// <summary>
        /// The attribute maps this property from a member named CnpjCpf on an origin type named
        /// Fornecedor, so its name order differs from the source.
        /// </summary>
        [Map("CnpjCpf", OriginTypeName = "Fornecedor")]
        public string CpfCnpj { get; set; }

        [Map("Item.Codigo")]
        public int Codigo { get; set; }

        public string CodigoFabricante { get; set; }

        public string CodigoInterno { get; set; }

        public IList<ComunicacaoContract> Comunicacoes { get; set; }

        public IList<EnderecoPessoaContract> Enderecos { get; set; }

        public string InscricaoEstadual { get; set; }

        [Map("Item.Nome")]
        public string Nome { get; set; }

        public string RazaoSocial { get; set; }
    }
}
