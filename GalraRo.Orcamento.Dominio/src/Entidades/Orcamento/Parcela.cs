/*
 * Holds the data of one payment entry as plain settable properties: type, document, amount,
 * optional due date, and bank, agency, account and CMC7 fields. It plugs into DomainBase with the
 * repository and rules types given as generic arguments, and it is marked serializable.
 */
using GalraRo.Comum.Enum;
using GalraRo.Core;
using GalraRo.Core.Enums;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;
using System;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class Parcela : DomainBase<Parcela, IOrcamentoRepository, IOrcamentoRules>
    {
        

        public int Codigo { get; set; }
        public int IdTipoDocumento { get; set; }
        public TipoParcela Tipo { get; set; }
        /// <summary>
        /// Has no backing field: each read looks up the description of Tipo's enum name through
        /// EnumHelper, so it always follows the current Tipo.
        /// </summary>
        public string DescricaoTipo
        {
            get
            {
                return EnumHelper.GetItemDescription(typeof(TipoParcela), Tipo.ToString());
            }
        }
        public string Documento { get; set; }
        public double Valor { get; set; }
        /// <summary>
        /// Nullable, so an entry may carry no due date at all.
        /// </summary>
        public DateTime? Vencimento { get; set; }        
        public string CodigoCMC7 { get; set; }
        public string NumeroDocumento { get; set; }
        public string NumeroBanco { get; set; }
        public string NumeroAgencia { get; set; }
        public string NumeroConta { get; set; }
        public int? ContaPortadora { get; set; }
        public bool EntregarDocumentoPagamentoNaEntrega { get; set; }
        public int Index { get; set; }               

        public Parcela()
        {

        }
    }
}
