// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassPesquisarClientes": searches the clients of the database by the filters set (each one
// left null is not applied) and answers one page of them, in the keys the search reads ("sigla" is
// the state, "CID" the person type: 45 a person, 46 a company).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class ctrClassPesquisarClientes : ObjetoNegocio
    {
        public string cFiltroNomeCliente { get; set; }
        public string cFiltroApelidoCliente { get; set; }
        public string cFiltroCnpjCpfCliente { get; set; }
        public string cFiltroInscrEstadualCliente { get; set; }
        public string cFiltroCidadeCliente { get; set; }
        public string cFiltroUFCliente { get; set; }

        public string Pesquisar(int nOpcao = 0)
        {
            var clientes = Dados.Linhas("clientes")
                .Where(c => Contem((string)c["razsoc"], cFiltroNomeCliente)
                    && Contem((string)c["sigla"], cFiltroApelidoCliente)
                    && Contem(Digitos((string)c["cgc"]), cFiltroCnpjCpfCliente == null ? null : Digitos(cFiltroCnpjCpfCliente))
                    && Contem((string)c["inscricao_estadual"], cFiltroInscrEstadualCliente)
                    && Contem((string)c["cidade"], cFiltroCidadeCliente)
                    && (string.IsNullOrEmpty(cFiltroUFCliente) || string.Equals((string)c["uf"], cFiltroUFCliente, StringComparison.OrdinalIgnoreCase)))
                .OrderBy(c => (string)c["razsoc"])
                .Select(c => new JObject
                {
                    ["oid"] = c["oid"],
                    ["nome"] = c["razsoc"],
                    ["razsoc"] = c["razsoc"],
                    ["apelido"] = c["sigla"],
                    ["cgc"] = c["cgc"],
                    ["inscricao_estadual"] = c["inscricao_estadual"],
                    ["CID"] = (string)c["tipoPessoa"] == "J" ? 46 : 45,
                    ["sigla"] = c["uf"],
                    ["nomecidade"] = c["cidade"],
                    ["endereco"] = c["endereco"],
                    ["bairro"] = c["bairro"],
                    ["cep"] = c["cep"],
                    ["email"] = c["email"],
                    ["telefone"] = c["telefone"]
                });

            return Listar(clientes);
        }
    }
}
