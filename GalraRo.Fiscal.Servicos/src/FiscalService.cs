/*
 * Lists fiscal classifications one page at a time and creates new classifications from incoming
 * contracts, using Spring.NET declarative transactions (the listing's is read-only). Listing
 * passes the filters to the classification repository and maps the page it returns. Saving looks
 * the code up first and inserts only when nothing is stored under that code.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Fiscal;
using GalraRo.Fiscal.Contratos;
using GalraRo.Repositorios.Fiscal;
using GalraRo.Spring.Data;
using Spring.Transaction.Interceptor;

namespace GalraRo.Fiscal.Servicos
{
    public class FiscalService : IFiscalService
    {
        [Transaction(ReadOnly = true)]
        public PageMessage<ClassificacaoFiscalContract> ListarClassificacoes(
            FiltrosListarClassificacoesFiscaisContract filtros)
        {
            // The filters reach the repository unchanged. If it returns null, the null-conditional
            // below makes the method return null rather than an empty page.
            var entities = DomainBaseRepository<ClassificacaoFiscal, IClassificacaoFiscalRepository>.Repository.Listar(filtros);

            return entities?.Transform<PageMessage<ClassificacaoFiscalContract>>();
        }

        [Transaction]
        public bool SalvarClassificacaoFiscal(ClassificacaoFiscalContract contract)
        {
            // The lookup uses Codigo alone, so a null contract fails here with a
            // NullReferenceException before anything is written.
            var efClassificacao = ClassificacaoFiscal.Repository.Get(contract.Codigo);

            // An existing record counts as success: the call returns true and leaves the stored
            // classification unchanged, so a repeat save applies none of the contract's other
            // fields.
            if (efClassificacao != null)
                return true;

            // Each field is copied one to one from the contract, with no validation or defaults. A
            // new contract field must be added here or it is dropped.
            var efNovaClassificacao = new ClassificacaoFiscal
            {
                Codigo = contract.Codigo,
                CodigoExibicao = contract.CodigoExibicao,
                Descricao = contract.Descricao,
                CodigoMensagem = contract.CodigoMensagem,
                PercentualIPI = contract.PercentualIPI,
                IsentoOutras = contract.IsentoOutras,
                SubstituicaoTributaria = contract.SubstituicaoTributaria,
                CodigoImpressao = contract.CodigoImpressao,
                TipoIsencaoPisCofins = contract.TipoIsencaoPisCofins,
                ValorMaximoIsencao23 = contract.ValorMaximoIsencao23,
                ValorMaximoIsencao4 = contract.ValorMaximoIsencao4,
                CstPisSaida = contract.CstPisSaida,
                CstCofinsSaida = contract.CstCofinsSaida,
                CstPisEntrada = contract.CstPisEntrada,
                CstCofinsEntrada = contract.CstCofinsEntrada,
                AliquotaPis = contract.AliquotaPis,
                AliquotaCofins = contract.AliquotaCofins,
                AliquotaCofinsImportacao = contract.AliquotaCofinsImportacao,
                AliquotaImpostoImportacao = contract.AliquotaImpostoImportacao,
                CstPisSaidaLucroPresumido = contract.CstPisSaidaLucroPresumido,
                CstCofinsSaidaLucroPresumido = contract.CstCofinsSaidaLucroPresumido,
                CstPisEntradaLucroPresumido = contract.CstPisEntradaLucroPresumido,
                CstCofinsEntradaLucroPresumido = contract.CstCofinsEntradaLucroPresumido,
                AliquotaPisLucroPresumido = contract.AliquotaPisLucroPresumido,
                AliquotaCofinsLucroPresumido = contract.AliquotaCofinsLucroPresumido,
                AliquotaCofinsImportacaoLucroPresumido = contract.AliquotaCofinsImportacaoLucroPresumido
            };

            try
            {
                efNovaClassificacao.Salvar();
            }
            catch (System.Exception e)
            {
                // The exception is written to the console and then rethrown with "throw;", which
                // keeps the original stack trace. The transaction sees the failure and the caller
                // still receives it.
                System.Console.WriteLine(e);
                throw;
            }

            return true;
        }
    }
}
