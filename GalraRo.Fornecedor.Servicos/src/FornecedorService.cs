/*
 * Exposes supplier operations by calling the supplier and person repositories and mapping their
 * entities or pages to contract types with Transform. Queries and lookups return null when the
 * repository returns null, instead of an empty result. Writes load a Pessoa, change it, and
 * persist it with SaveOrUpdate inside a transaction. The update methods do nothing when the
 * supplier code matches no record.
 */
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using ModuleFornecedor = GalraRo.Entidades.Fornecedor;
using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Fornecedor.Contratos;
using GalraRo.Repositorios.Comum;
using GalraRo.Repositorios.Fornecedor;
using GalraRo.Spring.Data;
using Spring.Transaction.Interceptor;
using GalraRo.Data.Pagging;

namespace GalraRo.Fornecedor.Servicos
{
    public class FornecedorService : IFornecedorService
    {
        public PageMessage<PedidoFornecedorContract> ConsultarPedidoFornecedor(Contratos.PesquisaPedidoFornecedorContract pesquisa)
        {
            var resultado = ModuleFornecedor::Fornecedor.Repository.ConsultarPedidoFornecedor(pesquisa);
            // A null page from the repository is passed on as null; otherwise the whole page is
            // converted to contract form.
            return (resultado!=null) ? resultado.Transform<PageMessage< PedidoFornecedorContract>>(): null;

        }

        public PageMessage<FornecedorContract> PesquisarFornecedor(Contratos.PesquisaFornecedorContract pesquisa)
        {
            var resultado = ModuleFornecedor::Fornecedor.Repository.PesquisarFornecedor(pesquisa);
            return (resultado != null) ? resultado.Transform<PageMessage<FornecedorContract>>() : null;
        }
        /// <summary>
        /// The lookups run in a read-only transaction, while the two paged queries above have no
        /// Transaction attribute.
        /// </summary>
        [Transaction(ReadOnly = true)]
        public FornecedorContract Obter(int codigo)
        {
            var entidade = DomainBaseRepository<Pessoa, IPessoaRepository>.Repository.Get(codigo);
            return (entidade != null) ?  entidade.Transform<FornecedorContract>() : null;
        }
        [Transaction(ReadOnly = true)]
        public FornecedorContract ObterPorCpfCnpj(string numeroCpfCnpj)
        {
            var entidade = DomainBaseRepository<Pessoa, IPessoaRepository>.Repository.ObterPorCpfCnpj(numeroCpfCnpj);
            return (entidade != null) ? entidade.Transform<FornecedorContract>() : null;
        }
        [Transaction]
        public int Salvar(FornecedorContract contract)
        {
            // When Obter finds nothing for contract.Codigo, a new Pessoa of category Fornecedor is
            // created, so one method handles both insert and update.
            var entidade = DomainBaseRepository<Pessoa, IPessoaRepository>.Repository.Obter(contract.Codigo) ?? new Pessoa(CategoriaPessoa.Fornecedor);
            entidade.Nome = contract.Nome;
            entidade.RazaoSocial= contract.RazaoSocial;
            // CPF/CNPJ and state registration are set through methods on the entity, not by direct
            // assignment.
            entidade.DefinirCpfCnpj(contract.CpfCnpj);
            entidade.DefinirInscricaoEstadual(contract.InscricaoEstadual);
            entidade.SaveOrUpdate();
            // The code is read only after SaveOrUpdate, so a newly created supplier's code comes
            // from the save.
            return entidade.Codigo;
        }
        [Transaction]
        public void AtualizarEndereco(int codigoFornecedor, EnderecoPessoaContract endereco)
        {
            var fornecedor = DomainBaseRepository<Pessoa, IPessoaRepository>.Repository.Obter(codigoFornecedor);
            // An unknown supplier code ends the call silently, with no error and no save.
            if (fornecedor == null) return;
            fornecedor.AtualizarEndereco(endereco);
            fornecedor.SaveOrUpdate();
        }

        [Transaction]
        public void AtualizarComunicacao(int codigoFornecedor, ComunicacaoContract comunicacao)
        {
            var fornecedor = DomainBaseRepository<Pessoa, IPessoaRepository>.Repository.Obter(codigoFornecedor);
            if (fornecedor == null) return;
            fornecedor.AtualizarComunicacao(comunicacao);
            fornecedor.SaveOrUpdate();
        }
    }
}
