/*
 * Product search filter carrying the user's Oid, a sort order string and many text criteria (code,
 * branch, reference, supplier, class, description, state, sales area, manufacturer code, tinting
 * system, technical text, model, final product), plus paging inherited from
 * PesquisaPadraoContract.
 */
using System;
using System.Collections.Generic;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos
{
    public class PesquisaProdutoContract : PesquisaPadraoContract
    {
        public int OidUsuario { get; set; }

        public string Ordem { get; set; }

        public string Codigo { get; set; }

        public string CodigoFilial { get; set; }

        public string Referencia { get; set; }

        public string Fornecedor { get; set; }

        public string NomeFornecedor { get; set; }

        public string Classe { get; set; }

        public string ClasseProduto { get; set; }

        public string Descricao { get; set; }

        public string Uf { get; set; }

        public string AreaVenda { get; set; }

        public string IdentificadorOrcamento { get; set; }

        public string CodigoFabricante { get; set; }

        public string SistemaTintometrico { get; set; }

        public string TextoTecnico { get; set; }

        public string ModeloProduto { get; set; }

        /// <summary>
        /// A list of strings, so several availability codes can be passed at once;
        /// DisponibilidadeContract codes are strings as well.
        /// </summary>
        public List<String> Disponibilidade { get; set; }

        public bool ProdutoEmTransito { get; set; }

        public string ProdutoFinal { get; set; }

        /// <summary>
        /// Branch codes arrive here as one string, not as a list like Disponibilidade.
        /// </summary>
        public string CodigosFilialOrcamento { get; set; }
    }
}
