/*
 * Full client record for IClienteService. CriarCliente and ObterCliente return it,
 * PesquisarClientes pages it, and Salvar takes it and returns one. City, state and segment appear
 * both as nested contracts and as flat code or name fields. Map attributes tie those flat fields
 * to paths such as Cidade.Codigo. Several boolean ...Obrigatorio flags sit next to the values they
 * concern.
 */
using System;
using System.Collections.Generic;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Cliente.Contratos
{
    public class ClienteContract : ContractBase
    {
        public ClienteContract()
        {
            // Both lists start empty rather than null when the constructor runs, so items can be
            // added right away. Classificacoes gets no such start and stays null until it is set.
            ItensFichaCrediario = new List<FichaCrediarioContract>();
            Enderecos = new List<EnderecoContract>();
        }

        public string Apelido { get; set; }

        public string Bairro { get; set; }

        public string Celular { get; set; }
        public bool CelularObrigatorio { get; set; }

        public string Cep { get; set; }

        public CidadeContract Cidade { get; set; }

        public int Codigo { get; set; }

        /// <summary>
        /// Flat copy of the path Cidade.Codigo, next to the nested Cidade contract.
        /// </summary>
        [Map("Cidade.Codigo")]
        public int CodigoCidade { get; set; }

        public int CodigoEndereco { get; set; }

        /// <summary>
        /// Flat copy of Estado.Codigo; SiglaUf below maps Estado.Sigla the same way.
        /// </summary>
        [Map("Estado.Codigo")]
        public int CodigoEstado { get; set; }

        /// <summary>
        /// An int here, although SegmentoContract.Codigo is a double.
        /// </summary>
        [Map("Segmento.Codigo")]
        public int CodigoSegmento { get; set; }

        public int CodigoTipoPessoa { get; set; }

        /// <summary>
        /// Held as a double, unlike the int codes around it.
        /// </summary>
        public double CodigoVendedorRelacionado { get; set; }

        public string ComplementoEndereco { get; set; }

        public string Contato { get; set; }

        public bool Contribuinte { get; set; }

        public string CpfCnpj { get; set; }

        public DateTime? DataNascimento { get; set; }

        public string Email { get; set; }
        public bool EmailObrigatorio { get; set; }

        public string Endereco { get; set; }

        public IList<EnderecoContract> Enderecos { get; set; }

        public EstadoContract Estado { get; set; }

        public string InscricaoEstadual { get; set; }

        public string InscricaoSuframa { get; set; }

        public IList<FichaCrediarioContract> ItensFichaCrediario { get; set; }

        public string Nome { get; set; }

        [Map("Cidade.Nome")]
        public string NomeCidade { get; set; }

        public string NumeroEndereco { get; set; }
        /// <summary>
        /// Flag sent with the record beside the address fields; this contract does not act on it.
        /// </summary>
        public bool PermitirEditarEndereco { get; set; }

        public string RazaoSocial { get; set; }

        public string Referencia { get; set; }

        public bool Representante { get; set; }

        public SegmentoContract Segmento { get; set; }
        public bool SegmentoObrigatorio { get; set; }

        [Map("Estado.Sigla")]
        public string SiglaUf { get; set; }
        /// <summary>
        /// A list of int codes with no initializer.
        /// </summary>
        public IList<int> Classificacoes { get; set; }

        public string Telefone { get; set; }
        public bool TelefoneObrigatorio { get; set; }

        public string TipoPessoa { get; set; }

        public string VendedorRelacionado { get; set; }

        /// <summary>
        /// Pairs with VendedorRelacionado in the same way the other ...Obrigatorio flags pair with
        /// their values.
        /// </summary>
        public bool VendedorRelacionadoObrigatorio { get; set; }
    }
}
