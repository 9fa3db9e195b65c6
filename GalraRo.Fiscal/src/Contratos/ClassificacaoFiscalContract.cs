namespace GalraRo.Fiscal.Contratos
{
    using GalraRo.Core;

    /// <summary>
    /// Representa a classe responsável pela troca de informações entre a camada de visualização e serviço da classificação fiscal.
    /// </summary>
    public class ClassificacaoFiscalContract : ContractBase
    {
        /// <summary>
        /// Recupera o código da classificação fiscal.
        /// </summary>
        /// <value>
        /// O código da classificação fiscal.
        /// </value>
        public string Codigo { get; set; }

        /// <summary>
        /// Recupera o código exibição da classificação fiscal.
        /// </summary>
        /// <value>
        /// O código exibição da classificação fiscal.
        /// </value>
        public string CodigoExibicao { get; set; }

        /// <summary>
        /// Recupera a descrição da classificação fiscal.
        /// </summary>
        /// <value>
        /// A descrição da classificação fiscal.
        /// </value>
        public string Descricao { get; set; }

        /// <summary>
        /// Recupera o percentual do ipi da classificação fiscal.
        /// </summary>
        /// <value>
        /// O percentual do ipi da classificação fiscal.
        /// </value>
        public double PercentualIPI { get; set; }

        /// <summary>
        /// Recupera o código da mensagem da classificação fiscal.
        /// </summary>
        /// <value>
        /// O código da mensagem da classificação fiscal.
        /// </value>
        public string CodigoMensagem { get; set; }

        /// <summary>
        /// Recupera o código da isenção dos outros da classificação fiscal.
        /// </summary>
        /// <value>
        /// O código da isenção dos outros da classificação fiscal.
        /// </value>
        public string IsentoOutras { get; set; }

        /// <summary>
        /// Recupera o reduçao de base de st da classificação fiscal.
        /// </summary>
        /// <value>
        /// O reduçao de base de st da classificação fiscal.
        /// </value>
        public double? SubstituicaoTributaria { get; set; }

        /// <summary>
        /// Recupera o códgio impressao da classificação fiscal.
        /// </summary>
        /// <value>
        /// O códgio impressao da classificação fiscal.
        /// </value>
        public string CodigoImpressao { get; set; }

        /// <summary>
        /// Recupera o tipo da isenção da classificação fiscal.
        /// </summary>
        /// <value>
        /// O tipo da isenção da classificação fiscal.
        /// </value>
        public int? TipoIsencaoPisCofins { get; set; }

        /// <summary>
        /// Recupera o montante do valor máximo da isenção 2,3 PIS/COFINS da classificação fiscal.
        /// </summary>
        /// <value>
        /// O montante do valor máximo da isenção 2,3 PIS/COFINS da classificação fiscal.
        /// </value>
        public double? ValorMaximoIsencao23 { get; set; }

        /// <summary>
        /// Recupera o montante do valor máximo da isenção do campo PIS/COFINS 4 da classificação fiscal.
        /// </summary>
        /// <value>
        /// O montante do valor máximo da isenção do campo PIS/COFINS 4 da classificação fiscal.
        /// </value>
        public double? ValorMaximoIsencao4 { get; set; }

        /// <summary>
        /// Recupera o código da situação tributaria Pis saída da classificação fiscal.
        /// </summary>
        /// <value>
        /// O código da situação tributaria Pis saída da classificação fiscal.
        /// </value>
        public string CstPisSaida { get; set; }

        /// <summary>
        /// Recupera o código da situação tributaria Cofins saída da classificação fiscal.
        /// </summary>
        /// <value>
        /// O código da situação tributaria Cofins saída da classificação fiscal.
        /// </value>
        public string CstCofinsSaida { get; set; }

        /// <summary>
        /// Recupera o código da situação tributaria Pis entrada da classificação fiscal.
        /// </summary>
        /// <value>
        /// O código da situação tributaria Pis entrada da classificação fiscal.
        /// </value>
        public string CstPisEntrada { get; set; }

        /// <summary>
        /// Recupera o código da situação tributaria Cofins Entrada da classificação fiscal.
        /// </summary>
        /// <value>
        /// O código da situação tributaria Cofins Entrada da classificação fiscal.
        /// </value>
        public string CstCofinsEntrada { get; set; }

        /// <summary>
        /// Recupera a alíquota Pis da classificação fiscal.
        /// </summary>
        /// <value>
        /// A alíquota Pis da classificação fiscal.
        /// </value>
        public double? AliquotaPis { get; set; }

        /// <summary>
        /// Recupera a alíquota Cofins da classificação fiscal.
        /// </summary>
        /// <value>
        /// A alíquota Cofins da classificação fiscal.
        /// </value>
        public double? AliquotaCofins { get; set; }

        /// <summary>
        /// Recupera a alíquota Cofins na Importação da classificação fiscal.
        /// </summary>
        /// <value>
        /// A alíquota Cofins na Importação da classificação fiscal.
        /// </value>
        public double? AliquotaCofinsImportacao { get; set; }

        /// <summary>
        /// Recupera a alíquota Imposto de Importação da classificação fiscal.
        /// </summary>
        /// <value>
        /// A alíquota Imposto de Importação da classificação fiscal.
        /// </value>
        public double? AliquotaImpostoImportacao { get; set; }

        /// <summary>
        /// Recupera o código da situação tributaria Pis saída na classificação fiscal no regime tributário lucro presumido.
        /// </summary>
        /// <value>
        /// O código da situação tributaria Pis saída na classificação fiscal no regime tributário lucro presumido.
        /// </value>
        public string CstPisSaidaLucroPresumido { get; set; }

        /// <summary>
        /// Recupera o código da situação tributaria Cofins saída na classificação fiscal no regime tributário lucro presumido.
        /// </summary>
        /// <value>
        /// O código da situação tributaria Cofins saída na classificação fiscal no regime tributário lucro presumido.
        /// </value>
        public string CstCofinsSaidaLucroPresumido { get; set; }

        /// <summary>
        /// Recupera o código da situação tributaria Pis entrada na classificação fiscal no regime tributário lucro presumido.
        /// </summary>
        /// <value>
        /// O código da situação tributaria Pis entrada da classificação fiscal no regime tributário lucro presumido.
        /// </value>
        public string CstPisEntradaLucroPresumido { get; set; }

        /// <summary>
        /// Recupera o código da situação tributaria Cofins Entrada na classificação fiscal no regime tributário lucro presumido.
        /// </summary>
        /// <value>
        /// O código da situação tributaria Cofins Entrada na classificação fiscal no regime tributário lucro presumido.
        /// </value>
        public string CstCofinsEntradaLucroPresumido { get; set; }

        /// <summary>
        /// Recupera a alíquota Pis na classificação fiscal no regime tributário lucro presumido.
        /// </summary>
        /// <value>
        /// A alíquota Pis na classificação fiscal no regime tributário lucro presumido.
        /// </value>
        public double? AliquotaPisLucroPresumido { get; set; }

        /// <summary>
        /// Recupera a alíquota Cofins na classificação fiscal no regime tributário lucro presumido.
        /// </summary>
        /// <value>
        /// A alíquota Cofins na classificação fiscal no regime tributário lucro presumido.
        /// </value>
        public double? AliquotaCofinsLucroPresumido { get; set; }

        /// <summary>
        /// Recupera a alíquota Cofins na Importação na classificação fiscal no regime tributário lucro presumido.
        /// </summary>
        /// <value>
        /// A alíquota Cofins na Importação na classificação fiscal no regime tributário lucro presumido.
        /// </value>
        public double? AliquotaCofinsImportacaoLucroPresumido { get; set; }
    }
}
