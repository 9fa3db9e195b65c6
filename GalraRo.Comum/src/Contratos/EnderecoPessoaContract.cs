/*
 * Person address contract made of street parts, a nested CidadeContract and a list of
 * ClassificacaoEnderecoPessoaContract entries. No property carries a Map attribute. Classificacoes
 * is an auto-property, so it stays null until it is assigned and must be checked before iterating.
 */
using System.Collections.Generic;
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class EnderecoPessoaContract : ContractBase
    {
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public CidadeContract Cidade { get; set; }
        public int Codigo { get; set; }
        public int? CodigoIntegracao { get; set; }
        public string Complemento { get; set; }
        public string Numero { get; set; }
        public string Referencia { get; set; }
        public string Rua { get; set; }
        public IList<ClassificacaoEnderecoPessoaContract> Classificacoes { get; set; }
    }
}
