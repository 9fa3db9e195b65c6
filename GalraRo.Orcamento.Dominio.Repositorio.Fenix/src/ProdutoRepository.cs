/*
 * Queries products and related data (stock, aggregates, similars, reservations, classes,
 * suppliers, orders) from the Fenix session. Each query names a remote class, either through
 * RepositoryBase.List with the search's page size and number, or directly through
 * FenixSession.GetCurrent().ObterInstancia and a dynamic call whose JSON string is deserialized
 * with Json.NET. PesquisarProdutos is the richest path: it takes the sales area, and possibly the
 * branch, from a budget held in the session. It then records the filter as search history, runs
 * the search, and makes one ConsultarTextoTecnico call per returned product. Obter builds on
 * PesquisarProdutos with a one-item page, while the explicit members of the second interface
 * forward to ProdutoOrcamento.Repository.
 */
namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    #region Usings

    using GalraRo.Data.Pagging;
    using GalraRo.Integracao.Fenix;
    using GalraRo.Orcamento.Comum.Enum;
    using GalraRo.Orcamento.Comum.Pesquisa;
    using GalraRo.Orcamento.Dominio.Entidades;
    using GalraRo.Orcamento.Dominio.Repositorios;
    using System;
    using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Linq;
    using Core;
    using GalraRo.Spring.Data;
    using ComumContratos = GalraRo.Comum.Contratos;
    using DominioEntidades = GalraRo.Dominio.Entidades;
    using DominioRepositorios = GalraRo.Dominio.Repositorios;
    #endregion Usings

    /// <summary>
    /// The public methods serve IProdutoRepository, while the explicit members of
    /// DominioRepositorios.IProdutoRepository are reached only through a reference of that
    /// interface type and never call the public methods.
    /// </summary>
    public class ProdutoRepository : RepositoryBase, IProdutoRepository, DominioRepositorios.IProdutoRepository
    {
        #region Constantes

        /// <summary>
        /// O consultar produtos classe
        /// </summary>
        private const string ConsultarProdutosClasse = "CtrClassConsultaProdutos";

        /// <summary>
        /// O consultar estoque classe
        /// </summary>
        private const string ConsultarEstoqueClasse = "CtrClassConsultaEstoque";

        /// <summary>
        /// O consultar agregados classe
        /// </summary>
        private const string ConsultarAgregadosClasse = "CtrClassConsultaAgregados";

        /// <summary>
        /// O consultar similares classe
        /// </summary>
        private const string ConsultarSimilaresClasse = "CtrClassConsultaSimilares";

        /// <summary>
        /// O consultar produto reserva classe
        /// </summary>
        private const string ConsultarReservasProdutoClasse = "CtrClassConsultaReserva";


        /// <summary>
        /// O consultar classe produto classe
        /// </summary>
        private const string ConsultarClasseProdutoClasse = "CtrClassPesquisarClasseProduto";


        /// <summary>
        /// O consultar fornecedor classe
        /// </summary>
        private const string ConsultarFornecedorClasse = "CtrClassConsultaFornecedor";

        /// <summary>
        /// O consultar pedido fornecedor classe
        /// </summary>
        private const string ConsultarPedidoFornecedorClasse = "CtrClassConsultaPedidoFornecedor";

        /// <summary>
        /// O consultar pedido cliente classe
        /// </summary>
        private const string ConsultarPedidoClienteClasse = "CtrClassConsultaOrcamentosPendentes";

        /// <summary>
        /// O consultar estoque deposito classe
        /// </summary>
        private const string ConsultarEstoqueDepositoClasse = "CtrClassConsultaEstoqueDepositos";

         /// <summary>
        /// O consultar sistema tintometrico classe
        /// </summary>
        private const string ConsultarSistemaTintometricoClasse = "ctrClassConsultarSistemaTintometrico";

        /// <summary>
        /// Remote class name that ConsultarDisponibilidade instantiates through ObterInstancia.
        /// </summary>
        private const string ConsultarDisponibilidadeClasse = "ctrClassConsultaDisponibilidade";

        /// <summary>
        /// O consultar texto tecnico classe
        /// </summary>
        private const string ConsultarTextoTecnicoClasse = "CtrClassConsultaTextoTecnico";

        #endregion Constantes

    
        #region IProdutoRepository Membros

        /// <summary>
        /// Looks up one product by code through PesquisarProdutos with a page size of 1 and returns
        /// the first entity, or null when the code is null or empty or nothing comes back. Because
        /// it goes through PesquisarProdutos, it also needs a current Fenix session, may record
        /// search history and makes one extra technical-text call.
        /// </summary>
        public Produto Obter(string codigo)
        {
            if (string.IsNullOrEmpty(codigo))
                return null;

            var result = this.PesquisarProdutos(new PesquisaProdutoContract
                             {
                                 Codigo = codigo,
                                 TamanhoPagina = 1
                             });

            // Guards against a null page message or entity list, on which Any would throw.
            if (result == null || result.Entities == null || !result.Entities.Any())
                return null;

            return result.Entities.FirstOrDefault();
        }

        /// <summary>
        /// Runs the product search with every filter of the contract and returns the page. The
        /// contract is changed in place: IdentificadorOrcamento ends as "0" and CodigoFilial may be
        /// replaced, so a caller reusing the object sees those values.
        /// </summary>
        public PageMessage<Produto> PesquisarProdutos(PesquisaProdutoContract pesquisa)
        {
            var context = FenixSession.GetCurrent();

            // Unlike the other queries here, this one fails with a plain Exception when no session
            // is current.
            if (context == null)
            {
                throw new Exception("Não foi possível obter a sessão.");
            }

            // Stays 0 when the search is not tied to a budget; otherwise it takes the AreaVenda of
            // the budget instance the session holds under IdentificadorOrcamento.
            var areaVenda = 0;

            if (pesquisa.IdentificadorOrcamento != null)
            {
                var orcamento = context.ObterInstanciaSessao<GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento>(pesquisa.IdentificadorOrcamento);

                areaVenda = orcamento.AreaVenda;
                // In-transit searches inside a budget ignore the branch given in the filter and
                // use the budget's branch instead.
                if(pesquisa.ProdutoEmTransito != null)
                {
                    pesquisa.CodigoFilial = orcamento.CodigoFilial;
                }
            }
            
            // Must run after the budget lookup above, because it overwrites IdentificadorOrcamento
            // with "0"; in the reverse order the session lookup would use "0".
            this.GravarHistoricoFiltro(pesquisa);

            var result = this.List<Produto>((o, contexto) =>
                {
                    // The tintometric system "0" is sent as 0, and any other text goes through
                    // Convert.ToInt32, which throws on a non-integer. Availability codes are
                    // joined with commas, so two codes 2 and 5 become "2,5", and null becomes an
                    // empty string. ProdutoEmTransito and ProdutoFinal are sent only as flags:
                    // true when set, whatever their value.
                    return o.ConsultaProdutos(
                        pesquisa.Ordem,
                        pesquisa.Codigo,
                        pesquisa.Referencia,
                        pesquisa.Fornecedor,
                        pesquisa.Classe,
                        pesquisa.Descricao,
                        pesquisa.TextoTecnico,
                        pesquisa.CodigoFabricante,
                        pesquisa.SistemaTintometrico != "0" ? Convert.ToInt32(pesquisa.SistemaTintometrico) : 0,
                        pesquisa.ModeloProduto,
                        pesquisa.CodigoFilial,
                        pesquisa.Disponibilidade != null ? string.Join(",", pesquisa.Disponibilidade) : "",
                        areaVenda,
                        pesquisa.ProdutoEmTransito != null,
                        pesquisa.ProdutoFinal != null);
                }, ConsultarProdutosClasse, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);

            // Each product on the page costs one more ConsultarTextoTecnico call, so a page of 20
            // products makes 20 extra remote calls; any TextoTecnico the search itself filled is
            // replaced.
            foreach (Produto produto in result.Entities)
            {
                produto.TextoTecnico = this.ConsultarTextoTecnico(produto.Codigo);
            }

            return result;
        }

        /// <summary>
        /// The stock filter goes into properties of the remote object rather than method arguments,
        /// and they are set before Consultar is called.
        /// </summary>
        public PageMessage<Estoque> ConsultarEstoque(PesquisaEstoqueContract pesquisa)
        {
            return this.List<Estoque>((o, context) =>
            {
                o.cFiltroCodigoFilial = pesquisa.CodigoFilial;
                o.cFiltroCodigoProduto = pesquisa.Codigo;
                o.lRetornaTodasAsFiliais = pesquisa.RetornaTodasAsFiliais;

                return o.Consultar();
            }, ConsultarEstoqueClasse, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
        }

        /// <summary>
        /// Aggregates, and similars in the next method, filter only by product code; apart from
        /// paging, every other field of the contract is ignored.
        /// </summary>
        public PageMessage<Produto> ConsultarAgregados(PesquisaProdutoContract pesquisa)
        {
            return this.List<Produto>((o, context) =>
            {
                return o.ConsultaAgregados(pesquisa.Codigo);
            }, ConsultarAgregadosClasse, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
        }

        public PageMessage<Produto> ConsultarSimilares(PesquisaProdutoContract pesquisa)
        {
            return this.List<Produto>((o, context) =>
            {
                return o.ConsultaSimilares(pesquisa.Codigo);
            }, ConsultarSimilaresClasse, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
        }

        /// <summary>
        /// Reservations filter by product code and branch.
        /// </summary>
        public PageMessage<ReservaProduto> ConsultarReservasProduto(PesquisaProdutoContract pesquisa)
        {
            return this.List<ReservaProduto>((o, context) => o.ConsultaReserva(pesquisa.Codigo, pesquisa.CodigoFilial), ConsultarReservasProdutoClasse, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
        }

        /// <summary>
        /// The class search takes no filter; only the paging of the contract reaches List.
        /// </summary>
        public PageMessage<Classe> PesquisarClasses(PesquisaPadraoContract pesquisa)
        {
            return this.List<Classe>((o, context) => o.Pesquisar(), ConsultarClasseProdutoClasse, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
        }

        /// <summary>
        /// Todas as classes de produto: a pesquisa de classes com a página que GalraRo.Dominio.Repositorio.Fenix ProdutoRepository.ListarClasses pede.
        /// </summary>
        [global::Spring.Caching.CacheResult("ListarClassesCache", "'ListarClassesCache'")]
        public IList<Classe> ListarClasses()
        {
            // With Spring.NET caching advice applied, the result is stored under the fixed key
            // 'ListarClassesCache', so later calls get the cached list while that entry lives. The
            // null-conditional chain returns null instead of throwing when the page or its entity
            // list is missing.
            return PesquisarClasses(new PesquisaPadraoContract { NumeroPagina = 0, TamanhoPagina = 1 })?.Entities?.ToList();
        }

        public PageMessage<Fornecedor> PesquisarFornecedor(PesquisaFornecedorContract pesquisa)
        {
            // Passes seven contract fields straight through as arguments to ConsultaFornecedor.
            return this.List<Fornecedor>((o, context) => o.ConsultaFornecedor(pesquisa.Codigo, pesquisa.Nome, pesquisa.CnpjCpf, pesquisa.InscricaoEstadual, pesquisa.RazaoSocial, pesquisa.PrestadorDeServicos, pesquisa.CategoriaPrestadorDeServicos), ConsultarFornecedorClasse, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
        }

        /// <summary>
        /// Supplier orders, and customer orders in the next method, both filter by product code and
        /// branch.
        /// </summary>
        public PageMessage<PedidoFornecedor> ConsultarPedidoFornecedor(PesquisaPedidoFornecedorContract pesquisa)
        {
            return this.List<PedidoFornecedor>((o, context) => o.ConsultaPedidoFornecedor(pesquisa.CodigoProduto, pesquisa.CodigoFilial), ConsultarPedidoFornecedorClasse, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
        }

        public PageMessage<PedidoCliente> ConsultarPedidoCliente(PesquisaPedidoClienteContract pesquisa)
        {
            return this.List<PedidoCliente>((o, context) => o.ConsultaOrcamentos(pesquisa.CodigoProduto, pesquisa.CodigoFilial), ConsultarPedidoClienteClasse, pesquisa.TamanhoPagina, pesquisa.NumeroPagina, true);
        }

        /// <summary>
        /// Fetches the technical text of one product outside List. Page size 100 and page number 1
        /// are set by hand on the session and the remote object before the call, and the JSON
        /// answer is read as a list.
        /// </summary>
        public string ConsultarTextoTecnico(string codigoProduto)
        {
            var context = FenixSession.GetCurrent();
            dynamic o = context.ObterInstancia(ConsultarTextoTecnicoClasse);
            context.DefinirTamanhoPagina(100);
            
            o.nNumeroDaPagina = 1;

            var produtos = o.ConsultaTextoTecnico(codigoProduto);
            IList<TextoTecnico> resultJson = JsonConvert.DeserializeObject<List<TextoTecnico>>(produtos);

            // Only the first record counts: its ten text parts are joined in order, a null part
            // adds nothing, and trailing whitespace is cut. For example, "Red " + "paint  " with
            // the rest null gives "Red paint". An empty list or a JSON null gives an empty string.
            if(resultJson != null && resultJson.Count > 0)
            {
                return (resultJson[0].Texto01 + resultJson[0].Texto02 + resultJson[0].Texto03 + resultJson[0].Texto04 + resultJson[0].Texto05 + resultJson[0].Texto06 + resultJson[0].Texto07 + resultJson[0].Texto08 + resultJson[0].Texto09 + resultJson[0].Texto10).TrimEnd();
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Follows the same call pattern as ConsultarTextoTecnico and returns the Quantidade of the
        /// first deposit row.
        /// </summary>
        public double ConsultarEstoqueDeposito(string codigoProduto, string codigoFilial)
        {
            var context = FenixSession.GetCurrent();
            dynamic o = context.ObterInstancia(ConsultarEstoqueDepositoClasse);
            context.DefinirTamanhoPagina(100);

            o.nNumeroDaPagina = 1;

            var produtos = o.ConsultaEstoque(codigoProduto, codigoFilial);
            IList<EstoqueDeposito> resultJson = JsonConvert.DeserializeObject<List<EstoqueDeposito>>(produtos);

            if (resultJson != null && resultJson.Count > 0)
            {
                return resultJson[0].Quantidade;
            }
            else
            {
                // Also returned when nothing comes back, so callers cannot tell a missing row from
                // zero stock.
                return 0;
            }
        }
               
        /// <summary>
        /// Sets no page size, unlike the two methods above. cTipoConsulta is set before Consultar,
        /// and the deserialized list is returned unchanged, so a JSON null reaches the caller as
        /// null.
        /// </summary>
        public IList<SistemaTintometrico> ConsultarSistemaTintometrico()
        {
            var context = FenixSession.GetCurrent();
            dynamic o = context.ObterInstancia(ConsultarSistemaTintometricoClasse);

            o.cTipoConsulta = "3";

            var tintometros = o.Consultar();
            IList<SistemaTintometrico> resultJson = JsonConvert.DeserializeObject<List<SistemaTintometrico>>(tintometros);

            return resultJson;
        }

        /// <summary>
        /// Takes no filter or paging; as above, a JSON null comes back as null rather than an empty
        /// list.
        /// </summary>
        public IList<Disponibilidade> ConsultarDisponibilidade()
        {
            var context = FenixSession.GetCurrent();
            dynamic o = context.ObterInstancia(ConsultarDisponibilidadeClasse);

            var disponibilidade = o.Consultar();
            IList<Disponibilidade> resultJson = JsonConvert.DeserializeObject<List<Disponibilidade>>(disponibilidade);

            return resultJson;
        }

        #endregion

        #region 022 IProdutoRepository

        // Both generations name this Spring object "ProdutoRepository": the GalraRo interface's callers
        // (GalraRo.Dominio.Repositorio HistoricoPesquisaRepository, GalraRo Produto) get GalraRo.Dominio.Repositorio.Fenix's repository as this app builds it,
        // ProdutoOrcamentoRepository (GalraRo.Orcamento.Dominio IProdutoOrcamentoRepository extends that interface).
        private static DominioRepositorios.IProdutoRepository Dominio => ProdutoOrcamento.Repository;
        /// <summary>
        /// Each explicit member forwards to the same member of whatever ProdutoOrcamento.Repository
        /// returns, read anew on every call; none uses the Fenix queries of this class.
        /// </summary>
        DominioEntidades.Produto DominioRepositorios.IProdutoRepository.Obter(string codigo) => Dominio.Obter(codigo);
        /// <summary>
        /// ListarProdutos, with its target type, has no public counterpart in this class and exists
        /// here only as a forward.
        /// </summary>
        PageMessage<DominioEntidades.Produto> DominioRepositorios.IProdutoRepository.ListarProdutos(ComumContratos.PesquisaProdutoContract pesquisa, Type tipoDestino) => Dominio.ListarProdutos(pesquisa, tipoDestino);
        PageMessage<DominioEntidades.Estoque> DominioRepositorios.IProdutoRepository.ConsultarEstoque(ComumContratos.PesquisaEstoqueContract pesquisa) => Dominio.ConsultarEstoque(pesquisa);
        PageMessage<DominioEntidades.Produto> DominioRepositorios.IProdutoRepository.ConsultarAgregados(ComumContratos.PesquisaProdutoContract pesquisa) => Dominio.ConsultarAgregados(pesquisa);
        PageMessage<DominioEntidades.Produto> DominioRepositorios.IProdutoRepository.ConsultarSimilares(ComumContratos.PesquisaProdutoContract pesquisa) => Dominio.ConsultarSimilares(pesquisa);
        PageMessage<DominioEntidades.ReservaProduto> DominioRepositorios.IProdutoRepository.ConsultarReservasProduto(ComumContratos.PesquisaProdutoContract pesquisa) => Dominio.ConsultarReservasProduto(pesquisa);
        PageMessage<DominioEntidades.Classe> DominioRepositorios.IProdutoRepository.PesquisarClasses(ComumContratos.PesquisaPadraoContract pesquisa) => Dominio.PesquisarClasses(pesquisa);
        IList<DominioEntidades.Classe> DominioRepositorios.IProdutoRepository.ListarClasses() => Dominio.ListarClasses();
        PageMessage<DominioEntidades.Fornecedor> DominioRepositorios.IProdutoRepository.PesquisarFornecedor(ComumContratos.PesquisaFornecedorContract pesquisa) => Dominio.PesquisarFornecedor(pesquisa);
        PageMessage<DominioEntidades.PedidoFornecedor> DominioRepositorios.IProdutoRepository.ConsultarPedidoFornecedor(ComumContratos.PesquisaPedidoFornecedorContract pesquisa) => Dominio.ConsultarPedidoFornecedor(pesquisa);
        PageMessage<DominioEntidades.PedidoCliente> DominioRepositorios.IProdutoRepository.ConsultarPedidoCliente(ComumContratos.PesquisaPedidoClienteContract pesquisa) => Dominio.ConsultarPedidoCliente(pesquisa);
        double DominioRepositorios.IProdutoRepository.ConsultarEstoqueDeposito(string codigoProduto, string codigoFilial) => Dominio.ConsultarEstoqueDeposito(codigoProduto, codigoFilial);
        IList<DominioEntidades.SistemaTintometrico> DominioRepositorios.IProdutoRepository.ConsultarSistemaTintometrico() => Dominio.ConsultarSistemaTintometrico();
        IList<DominioEntidades.Disponibilidade> DominioRepositorios.IProdutoRepository.ConsultarDisponibilidade() => Dominio.ConsultarDisponibilidade();
        /// <summary>
        /// From here down, the out-of-stock, colour and image members likewise have no public
        /// counterpart in this class.
        /// </summary>
        IList<DominioEntidades.ProdutoForaEstoque> DominioRepositorios.IProdutoRepository.ListarProdutosForaEstoque() => Dominio.ListarProdutosForaEstoque();
        DominioEntidades.Produto DominioRepositorios.IProdutoRepository.ObterProdutoForaEstoque(string codigoProduto) => Dominio.ObterProdutoForaEstoque(codigoProduto);
        ComumContratos.PesquisarCorContract DominioRepositorios.IProdutoRepository.ConsultarCores(ComumContratos.PesquisarCorContract filtros) => Dominio.ConsultarCores(filtros);
        IList<DominioEntidades.ImagemProduto> DominioRepositorios.IProdutoRepository.ListarImagens(DominioEntidades.Produto produto, string codigoProduto) => Dominio.ListarImagens(produto, codigoProduto);
        IList<DominioEntidades.ImagemProduto> DominioRepositorios.IProdutoRepository.ListarImagens(string codigoProduto) => Dominio.ListarImagens(codigoProduto);
        bool DominioRepositorios.IProdutoRepository.ExisteImagem(string codigoProduto) => Dominio.ExisteImagem(codigoProduto);

        #endregion
               
        /// <summary>
        /// Records the product filter as search history for the user in OidUsuario, only on page 1,
        /// so moving through later pages of the same search adds no entry. The budget identifier is
        /// set to "0" before serializing, so the stored JSON carries "0" instead of the real
        /// budget, and the change stays on the caller's contract.
        /// </summary>
        private void GravarHistoricoFiltro(PesquisaProdutoContract pesquisa)
        {
            pesquisa.IdentificadorOrcamento = "0";
            var filtrosSerializados = JsonConvert.SerializeObject(pesquisa);

            if (pesquisa.NumeroPagina == 1)
            {
                // The search type is stored as the integer value of Enums.TipoPesquisa.Produto.
                DomainBaseRepository<HistoricoPesquisa, IHistoricoPesquisaRepository>.Repository.GravarPesquisa(pesquisa.OidUsuario, (int)Enums.TipoPesquisa.Produto, filtrosSerializados);
            }
        }
    }
}
