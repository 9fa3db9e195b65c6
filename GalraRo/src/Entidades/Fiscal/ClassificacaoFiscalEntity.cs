/*
 * Holds one fiscal classification record: its codes, description, IPI and tax-substitution
 * percentages, PIS/COFINS tax codes and rates (one set for the regular regime and one for Lucro
 * Presumido), import rates, and exemption ceilings. It also holds Cfop, a plain
 * code-and-description pair that NotaFiscal refers to through its Cfop property.
 * ClassificacaoFiscal gets its repository by inheriting DomainBaseRepository, with
 * IClassificacaoFiscalRepository as the repository type. Every property is virtual so that
 * NHibernate can fill and proxy it. Values are changed in memory and only persisted when Salvar is
 * called.
 */
using GalraRo.Repositorios.Fiscal;
using GalraRo.Fiscal;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Fiscal
{
    /// <summary>
    /// Classe para representar um objeto de negocio do tipo ClassificacaoFiscal.
    /// </summary>
    public class ClassificacaoFiscal : DomainBaseRepository<ClassificacaoFiscal, IClassificacaoFiscalRepository>
    {
        /// <summary>
        /// Propriedade virtual que representa o codigo deste ClassificacaoFiscal. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual string Codigo { get; set; }

        /// <summary>
        /// Propriedade virtual que representa o codigo de exibição da ClassificacaoFiscal. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual string CodigoExibicao { get; set; }

        /// <summary>
        /// Propriedade virtual que representa a descrição deste ClassificacaoFiscal. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual string Descricao { get; set; }

        /// <summary>
        /// Propriedade virtual que representa o PercentualIPI da ClassificacaoFiscal. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual double? PercentualIPI { get; set; }

        /// <summary>
        /// Propriedade virtual que representa o CodigoMensagem da ClassificacaoFiscal. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual string CodigoMensagem { get; set; }

        /// <summary>
        /// Propriedade virtual que representa o IsentoOutras da ClassificacaoFiscal. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual string IsentoOutras { get; set; }

        /// <summary>
        /// Propriedade virtual que representa o SubstituicaoTributaria da ClassificacaoFiscal. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual double? SubstituicaoTributaria { get; set; }

        /// <summary>
        /// Codigo de impressão da classificação fiscal
        /// </summary>
        public virtual string CodigoImpressao { get; set; }

        /// <summary>
        /// Tipo de isenção de pis e cofins, se está isento por valor ou por aliquota
        /// </summary>
        public virtual int? TipoIsencaoPisCofins { get; set; }

        /// <summary>
        /// Valor maximo para cobrança de fgts nesta classificação fiscal
        /// </summary>
        public virtual double? ValorMaximoIsencao23 { get; set; }

        /// <summary>
        /// Valor maximo para cobrança de irrf e contribuição social sobre o lucro nesta classificação fiscal
        /// </summary>
        public virtual double? ValorMaximoIsencao4 { get; set; }

        #region [ PIS ]

        /// <summary>
        /// Cst pis, utilizado na nota saida, devem ser até dois caracteres, ex: "99"
        /// </summary>
        public virtual string CstPisSaida { get; set; }

        /// <summary>
        /// Cst cofins, utilizado na nota saida, devem ser até dois caracteres, ex: "99"
        /// </summary>
        public virtual string CstCofinsSaida { get; set; }

        /// <summary>
        /// Cst pis, utilizado na nota entrada, devem ser até dois caracteres, ex: "99"
        /// </summary>
        public virtual string CstPisEntrada { get; set; }

        /// <summary>
        /// Cst cofins, utilizado na nota entrada, devem ser até dois caracteres, ex: "99"
        /// </summary>
        public virtual string CstCofinsEntrada { get; set; }

        /// <summary>
        /// Aliquota de Pis
        /// </summary>
        public virtual double? AliquotaPis { get; set; }

        #endregion [ PIS ]

        #region [ COFINS ]

        /// <summary>
        /// Aliquota de Cofins
        /// </summary>
        public virtual double? AliquotaCofins { get; set; }

        /// <summary>
        /// Aliquota de Cofins de importação
        /// </summary>
        public virtual double? AliquotaCofinsImportacao { get; set; }

        /// <summary>
        /// Aliquota de imposto de Importação
        /// </summary>
        public virtual double? AliquotaImpostoImportacao { get; set; }

        #endregion [ COFINS ]

        #region [ Lucro Presumido ]

        /// <summary>
        /// Cst pis, utilizado na nota saida, devem ser até dois caracteres, ex: "99"
        /// </summary>
        public virtual string CstPisSaidaLucroPresumido { get; set; }

        /// <summary>
        /// Cst cofins, utilizado na nota saida, devem ser até dois caracteres, ex: "99"
        /// </summary>
        public virtual string CstCofinsSaidaLucroPresumido { get; set; }

        /// <summary>
        /// Cst pis, utilizado na nota entrada, devem ser até dois caracteres, ex: "99"
        /// </summary>
        public virtual string CstPisEntradaLucroPresumido { get; set; }

        /// <summary>
        /// Cst cofins, utilizado na nota entrada, devem ser até dois caracteres, ex: "99"
        /// </summary>
        public virtual string CstCofinsEntradaLucroPresumido { get; set; }

        /// <summary>
        /// Aliquota de Pis
        /// </summary>
        public virtual double? AliquotaPisLucroPresumido { get; set; }

        /// <summary>
        /// Aliquota de Cofins
        /// </summary>
        public virtual double? AliquotaCofinsLucroPresumido { get; set; }

        /// <summary>
        /// Aliquota de Cofins de importação
        /// </summary>
        public virtual double? AliquotaCofinsImportacaoLucroPresumido { get; set; }

        #endregion [ Lucro Presumido ]

        /// <summary>
        /// Salva as alterações do objeto
        /// </summary>
        public virtual void Salvar()
        {
            // Passes this instance to the inherited repository's SaveOrUpdate, so the same call
            // handles both new and existing classifications; set every property before calling it,
            // because nothing here checks the values first.
            Repository.SaveOrUpdate(this);
        }
    }

    /// <summary>
    /// Classe para representar um objeto de negocio do tipo CFOP.
    /// </summary>
    public class Cfop
    {
        /// <summary>
        /// Propriedade virtual que representa o codigo deste Cfop. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual string Codigo { get; set; }

        /// <summary>
        /// Propriedade virtual que representa a descrição deste Cfop. NHibernate setará o valor automaticamente com base nas configurações.
        /// </summary>
        public virtual string Descricao { get; set; }
    }
}
