/*
 * Defines the incoming invoice and its line items on top of the shared NotaFiscal and
 * ItemNotaFiscal bases. An item is identified by the pair of its invoice's Codigo and its own
 * Codigo, and Equals and GetHashCode both rely on that pair. The invoice derives the document
 * number and client name from its Cliente, falling back to the Fornecedor for the document number.
 * It looks up the outgoing invoice it returns through a repository that is resolved once from
 * ObjectFactory and then shared by every instance.
 */
using System;
using GalraRo.Repositorios.Fiscal.NotaFiscal.Entrada;
using GalraRo.Fiscal;
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using GalraRo.Spring;

namespace GalraRo.Entidades.Fiscal.NotaFiscal.Entrada
{
    /// <summary>
    /// Representa um item de uma nota fiscal de entrada.
    /// </summary>
    public class ItemNotaFiscalEntrada : ItemNotaFiscal
    {
        /// <summary>
        /// Nota Fiscal associada a este Item desta nota fiscal de entrada.
        /// </summary>
        public virtual NotaFiscalEntrada NotaFiscal { get; set; }

        /// <summary>
        /// Nota fiscal devolvida
        /// </summary>
        public virtual NotaFiscalSaida NotaDevolvida { get; set; }

        /// <summary>
        /// Desconto unitário deste item, obtido pelo desconto total dividido pela quantidade.
        /// </summary>
        public override double DescontoUnitario
        {
            // Computed on each read; there is no stored value and no setter for this override.
            get
            {
                // Spreads the item's total discount evenly over its quantity, for example a
                // DescontoTotal of 30 over a Quantidade of 3 gives 10 per unit.
                return DescontoTotal / Quantidade;
            }
        }

        /// <summary>
        /// IPI do produto
        /// </summary>
        public virtual double ValorIPI { get; set; }

        /// <summary>
        /// Combines the invoice code and the item code so that hashing agrees with Equals below.
        /// NotaFiscal must be set before an item is hashed, because NotaFiscal.Codigo is read with
        /// no null check and a null NotaFiscal throws NullReferenceException.
        /// </summary>
        public override int GetHashCode()
        {
            // Multiplies the invoice code's hash (an int hashes to itself) by 397 and XORs it with
            // the item code's hash, with unchecked letting the product wrap on overflow; for
            // invoice Codigo 10 the left term is 3970.
            return unchecked((NotaFiscal.Codigo.GetHashCode() * 397) ^ Codigo.GetHashCode());
        }

        /// <summary>
        /// Determina se um objeto é igual ao objeto atual.
        /// </summary>
        /// <returns>
        /// true se o objeto especificado for igual ao objeto atual; em caso contrário, false.
        /// </returns>
        /// <param name="obj">O objeto para comparar com o objeto atual. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            // Any object that is not an ItemNotaFiscalEntrada, including null, becomes null here
            // and compares unequal.
            var outro = obj as ItemNotaFiscalEntrada;
            // Two-argument Equals here is the static object.Equals, which boxes the int invoice
            // codes and compares them by value; both items must have NotaFiscal set, otherwise
            // NullReferenceException is thrown.
            return outro != null && Equals(outro.NotaFiscal.Codigo, NotaFiscal.Codigo) && Equals(outro.Codigo, Codigo);
        }
    }

    /// <summary>
    /// Nota fiscal de entrada.
    /// </summary>
    public class NotaFiscalEntrada : NotaFiscal
    {
        /// <summary>
        /// Construtor vazio para uso do NHibernate
        /// </summary>
        public NotaFiscalEntrada()
        {
        }

        /// <summary>
        /// Static, so a single repository instance is shared by every NotaFiscalEntrada once it has
        /// been resolved.
        /// </summary>
        private static INotaFiscalEntradaRepository _repository;

        /// <summary>
        /// Acessador para o serviço de repositório de notas fiscais de entrada.
        /// </summary>
        public new static INotaFiscalEntradaRepository Repository
        {
            // Resolves the repository from ObjectFactory on the first read and stores it in
            // _repository; later reads return the stored instance. The new modifier hides the
            // inherited Repository for code that goes through this type.
            get { return _repository ?? (_repository = ObjectFactory.GetObject<INotaFiscalEntradaRepository>()); }
        }

        /// <summary>
        /// CpfCnpj
        /// </summary>
        public override string CpfCnpj
        {
            // Read-only override of the base property; the value is derived on each read from the
            // linked Cliente or Fornecedor.
            get
            {
                // Uses the client's CpfCnpj when it is non-empty; otherwise it returns the
                // supplier's CnpjCpf. The result is null when neither is present, for example when
                // there is no Cliente and no Fornecedor.
                return !string.IsNullOrEmpty(Cliente?.CpfCnpj) ? Cliente?.CpfCnpj : Fornecedor?.CnpjCpf;
            }
        }

        /// <summary>
        /// NomeCliente
        /// </summary>
        public override string NomeCliente
        {
            // Returns null when no Cliente is linked.
            get { return Cliente?.Nome; }
        }

        /// <summary>
        /// Data de chegada desta nota fiscal
        /// </summary>
        public virtual DateTime? DataChegada { get; set; }

        /// <summary>
        /// Propriedade que define o valor de impostos, fretes e seguros embutidos no valor dos produtos nesta NFe.
        /// Deve ser levado em consideração apenas para REVENDEDORES.
        /// Este valor deve ser atualizado manualmente de acordo com a emissão de outros documentos fiscais relacionados a esta NFe e deve ser definido manualmente pelo usuário.
        /// </summary>
        public virtual double ValorDespesaInclusa { get; set; }

        /// <summary>
        /// Lista de itens desta nota fiscal
        /// </summary>
        public virtual IList<ItemNotaFiscalEntrada> Itens { get; set; }

        /// <summary>
        /// Checked first by NotaDevolvida; when it is null, the lookup goes to the repository.
        /// </summary>
        private NotaFiscalSaida _notaDevolvida;

        /// <summary>
        /// Obtém a NFS que foi devolvida por esta NFE.
        /// </summary>
        public virtual NotaFiscalSaida NotaDevolvida
        {
            // The repository result is not written back to _notaDevolvida, so every read made
            // while the field is null queries the repository again with this invoice's Codigo.
            get { return _notaDevolvida ?? ObterNotaDevolucao(Codigo); }
        }

        /// <summary>
        /// Situação da devolução da nota fiscal de entrada
        /// </summary>
        public virtual SituacaoDevolucao SituacaoDevolucao { get; set; }

        /// <summary>
        /// Obter nota de devolução da Nota fiscal de entrada somente para devoluções de pagamento
        /// </summary>
        /// <param name="codigoNotaFiscalEntrada">Codigo da nota fiscal de entrada</param>
        /// <returns>A nota fiscal de saída devolvida</returns>
        private NotaFiscalSaida ObterNotaDevolucao(int codigoNotaFiscalEntrada)
        {
            // Delegates to ObterNotaDevolucaoPrimeiroItem, passing the incoming invoice's Codigo,
            // and returns whatever outgoing invoice the repository finds for it.
            return Repository.ObterNotaDevolucaoPrimeiroItem(codigoNotaFiscalEntrada);
        }
    }
}
