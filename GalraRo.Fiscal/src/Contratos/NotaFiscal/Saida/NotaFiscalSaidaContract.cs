namespace GalraRo.Fiscal.Contratos.NotaFiscal.Saida
{
    using System;
    using GalraRo.Comum;
    using GalraRo.Core.Enums;
    using GalraRo.Core.Reflection;

    /// <summary>
    /// Representa a classe que é utilizada para transportar as informações de uma nota fiscal de saída.
    /// </summary>
    public class NotaFiscalSaidaContract : NotaFiscalContract
    {
        /// <summary>
        /// Recupera o data de entrega de nota fiscal.
        /// </summary>
        /// <value>
        /// O data de entrega de nota fiscal.
        /// </value>
        public DateTime? DataEntrega { get; set; }

        /// <summary>
        /// Recupera o data de saída de nota fiscal.
        /// </summary>
        /// <value>
        /// O data de saída de nota fiscal.
        /// </value>
        public DateTime? DataSaida { get; set; }

        /// <summary>
        /// Recupera o data de venda de nota fiscal.
        /// </summary>
        /// <value>
        /// O data de venda de nota fiscal.
        /// </value>
        [Map("Venda.Data")]
        public DateTime? DataVenda { get; set; }

        /// <summary>
        /// Recupera a descrição do tipo da entrega .
        /// </summary>
        /// <value>
        /// O descrição do tipo da entrega .
        /// </value>
        public string DescricaoTipoEntrega
        {
            // Derived from TipoEntrega on every read; there is no setter, so a value sent by a
            // client is not kept.
            get
            {
                // The lookup uses the enum member's name as text, so it depends on TipoEntrega
                // names matching those EnumHelper resolves.
                return EnumHelper.GetItemDescription(typeof(TipoEntrega), TipoEntrega.ToString());
            }
        }

        /// <summary>
        /// Recupera o cupom numérico de nota fiscal.
        /// </summary>
        /// <value>
        /// O cupom  de nota fiscal.
        /// </value>
        public string NumeroCupom { get; set; }

        /// <summary>
        /// Recupera o cupom de série de nota fiscal.
        /// </summary>
        /// <value>
        /// O cupom de série de nota fiscal.
        /// </value>
        public string SerieCupom { get; set; }

        /// <summary>
        /// Recupera o tipo de entrega da nota fiscal.
        /// </summary>
        /// <value>
        /// O tipo de entrega da nota fiscal.
        /// </value>
        public TipoEntrega TipoEntrega { get; set; }

        /// <summary>
        /// Recupera a sigla do tipo da entrega.
        /// </summary>
        /// <value>
        /// O sigla do tipo da entrega.
        /// </value>
        public string SiglaTipoEntrega
        {
            // Unlike the description properties, this one passes the enum value itself rather than
            // its name to EnumHelper.
            get
            {
                // Returns the code side of the enum mapping rather than the display text, so it
                // stays in step with whatever code is persisted for TipoEntrega.
                return EnumHelper.GetItemValue(this.TipoEntrega);
            }
        }
    }
}
