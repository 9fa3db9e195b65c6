/*
 * Order item contract whose displayed values prefer exit (Saida) data over reservation (Reserva)
 * data. Lote, NomeBitola and NomeTonalidade return the Saida string when it is non-empty and the
 * Reserva string otherwise. Quantidade and QuantidadeLote apply the same precedence to nullable
 * numbers.
 */
using System;
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos
{
    public class ItemPedidoContract : ContractBase
    {
        /// <summary>
        /// Backing value for Quantidade. It is returned only when neither item lot quantity has a
        /// value, so once either one is set, assigning Quantidade no longer changes what the getter
        /// returns.
        /// </summary>
        private double _quantidade;
        [Map("Pedido.Venda.Data")]
        public DateTime DataVenda { get; set; }
        [Map("Produto.Descricao")]
        public string DescricaoProduto { get; set; }
        /// <summary>
        /// An empty LoteSaida counts as absent, so an empty string falls through to LoteReserva.
        /// </summary>
        public string Lote { get { return !string.IsNullOrEmpty(this.LoteSaida) ? this.LoteSaida : LoteReserva; } }
        public string LoteReserva { get; set; }
        public string LoteSaida { get; set; }
        public string NomeBitola { get { return !string.IsNullOrEmpty(this.NomeBitolaSaida) ? this.NomeBitolaSaida : NomeBitolaReserva; } }
        public string NomeBitolaReserva { get; set; }
        public string NomeBitolaSaida { get; set; }
        public string NomeTonaliadeReserva { get; set; }
        public string NomeTonaliadeSaida { get; set; }
        public string NomeTonalidade { get { return !string.IsNullOrEmpty(this.NomeTonaliadeSaida) ? this.NomeTonaliadeSaida : NomeTonaliadeReserva; } }
        public string NomeVendedor { get; set; }
        [Map("Pedido.Numero")]
        public int NumeroPedido { get; set; }
        public double Preco { get; set; }
        public double Quantidade { get {
                // The exit quantity wins and is made positive with Math.Abs. For example,
                // QuantidadeItemSaidaLote -3 gives 3; null with a reserve of 5 gives 5; both null
                // give the stored value. The reserve value is returned without Math.Abs.
                return QuantidadeItemSaidaLote.HasValue ? Math.Abs(QuantidadeItemSaidaLote.Value) : (QuantidadeItemReservaLote.HasValue ? QuantidadeItemReservaLote.Value : _quantidade);
            }
            set
            {
                _quantidade = value;
            }
        }
        public double? QuantidadeItemReservaLote { get; set; }
        public double? QuantidadeItemSaidaLote { get; set; }
        /// <summary>
        /// Same precedence as Quantidade but without Abs, with 0 as the fallback and no setter.
        /// </summary>
        public double QuantidadeLote { get { return QuantidadeSaidaLote.HasValue ? QuantidadeSaidaLote.Value : (QuantidadeReservaLote.HasValue ? QuantidadeReservaLote.Value : 0); } }
        public double? QuantidadeReservaLote { get; set; }
        public double? QuantidadeSaidaLote { get; set; }
    }
}
