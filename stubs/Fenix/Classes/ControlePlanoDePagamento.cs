// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ControlePlanoDePagamento": a financing simulated on a plan (oPlanoDePagamento, its monthly rate),
// a number of instalments (oParcelaPlano) and a grace period (oCarenciaParcela, the days to the
// first instalment; 30 without one), with or without a down payment, whose document type can be
// chosen (oTipoDeDocumentoEntrada, locked otherwise) while there is one. Instalments by the price
// table: the amount financed (total less the down payment) grows by the rate for the days of grace
// beyond 30, then is paid in equal instalments; GerarParcelas generates them anew (the quote's
// instalments edited before give way to them).
using System;

namespace fenix
{
    public class ControlePlanoDePagamento : ObjetoNegocio
    {
        public override bool Inicializar(int idSessao)
        {
            base.Inicializar(idSessao);
            oPlanoDePagamento = Filho(new PlanoDePagamento());
            oParcelaPlano = Filho(new ParcelaPlano());
            oCarenciaParcela = Filho(new CarenciaParcela());
            oTipoDeDocumentoEntrada = Filho(new TipoDeDocumento { lPodeAlterar = false });
            oTipoDeDocumento = Filho(new TipoDeDocumento());
            return true;
        }

        /// <summary>The financed instalments' document type (none chosen: code 0).</summary>
        public TipoDeDocumento oTipoDeDocumento { get; private set; }

        /// <summary>Drops the plan, its instalments, grace period and down payment.</summary>
        public bool Limpar()
        {
            oPlanoDePagamento = Filho(new PlanoDePagamento());
            oParcelaPlano = Filho(new ParcelaPlano());
            oCarenciaParcela = Filho(new CarenciaParcela());
            lTemEntrada = false;
            nValorParcelaEntrada = 0;
            return true;
        }

        public PlanoDePagamento oPlanoDePagamento { get; private set; }
        public ParcelaPlano oParcelaPlano { get; private set; }
        public CarenciaParcela oCarenciaParcela { get; private set; }
        public TipoDeDocumento oTipoDeDocumentoEntrada { get; private set; }

        private bool _temEntrada;

        public bool lTemEntrada
        {
            get { return _temEntrada; }
            set
            {
                _temEntrada = value;
                oTipoDeDocumentoEntrada.lPodeAlterar = value;
            }
        }

        public double nValorParcelaEntrada { get; set; }
        public double nValorTotal { get; set; }

        /// <summary>How many times the instalments were generated.</summary>
        internal int Geracoes { get; private set; }

        public bool GerarParcelas()
        {
            int parcelas;
            double taxa, fatorCarencia;
            if (!Condicoes(out parcelas, out taxa, out fatorCarencia))
                return false;

            Geracoes++;
            return true;
        }

        public double ObterValorParcelaFinanciamento()
        {
            int parcelas;
            double taxa, fatorCarencia;
            if (!Condicoes(out parcelas, out taxa, out fatorCarencia))
                return 0;

            var financiado = (nValorTotal - Entrada) * fatorCarencia;
            return Math.Round(taxa == 0 ? financiado / parcelas : financiado * taxa / (1 - Math.Pow(1 + taxa, -parcelas)), 2);
        }

        public double ObterValorTotalFinanciamento(double valorParcela)
        {
            int parcelas;
            double taxa, fatorCarencia;
            if (!Condicoes(out parcelas, out taxa, out fatorCarencia))
                return 0;

            var financiado = taxa == 0 ? valorParcela * parcelas : valorParcela * (1 - Math.Pow(1 + taxa, -parcelas)) / taxa;
            return Math.Round(financiado / fatorCarencia + Entrada, 2);
        }

        private double Entrada => lTemEntrada ? nValorParcelaEntrada : 0;

        private bool Condicoes(out int parcelas, out double taxa, out double fatorCarencia)
        {
            parcelas = (int?)oParcelaPlano.Linha?["quantparcelas"] ?? 0;
            taxa = ((double?)oPlanoDePagamento.Linha?["taxa"] ?? 0) / 100;
            var dias = (int?)oCarenciaParcela.Linha?["dias"] ?? 30;
            fatorCarencia = Math.Pow(1 + taxa, (dias - 30) / 30.0);

            if (oPlanoDePagamento.Linha == null)
                return Recusar("Informe o plano de pagamento.");
            if (parcelas <= 0)
                return Recusar("Informe a quantidade de parcelas do plano.");
            return true;
        }
    }
}
