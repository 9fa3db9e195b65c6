// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "CtrClassConsultaFornecedor": the supplier search over "fornecedores": code, CNPJ/CPF and state
// registration exact, name and company name by any part (case ignored); service providers only
// when asked (rows with "prestadorservicos" true, of the category given).
using System;
using System.Linq;

namespace fenix
{
    public class CtrClassConsultaFornecedor : ObjetoNegocio
    {
        public string ConsultaFornecedor(string codigo, string nome, string cnpjCpf, string inscricaoEstadual, string razaoSocial, bool prestadorDeServicos, string categoriaPrestador)
        {
            return Listar(Dados.Linhas("fornecedores").Where(f =>
                (string.IsNullOrEmpty(codigo) || (string)f["codfor"] == codigo)
                && Contem((string)f["nome"], nome)
                && Contem((string)f["razsoc"], razaoSocial)
                && (string.IsNullOrEmpty(cnpjCpf) || (string)f["cgc"] == cnpjCpf)
                && (string.IsNullOrEmpty(inscricaoEstadual) || (string)f["inscrestadual"] == inscricaoEstadual)
                && (!prestadorDeServicos || ((bool?)f["prestadorservicos"] == true && (string.IsNullOrEmpty(categoriaPrestador) || (string)f["categoriaprestador"] == categoriaPrestador)))));
        }
    }
}
