// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "OrcamentoVenda", its whole-quote discount and charges: the discount on the goods (oDesconto, by
// value or percentage; the accumulated discount is the items' own discounts off their table prices
// plus this one), the financial surcharge (nValorAcrescimoFinanceiro) and the delivery insurance
// (nValorSeguro, or nPercSeguro of the goods less the discount). The quote's total takes them all.
using System;
using System.Globalization;
using System.Linq;

namespace fenix
{
    public partial class OrcamentoVenda
    {
        #region Desconto e encargos

        /// <summary>The discount on the whole quote, in money.</summary>
        internal double ValorDesconto { get; private set; }

        private double _valorAcrescimoFinanceiro;

        public double nValorAcrescimoFinanceiro
        {
            get { return _valorAcrescimoFinanceiro; }
            set
            {
                if (value < 0)
                    Recusar("O acréscimo financeiro não pode ser negativo.");
                else
                    _valorAcrescimoFinanceiro = value;
            }
        }

        private double _valorSeguro;

        public double nValorSeguro
        {
            get { return _valorSeguro; }
            set
            {
                if (value < 0)
                    Recusar("O seguro da entrega não pode ser negativo.");
                else
                    _valorSeguro = value;
            }
        }

        /// <summary>The insurance as a percentage of the goods less the discount.</summary>
        public double nPercSeguro
        {
            get { return Percentual(_valorSeguro, ValorMercadorias() - ValorDesconto); }
            set { nValorSeguro = Math.Round((ValorMercadorias() - ValorDesconto) * value / 100, 2); }
        }

        /// <summary>The discount, read and set on the quote's own figures.</summary>
        public Desconto oDesconto => new Desconto(this);

        /// <summary>The items at their table prices.</summary>
        internal double ValorTabela() => Math.Round(oItens.Lista.Sum(i => Math.Round(i.PrecoTabela * i.nQuantidade, 2)), 2);

        private static double Percentual(double valor, double sobre) => sobre == 0 ? 0 : Math.Round(valor / sobre * 100, 2);

        #endregion

        /// <summary>The discount of the quote: its value and percentage on the goods, and the accumulated ones (with the items' discounts) on the table prices.</summary>
        public partial class Desconto : ObjetoFenix
        {
            private readonly OrcamentoVenda _orcamento;

            internal Desconto(OrcamentoVenda orcamento)
            {
                _orcamento = orcamento;
            }

            private double DescontoItens => Math.Round(_orcamento.ValorTabela() - _orcamento.ValorMercadorias(), 2);

            public double? nValorDesconto
            {
                get { return _orcamento.ValorDesconto; }
                set { Definir(value ?? 0); }
            }

            public double? nPercentualDesconto
            {
                get { return Percentual(_orcamento.ValorDesconto, _orcamento.ValorMercadorias()); }
                set { Definir(_orcamento.ValorMercadorias() * (value ?? 0) / 100); }
            }

            public double nValorDescontoAcumulado
            {
                get { return Math.Round(DescontoItens + _orcamento.ValorDesconto, 2); }
                set { Definir(value - DescontoItens); }
            }

            public double nPercentualDescontoAcumulado
            {
                get { return Percentual(nValorDescontoAcumulado, _orcamento.ValorTabela()); }
                set { Definir(_orcamento.ValorTabela() * value / 100 - DescontoItens); }
            }

            public bool LimparPropriedades()
            {
                _orcamento.ValorDesconto = 0;
                return true;
            }

            private void Definir(double valor)
            {
                valor = Math.Round(valor, 2);
                if (valor < 0 || valor > _orcamento.ValorMercadorias())
                    Recusar(string.Format(CultureInfo.InvariantCulture, "O desconto do orçamento deve ficar entre 0 e o valor das mercadorias ({0:0.00}).", _orcamento.ValorMercadorias()));
                else
                    _orcamento.ValorDesconto = valor;
            }
        }
    }
}
