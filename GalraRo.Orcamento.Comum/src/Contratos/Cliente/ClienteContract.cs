/*
 * Holds one customer's registration data for budgets: contact details, one inline address,
 * identity and tax fields, and lists of credit-sheet lines and extra addresses. City, state and
 * segment appear twice, once as nested contracts and once as flat code or name fields. Each flat
 * copy carries a Map attribute naming the nested property it mirrors. Apart from the lists created
 * in the constructor, every property is a plain auto-property with no checks.
 */
using System;
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Comum.Contratos;
using GalraRo.Core.Reflection;

namespace GalraRo.Orcamento.Comum.Contratos.Cliente
{
   public class ClienteContract
   {
      #region Construtor
      /// <summary>
      /// Both lists start empty so callers can add items at once, but the setters still accept
      /// null.
      /// </summary>
      public ClienteContract()
      {
         this.ItensFichaCrediario = new List<FichaCrediarioContract>();
         this.Enderecos = new List<EnderecoContract>();
      }
      #endregion


      #region Propriedades
      public int Codigo { get; set; }

      public string Nome { get; set; }

      public string Telefone { get; set; }

      public string Celular { get; set; }

      public string Email { get; set; }

      /// <summary>
      /// The inline address fields sit beside the Enderecos list and are not kept in step with it.
      /// </summary>
      public int CodigoEndereco { get; set; }

      public string Endereco { get; set; }

      public string ComplementoEndereco { get; set; }

      public string NumeroEndereco { get; set; }

      public string Bairro { get; set; }

      public string Cep { get; set; }

      public CidadeContract Cidade { get; set; }

      /// <summary>
      /// Cidade and these flat fields are separate storage, so setting one does not update the
      /// other.
      /// </summary>
      [Map("Cidade.Codigo")]
      public int CodigoCidade { get; set; }

      [Map("Cidade.Nome")]
      public string NomeCidade { get; set; }


      public EstadoContract Estado { get; set; }

      [Map("Estado.Codigo")]
      public int CodigoEstado { get; set; }

      [Map("Estado.Sigla")]
      public string SiglaUf { get; set; }

      public string CpfCnpj { get; set; }

      public string RazaoSocial { get; set; }

      public string InscricaoEstadual { get; set; }

      public string InscricaoSuframa { get; set; }

      public string Referencia { get; set; }
      public string TipoPessoa { get; set; }

      public int CodigoTipoPessoa { get; set; }

      public string Apelido { get; set; }

      public bool Contribuinte { get; set; }

      public bool Representante { get; set; }

      public double CodigoVendedorRelacionado { get; set; }

      public string VendedorRelacionado { get; set; }

      public string Contato { get; set; }

      [Map("Segmento.Codigo")]
      public  int CodigoSegmento { get; set; }
      
      public SegmentoContract Segmento { get; set; }

      public IList<FichaCrediarioContract> ItensFichaCrediario { get; set; }

      public IList<EnderecoContract> Enderecos { get; set; }

      /// <summary>
      /// Nullable, so a missing birth date is null rather than DateTime.MinValue.
      /// </summary>
      public DateTime? DataNascimento { get; set; }
      
      /// <summary>
      /// These three flags are stored next to the contact fields they name and are not checked
      /// against them here.
      /// </summary>
      public Boolean TelefoneObrigatorio { get; set; }

      public Boolean CelularObrigatorio { get; set; }

      public Boolean EmailObrigatorio { get; set; }

      #endregion
   }
}
