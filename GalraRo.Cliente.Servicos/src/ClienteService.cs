using GalraRo.Cliente.Contratos;
using GalraRo.Repositorios.Cliente;
using GalraRo.Regras.Cliente;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Venda;
using GalraRo.Repositorios.Comum;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using Spring.Transaction.Interceptor;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Cliente.Servicos
{
    /// <summary>
    /// Serviço para cliente
    /// </summary>
    public class ClienteService : IClienteService
    {
        #region IClienteService Membros

        /// <summary>Consulta o acompanhamento do cliente</summary>
        /// <param name="pesquisa">Pesquisa com as informações do código do cliente</param>
        public PageMessage<AcompanhamentoContract> ConsultarAcompanhamento(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            // A null result from the repository is returned as null, not as an empty page.
            var acompanhamentos = DomainBase<Entidades.Cliente.Cliente, IClienteRepository, IClienteRules>.Repository.ConsultarAcompanhamento(pesquisa);
            return acompanhamentos != null ? acompanhamentos.Transform<PageMessage<AcompanhamentoContract>>() : null;
        }

        /// <summary>Consultar os créditos do cliente</summary>
        /// <param name="pesquisa">Pesquisa com as informações do código do cliente</param>
        public PageMessage<CreditoContract> ConsultarCreditos(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            var creditos = DomainBase<Entidades.Cliente.Cliente, IClienteRepository, IClienteRules>.Repository.ConsultarCreditos(pesquisa);
            return creditos != null ? creditos.Transform<PageMessage<CreditoContract>>() : null;
        }

        /// <summary>Consultar a ficha financeira do cliente</summary>
        /// <param name="pesquisa">Pesquisa com as informações do código do cliente</param>
        public FichaFinanceiraContract ConsultarFichaFinanceira(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            var ficha = DomainBase<Entidades.Cliente.Cliente, IClienteRepository, IClienteRules>.Repository.ConsultarFichaFinanceira(pesquisa);
            return ficha != null ? ficha.Transform<FichaFinanceiraContract>() : null;
        }

        /// <summary>Consultar o limite de credito do cliente</summary>
        /// <param name="pesquisa">Pesquisa com as informações do código do cliente</param>
        public LimiteCreditoContract ConsultarLimiteCredito(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            var limiteCredito = DomainBase<Entidades.Cliente.Cliente, IClienteRepository, IClienteRules>.Repository.ConsultarLimiteCredito(pesquisa);
            return limiteCredito != null ? limiteCredito.Transform<LimiteCreditoContract>() : null;
        }
        /// <summary>
        /// Criar o cliente
        /// </summary>
        public ClienteContract CriarCliente()
        {
            // Returns an unsaved customer with default values, as a blank for the caller to fill
            // in.
            var rs = new Entidades.Cliente.Cliente();
            return rs.Transform<ClienteContract>();
        }

        /// <summary>
        /// Listar as compras do cliente
        /// </summary>
        /// <param name="filtros">Pesquisa com parametro de cliente e page</param>
        /// <returns>Paginação das compras do cliente</returns>
        public PageMessage<ItemPedidoContract> ListarCompras(ListarComprasContract filtros)
        {
            // The repository already returns contracts, so no Transform is applied here.
            return DomainBaseRepository<ItemPedido, IItemPedidoRepository>.Repository.ListarComprasCliente(filtros);
        }

        /// <summary>
        /// Listar a ficha crediario
        /// </summary>
        /// <param name="codigoCliente">Codigo do cliente</param>
        public IList<FichaCrediarioContract> ListarFichaCrediario(int codigoCliente)
        {
            // An unknown customer code gives null, not an empty list.
            var rs = DomainBase<Entidades.Cliente.Cliente, IClienteRepository, IClienteRules>.Repository.Obter(codigoCliente);
            if (rs == null) return null;

            var fichaCrediario = rs.ListarFichaCrediario();
            return fichaCrediario != null ? fichaCrediario.TransformList<FichaCrediarioContract>() : null;
        }

        /// <summary>
        /// Listar o histórico de limite de crédito
        /// </summary>
        /// <param name="filtros">Pesquisa com parametro de cliente e page</param>
        /// <returns>Paginação do histórico do limite de crédito</returns>
        public PageMessage<HistoricoLimiteCreditoContract> ListarHistoricoLimiteCredito(ListarHistoricoLimiteCreditoContract filtros)
        {
            var result = DomainBaseRepository<HistoricoLimiteCredito, IHistoricoLimiteCreditoRepository>.Repository.Listar(filtros);
            return result != null ? result.Transform<PageMessage<HistoricoLimiteCreditoContract>>() : null;
        }

        /// <summary>
        /// Listar os segmentos
        /// </summary>
        /// <returns>Lista com os segmentos</returns>
        public IList<SegmentoContract> ListarSegmentos()
        {
            var rs = DomainBase<Segmento, IClienteRepository, IClienteRules>.Repository.ListarSegmentos();
            return rs != null ? rs.TransformList<SegmentoContract>() : null; 
        }

        /// <summary>
        /// Listar as últimas compras do cliente
        /// </summary>
        /// <param name="listarUltimasCompras">Pesquisa com parametro de cliente e page</param>
        /// <returns>Paginação das compras do cliente</returns>
        public PageMessage<ItemPedidoContract> ListarUltimasCompras(ListarUltimasComprasContract listarUltimasCompras)
        {
            // Only the customer code and page size are passed, so any other paging field in the
            // contract is ignored.
            return DomainBaseRepository<ItemPedido, IItemPedidoRepository>.Repository.ListarUltimasComprasCliente(listarUltimasCompras.CodigoCliente, listarUltimasCompras.TamanhoPagina);
        }

        /// <summary>
        /// Método para verificar se é obrigatório informar o e-mail
        /// </summary>
        /// <param name="numeroCpfCnpj">Número do CPF ou CNPJ para verificar se é obrigatório informar e-mail</param>
        /// <returns>Retorna verdadeiro caso seja obrigatório informar o e-mail</returns>
        public bool ObrigatorioInformarEmail(string numeroCpfCnpj)
        {
            return Entidades.Cliente.Cliente.ObrigatorioInformarEmail(numeroCpfCnpj);
        }

        /// <summary>
        /// Obter o cliente pelo código
        /// </summary>
        /// <param name="codigoCliente">Código do cliente</param>
        /// <returns>Cliente</returns>
        public ClienteContract ObterCliente(int codigoCliente, bool criarInstanciaSeNaoExistir = false)
        {
            // Without a customer (code 0) a blank one is returned only when asked for.
            var rs = DomainBase<Entidades.Cliente.Cliente, IClienteRepository, IClienteRules>.Repository.ObterCliente(codigoCliente) ?? (criarInstanciaSeNaoExistir ? new Entidades.Cliente.Cliente() : null);
            return rs?.Transform<ClienteContract>();
        }

        /// <summary>
        /// Pesquisar clientes por nome e cpf/cnpj
        /// </summary>
        /// <param name="pesquisa">Informações de paginação, nome e cpf/cnpj de cliente</param>
        /// <returns>Pesquisa paginada dos clientes</returns>
        public PageMessage<ClienteContract> PesquisarClientes(PesquisaClienteContract pesquisa)
        {
            var rs = DomainBase<Entidades.Cliente.Cliente, IClienteRepository, IClienteRules>.Repository.PesquisarClientes(pesquisa);
            return rs != null ? rs.Transform<PageMessage<ClienteContract>>() : null;
        }

        /// <summary>
        /// Pesquisar os documentos do cliente
        /// </summary>
        /// <param name="pesquisa">Pesquisa com as informações do código do cliente</param>
        public PesquisarDocumentosAbertoContract PesquisarDocumentos(PesquisaClienteConsultasPadraoContract pesquisa)
        {
            // The totals below are zero when the repository returns null, as the list itself is
            // null then.
            var documentos = DomainBase<Entidades.Cliente.Cliente, IClienteRepository, IClienteRules>.Repository.PesquisarDocumentos(pesquisa);

            // Documents not yet overdue (Atraso of zero or less) count as to fall due, the rest as
            // overdue; both add Valor minus Creditos, e.g. 100 with 30 credited adds 70.
            return new PesquisarDocumentosAbertoContract()
            {
                Documentos = documentos != null ? documentos.Entities.TransformList<DocumentoContract>() : null,
                TotalValorDocumento = documentos != null ? documentos.Entities.Sum(d => d.Valor) : 0,
                TotalCreditos = documentos != null ? documentos.Entities.Sum(d => d.Creditos) : 0,
                TotalEncargos = documentos != null ? documentos.Entities.Sum(d => d.Encargos) : 0,
                TotalDescontos = documentos != null ? documentos.Entities.Sum(d => d.Desconto) : 0,
                TotalFinal = documentos != null ? documentos.Entities.Sum(d => d.ValorTotal) : 0,
                TotalDocumentoAVencer = documentos != null ? documentos.Entities.Where(d => d.Atraso <= 0).Sum(d => d.Valor - d.Creditos) : 0,
                TotalDocumentoVencido = documentos != null ? documentos.Entities.Where(d => d.Atraso > 0).Sum(d => d.Valor - d.Creditos) : 0
            };
        }

        /// <summary>
        /// Salvar o cliente
        /// </summary>
        /// <param name="clienteContract">Cliente</param>
        public ClienteContract Salvar(ClienteContract clienteContract)
        {
            // An unknown code gives a new customer, so the same call both inserts and updates.
            var cliente = DomainBase<Entidades.Cliente.Cliente, IClienteRepository, IClienteRules>.Repository.ObterCliente(clienteContract.Codigo) ?? new Entidades.Cliente.Cliente();
            cliente.Salvar(clienteContract);
            // Reloaded after saving so the returned contract carries the stored state, including
            // the code given to a new customer.
            cliente = DomainBase<Entidades.Cliente.Cliente, IClienteRepository, IClienteRules>.Repository.ObterCliente(cliente.Codigo);
            return cliente.Transform<ClienteContract>();
        }

        /// <summary>
        /// Listar categorias
        /// </summary>
        [Transaction(ReadOnly = true)]
        public IList<CategoriaContract> ListarCategorias()
        {
            // Lists the descendants of category 2121 only.
            var rs = DomainBaseRepository<Categoria, ICategoriaRepository>.Repository.ListarDescendentes(2121);
            return rs != null ? rs.TransformList<CategoriaContract>() : null;
        }
        #endregion
    }
}
