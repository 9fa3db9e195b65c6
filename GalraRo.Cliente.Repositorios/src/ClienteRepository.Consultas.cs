/*
 * Reads customer data in two ways. Each public query method opens an InvokeContext on the current
 * FenixSession under a class name. It then passes inv.List a page size, a page number and a
 * callback, which fills input members on o from the search contract and returns the string result
 * of one of o's methods. The repository methods instead query the NHibernate Session directly with
 * QueryOver and projections. Each InvokeContext is disposed by its using block before its method
 * returns.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Integracao.Fenix;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace GalraRo.Cliente.Repositorios
{
    public partial class ClienteRepository : RepositoryBase<Entidades.Cliente.Cliente>, GalraRo.Repositorios.Cliente.IClienteRepository
    {

        #region Métodos Públicos

        /// <summary>
        /// The callback sets nIdConsultar to the customer code and returns Consultar's result as a
        /// string. TamanhoPagina and NumeroPagina go to inv.List unchanged.
        /// </summary>
        public PageMessage<Acompanhamento> ConsultarAcompanhamento(Contratos.PesquisaClienteConsultasPadraoContract pesquisa)
        {
            using (var inv = new InvokeContext(FenixSession.GetCurrent(), "ctrClassConsultarAcompanhamento"))
            {
                var pm = inv.List<Acompanhamento>(
                    (o, c) =>
                    {
                        o.nIdConsultar = pesquisa.CodigoCliente;
                        return (string) o.Consultar();
                    }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina);

                return pm;
            }
        }


        /// <summary>
        /// Follows the ConsultarAcompanhamento pattern, but takes the class name from
        /// ConsultarCreditosClasse and sends the customer code in nOidCliente.
        /// </summary>
        public PageMessage<Credito> ConsultarCreditos(Contratos.PesquisaClienteConsultasPadraoContract pesquisa)
        {
            using (var inv = new InvokeContext(FenixSession.GetCurrent(), ConsultarCreditosClasse))
            {
                var pm = inv.List<Credito>(
                    (o, c) =>
                    {
                        o.nOidCliente = pesquisa.CodigoCliente;
                        return (string) o.Consultar();
                    }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina);

                return pm;
            }
        }

        /// <summary>
        /// Along with the customer code, the callback sends the contract's person type in
        /// cTipoPessoa before calling Consultar.
        /// </summary>
        public PageMessage<FichaCrediario> ConsultarFichaCrediario(Contratos.PesquisaClienteConsultasPadraoContract pesquisa)
        {
            using (var inv = new InvokeContext(FenixSession.GetCurrent(), ConsultarFichaCreditoClasse))
            {
                var pm = inv.List<FichaCrediario>(
                    (o, c) =>
                    {
                        o.cTipoPessoa= pesquisa.TipoPessoa;
                        o.nOidCliente = pesquisa.CodigoCliente;
                        return (string) o.Consultar();
                    }, pesquisa.TamanhoPagina, pesquisa.NumeroPagina);

                return pm;
            }
        }

        /// <summary>
        /// Requests page 0 with page size 1, so one entry is enough. The ?. chain yields null when
        /// the page message or its entity list is null, and FirstOrDefault yields null for an empty
        /// list.
        /// </summary>
        public FichaFinanceira ConsultarFichaFinanceira(Contratos.PesquisaClienteConsultasPadraoContract pesquisa)
        {
            using (var inv = new InvokeContext(FenixSession.GetCurrent(), "ctrClassConsultarFichaFinanceira"))
            {
                var pm = inv.List<FichaFinanceira>(
                    (o, c) =>
                    {
                        o.nIDCliente = pesquisa.CodigoCliente;
                        return (string) o.ConsultarFichaResumida();
                    }, 1, 0);

                return pm?.Entities?.FirstOrDefault();
            }
        }

        /// <summary>
        /// Uses the same class name as ConsultarFichaFinanceira but calls ObterLimiteCredito, and
        /// also sends the contract's reference date.
        /// </summary>
        public LimiteCredito ConsultarLimiteCredito(Contratos.PesquisaClienteConsultasPadraoContract pesquisa)
        {
            using (var inv = new InvokeContext(FenixSession.GetCurrent(), "ctrClassConsultarFichaFinanceira"))
            {
                var pm = inv.List<LimiteCredito>(
                    (o, c) =>
                    {
                        o.nIDCliente = pesquisa.CodigoCliente;
                        o.dDataReferencia = pesquisa.DataReferencia;
                        return (string) o.ObterLimiteCredito();
                    }, 1, 0);

                return pm?.Entities?.FirstOrDefault();
            }
        }
     
        #endregion

        #region Métodos de repositórios

        /// <summary>
        /// Returns Valor for each Comunicacao whose Item has the given code and whose Tipo is
        /// either of the two e-mail types. Results are sorted by Tipo, then by Codigo within a
        /// type.
        /// </summary>
        public IList<string> ListarEmails(int codigoCliente)
        {
            // This null alias only names properties inside the lambda expressions.
            Comunicacao comunicacaoAlias = null;

            return Session.QueryOver(() => comunicacaoAlias)
                .Where(() => comunicacaoAlias.Item.Codigo == codigoCliente)
                .WhereRestrictionOn(() => comunicacaoAlias.Tipo).IsInG(new List<TipoComunicacao> { TipoComunicacao.EmailComunicacaoNFe, TipoComunicacao.EmailComunicacao })
                .Select(Projections.Property(() => comunicacaoAlias.Valor))
                .OrderBy(() => comunicacaoAlias.Tipo).Asc
                .OrderBy(() => comunicacaoAlias.Codigo).Asc
                .List<string>();

        }

        public IList<FichaCrediario> ListarItensFichaCrediario(TipoPessoa tipoPessoa)
        {
            FichaCrediario fichaCrediario = null;
            DadoAdicional dadoAdicional = null;
            Categoria categoria = null;
            // Fisica picks the physical-person field code, and any other TipoPessoa value picks
            // the juridical one.
            var codigo  = (tipoPessoa == TipoPessoa.Fisica) ? (int)Fenix.CampoFichaCrediario.FisicaOutrasReferenciasAdicionais : (int)Fenix.CampoFichaCrediario.JuridicaOutrasReferenciasAdicionais;

            // Joins DadoAdicional to its Tipo category and keeps codes above 100000. It excludes
            // categories 1022 and 25001 and keeps items coded 2121 or the chosen code. The
            // projections are aliased to FichaCrediario property names so that
            // AliasToBeanResultTransformer can fill one FichaCrediario per row, so renaming those
            // properties breaks the mapping.
            return Session.QueryOver(() => dadoAdicional)
                .JoinAlias(() => dadoAdicional.Tipo, () => categoria)
                .Where(() => dadoAdicional.Codigo > 100000)
                .WhereRestrictionOn(() => categoria.Codigo).Not.IsIn(new []{1022, 25001})
                .WhereRestrictionOn(() => dadoAdicional.Item.Codigo).IsIn(new[] { 2121, codigo })
                .SelectList(s => s
                    .Select(Projections.Property(() => dadoAdicional.Codigo)).WithAlias(() => fichaCrediario.CodigoDadoAdicional)
                    .Select(Projections.Property(() => dadoAdicional.Valor)).WithAlias(() => fichaCrediario.Descricao)
                    .Select(Projections.Property(() => dadoAdicional.Tipo.Codigo)).WithAlias(() => fichaCrediario.Tipo))
                .TransformUsing(new AliasToBeanResultTransformer(typeof(FichaCrediario))).List<FichaCrediario>();
        }
        #endregion
    }
}
