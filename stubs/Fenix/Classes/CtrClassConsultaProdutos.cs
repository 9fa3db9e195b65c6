// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "CtrClassConsultaProdutos": the product search over the rows of "produtos", each answered with the
// whole quantity available (stock less reserved, "estoques") at the branch asked for, else at the
// user's.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class CtrClassConsultaProdutos : ObjetoNegocio
    {
        public string ConsultaProdutos(string ordem, string codigo, string referencia, string fornecedor, string classe, string descricao,
            string textoTecnico, string codigoFabricante, int sistemaTintometrico, string modelo, string filial, string disponibilidades,
            int areaVenda, bool emTransito, bool produtoFinal)
        {
            filial = string.IsNullOrEmpty(filial) ? FilialDoUsuario(Dados, Sessao) : filial;
            var textos = Dados.Linhas("textosTecnicos");
            var listaDisponibilidades = (disponibilidades ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            var linhas = Dados.Linhas("produtos").Where(p =>
                (string.IsNullOrEmpty(codigo) || (string)p["codpro"] == codigo)
                && (string.IsNullOrEmpty(referencia) || (string)p["codinterno"] == referencia)
                && (string.IsNullOrEmpty(fornecedor) || (string)p["codfor"] == fornecedor)
                && (string.IsNullOrEmpty(classe) || ((string)p["clasprod"] ?? "").StartsWith(classe))
                && (string.IsNullOrEmpty(descricao) || ((string)p["descr"] ?? "").StartsWith(descricao, StringComparison.OrdinalIgnoreCase))
                && (string.IsNullOrEmpty(codigoFabricante) || (string)p["codprofabricante"] == codigoFabricante)
                && (sistemaTintometrico == 0 || (int?)p["sistematintometrico"] == sistemaTintometrico)
                && (string.IsNullOrEmpty(modelo) || (string)p["modelo"] == modelo)
                && (listaDisponibilidades.Length == 0 || listaDisponibilidades.Contains((string)p["disponibilidade"]))
                && (string.IsNullOrEmpty(textoTecnico) || textos.Any(t => (string)t["codpro"] == (string)p["codpro"] && Texto(t).IndexOf(textoTecnico, StringComparison.OrdinalIgnoreCase) >= 0))
                && (!emTransito || Dados.Linhas("estoques").Any(e => (string)e["codpro"] == (string)p["codpro"] && (string)e["filial"] == filial && (double?)e["qtdetransito"] > 0)));

            switch (ordem)
            {
                case "ALFABETICA": linhas = linhas.OrderBy(p => (string)p["descr"]); break;
                case "CODIGO": linhas = linhas.OrderBy(p => (string)p["codpro"]); break;
                case "CLASSE": linhas = linhas.OrderBy(p => (string)p["clasprod"]); break;
                case "CODIGOFABRICANTE": linhas = linhas.OrderBy(p => (string)p["codprofabricante"]); break;
            }

            return Listar(linhas.Select(p => ComQuantidade(Dados, p, filial)).ToList());
        }

        /// <summary>The row of a product with "quantidade": stock less reserved at the branch.</summary>
        internal static JObject ComQuantidade(DadosFenix dados, JObject produto, string filial)
        {
            var linha = (JObject)produto.DeepClone();
            linha["quantidade"] = (int)dados.Linhas("estoques")
                .Where(e => (string)e["codpro"] == (string)produto["codpro"] && (string)e["filial"] == filial)
                .Sum(e => (double)e["quant"] - (double)e["qtdereserv"]);
            return linha;
        }

        /// <summary>Code of the branch of the session's user.</summary>
        internal static string FilialDoUsuario(DadosFenix dados, SessaoFenix sessao)
        {
            return (string)dados.Linhas("filiais").FirstOrDefault(f => (int)f["oid"] == (int?)sessao?.Usuario["oidFilial"])?["filial"];
        }

        internal static string Texto(JObject texto)
        {
            return string.Concat(Enumerable.Range(1, 10).Select(i => (string)texto["texto" + i.ToString("00")]));
        }
    }
}
