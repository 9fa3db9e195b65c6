/*
 * Application service for products, product classes, product statuses, units of measure and
 * promotions. Read methods call a repository obtained through static generic domain accessors and
 * turn the result into contracts with Transform or TransformList, passing a null result through as
 * null. Save methods copy contract fields onto a new or loaded entity and call its Salvar or
 * SaveOrUpdate; several are marked with Spring.NET Transaction attributes. Saving a product also
 * derives a new code from the last stored one, resolves the fiscal classification through
 * IFiscalService and loads the supplier. Save failures are written to the console and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.Preco;
using GalraRo.Fiscal.Contratos;
using GalraRo.Fiscal.Servicos;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Contratos.Preco;
using GalraRo.Regras.Produto;
using GalraRo.Repositorios.Comum;
using GalraRo.Repositorios.Empresa;
using GalraRo.Repositorios.Fornecedor;
using GalraRo.Repositorios.Produto;
using GalraRo.Repositorios.Produto.Preco;
using GalraRo.Spring;
using GalraRo.Spring.Data;
using Spring.Transaction.Interceptor;

namespace GalraRo.Produto.Servicos
{
    /// <summary>
    /// Holds no per-request state apart from the lazily created logger, so each method depends only
    /// on its arguments and the shared static repositories.
    /// </summary>
    public class ProdutoService : IProdutoService
    {
        private ILog _logger;
        /// <summary>
        /// The logger is created on the first read and cached in _logger, so later reads reuse the
        /// same instance.
        /// </summary>
        public ILog Logger => _logger ?? (_logger = LogManager.GetLogger<ProdutoService>());

        /// <summary>
        /// Each accessor reads the static Repository of a generic domain base type on every call;
        /// this class keeps no copy of its own.
        /// </summary>
        private static IProdutoRepository Repository => DomainBase<Entidades.Produto.Produto, IProdutoRepository, IProdutoRules>.Repository;
        private static IHistoricoPesquisaRepository HistoricoPesquisaRepository => DomainBaseRepository<HistoricoPesquisa, IHistoricoPesquisaRepository>.Repository;
        private static IClasseRepository ClasseRepository => DomainBaseRepository<Classe, IClasseRepository>.Repository;
        private static IFornecedorRepository FornecedorRepository => DomainBaseNoRules<Entidades.Fornecedor.Fornecedor, IFornecedorRepository>.Repository;
        private static IUnidadeMedidaRepository UnidadeMedidaRepository => DomainBaseRepository<UnidadeMedida, IUnidadeMedidaRepository>.Repository;
        private static IPromocaoRepository PromocaoRepository => DomainBaseRepository<Promocao, IPromocaoRepository>.Repository;
        private static IFilialRepository FilialRepository => DomainBaseNoRules<Filial, IFilialRepository>.Repository;
        private static IControlaOIDRepository ControlaOIDRepository => DomainBaseRepository<ControlaOID, IControlaOIDRepository>.Repository;

        public PageMessage<Contratos.ProdutoContract> ConsultarAgregados(FiltrosListarProdutosContract pesquisa)
        {
            // The filter contract goes to the repository unchanged, and the page it returns is
            // converted as a whole into a page of product contracts.
            var ret = Repository.ConsultarAgregados(pesquisa);
            return ret?.Transform<PageMessage<Contratos.ProdutoContract>>();
        }

        public IList<Contratos.DisponibilidadeContract> ConsultarDisponibilidade()
        {
            var ret = Repository.ConsultarDisponibilidade();
            return ret?.TransformList<Contratos.DisponibilidadeContract>();
        }

        public PageMessage<PedidoClienteContract> ConsultarPedidoCliente(PesquisaPedidoClienteContract pesquisa)
        {
            var ret = Repository.ConsultarPedidoCliente(pesquisa);
            return ret?.Transform<PageMessage<PedidoClienteContract>>();
        }

        /// <summary>
        /// The search for this filter is recorded before the history is read, so the returned list
        /// reflects the update just made; both calls use the product search type.
        /// </summary>
        public IList<Contratos.HistoricoPesquisaContract> ConsultarPesquisaProduto(int oidUsuario, int idFiltro)
        {
            HistoricoPesquisaRepository.AtualizaPesquisaProduto(oidUsuario, (int)TipoPesquisa.Produto, idFiltro);
            var ret = HistoricoPesquisaRepository.Listar(oidUsuario, (int)TipoPesquisa.Produto);
            return ret?.TransformList<Contratos.HistoricoPesquisaContract>();
        }

        public PageMessage<ProdutoSimilarContract> ConsultarSimilares(FiltrosListarProdutosContract pesquisa)
        {
            var ret = Repository.ConsultarSimilares(pesquisa);
            return ret?.Transform<PageMessage<ProdutoSimilarContract>>();
        }

        public IList<SistemaTintometricoContract> ConsultarSistemaTintometrico()
        {
            var ret = Repository.ConsultarSistemaTintometrico();
            return ret?.TransformList<SistemaTintometricoContract>();
        }

        [Transaction]
        public PageMessage<Contratos.ProdutoContract> Listar(FiltrosListarProdutosContract filtros)
        {
            // Unlike ListarClasses and ObterProduto, this listing is marked with a Transaction
            // attribute that is not read-only.
            var entities = Repository.Listar(filtros);
            return entities?.Transform<PageMessage<Contratos.ProdutoContract>>();
        }

        [Transaction(ReadOnly = true)]
        public PageMessage<ClasseContract> ListarClasses(FiltrosListarClassesContract filtros)
        {
            var page = ClasseRepository.Listar(filtros);
            return page?.Transform<PageMessage<ClasseContract>>();
        }

        public IList<StatusProdutoContract> ListarStatusProdutos()
        {
            var ret = Repository.ListarStatusProdutos();
            return ret?.TransformList<StatusProdutoContract>();
        }

        public IList<ClasseContract> ListarTodasClasses()
        {
            var ret = Repository.ListarClasses();
            return ret?.TransformList<ClasseContract>();
        }

        [Transaction(ReadOnly = true)]
        public Contratos.ProdutoContract ObterProduto(string id)
        {
            // A product missing from the repository gives a null entity, which the
            // null-conditional turns into a null contract.
            var entity = Repository.Obter(id);
            return entity?.Transform<Contratos.ProdutoContract>();
        }

        public PageMessage<ClasseContract> PesquisarClasses(PesquisaPadraoContract pesquisa)
        {
            var listagem = Repository.PesquisarClasses(pesquisa);
            return listagem?.Transform<PageMessage<ClasseContract>>();
        }

        public Contratos.PesquisarCorContract PesquisarCor(Contratos.PesquisarCorContract filtros)
        {
            // The repository's contract is returned as it comes, with no Transform step, and the
            // accessor is keyed by the CorProduto entity type rather than Produto.
            return DomainBaseNoRules<CorProduto, IProdutoRepository>.Repository.ConsultarCores(filtros);
        }

        [Transaction(ReadOnly = true)]
        public ProdutoFiliaisContract ListarFiliaisProduto(string codigoProduto)
        {
            // Loads the same entity as ObterProduto but converts it into the contract that carries
            // the product's branches.
            var entity = Repository.Obter(codigoProduto);
            return entity?.Transform<ProdutoFiliaisContract>();
        }

        [Transaction]
        public string Salvar(Contratos.ProdutoContract contract)
        {
            Entidades.Produto.Produto entity;
            // A null or empty Codigo means a new product; otherwise the stored product is loaded,
            // so any fields not copied below keep their stored values.
            if (string.IsNullOrEmpty(contract.Codigo))
            {
                entity = new Entidades.Produto.Produto();
                // The new code is the last registered code plus one, kept as a string: a last code
                // of "1041" gives "1042".
                entity.Codigo = (ObterUltimoCodigoCadastrado().ToInt32() + 1).ToString();
                entity.Referencia = contract.Referencia;
                entity.DataCadastro = DateTime.Now;
                // CadastroFranquia is set to 0 for products created here and to 1 for products
                // being updated.
                entity.CadastroFranquia = 0;
            }
            else
            {
                entity = Repository.Obter(contract.Codigo);
                entity.CadastroFranquia = 1;
            }
            // The classification is looked up from the NCM code; when none is found the entity
            // gets an empty string rather than null.
            string codigoClassificacaoFiscal = ObterCodigoClassificacao(contract.CodigoNCM);
            entity.ClassificacaoFiscal = !string.IsNullOrEmpty(codigoClassificacaoFiscal) ? codigoClassificacaoFiscal : string.Empty;
            entity.Descricao = contract.DescricaoCurta;
            entity.CodigoFabricante = contract.CodigoFabricante;
            // Referencia is copied into three entity fields: CodigoInterno here, Modelo below, and
            // Referencia itself for new products only.
            entity.CodigoInterno = contract.Referencia;
            entity.CodigoProduto = contract.CodigoProduto;
            entity.PesoLiquido = contract.PesoLiquido;
            entity.AliquotaICMS = contract.AliquotaICMS;
            entity.FlagEtiqueta = contract.FlagEtiqueta;
            entity.TextoNotaFiscal = contract.TextoNotaFiscal;
            entity.BloqueiaProduto = contract.BloqueiaProduto;
            entity.TipoEntrega = contract.TipoEntrega;
            entity.CodigoCEST = contract.CodigoCEST;
            entity.ComissaoVenda = contract.ComissaoVenda;
            entity.Custo1 = contract.Custo1;
            entity.Custo2 = contract.Custo2;
            entity.DescricaoLonga = contract.DescricaoLonga;
            entity.DigitoVerificador = contract.DigitoVerificador;
            entity.Unidade1 = contract.Unidade1;
            entity.Unidade2 = contract.Unidade2;
            entity.FatorConversao = contract.FatorConversao;
            entity.Status = contract.Status;
            entity.Status2 = contract.Status2;
            entity.Status3 = contract.Status3;
            entity.Status4 = contract.Status4;
            entity.Status5 = contract.Status5;
            // The class is attached as a new object built from the contract's code and
            // description, not loaded from the class repository.
            Classe classeProduto = new Classe
            {
                Codigo = contract.CodigoClasse,
                Descricao = contract.Classe,
            };
            entity.Classe = classeProduto;
            entity.Modelo = contract.Referencia;
            entity.CodigoNCM = contract.CodigoNCM;
            entity.Serie = contract.Serie;
            entity.CodigoBarrasEmbalagem = contract.CodigoBarrasEmbalagem;
            entity.CodigoNatureza = contract.CodigoNatureza;
            entity.PaisOrigem = contract.PaisOrigem;
            entity.QuantidadeEmbalagem = contract.QuantidadeEmbalagem;
            entity.QuantidadeVolume = contract.QuantidadeVolume;
            entity.Tipo = contract.Tipo;
            entity.ControleLote = contract.ControleLote;
            entity.TemEstocagem = contract.TemEstocagem;
            // Disponibilidade is a category carrying only the code from the contract.
            Categoria disponibilidadeProduto = new Categoria
            {
                Codigo = contract.CodigoDisponibilidade,
            };
            entity.Disponibilidade = disponibilidadeProduto;

            // Other references are handed to the entity, which applies them to its own collection.
            entity.AtualizarOutrasReferencias(contract.OutrasReferencias);

            entity.CodigoMensagem = contract.CodigoMensagem;
            entity.Origem = contract.Origem;
            entity.VendaSemQuantidadeDisponivel = contract.VendaSemQuantidadeDisponivel;
            // QuantidadeMinimaVendaProduto takes priority; QuantidadeMinimaVenda is used only when
            // the first has no value.
            if (contract.QuantidadeMinimaVendaProduto.HasValue)
            {
                entity.QuantidadeMinimaVenda = contract.QuantidadeMinimaVendaProduto;
            }
            else
            {
                entity.QuantidadeMinimaVenda = contract.QuantidadeMinimaVenda;
            }
            // The supplier is loaded by its code converted to an integer, so the entity refers to
            // the stored supplier.
            entity.Fornecedor = FornecedorRepository.Get(contract.CodigoFornecedor.ToInt32());
            entity.Preco = contract.Preco;
            entity.PrecoCompra = contract.PrecoCompra;
            entity.Observacao = contract.Observacao;
            entity.MarkupMinimoVenda = contract.MarkupMinimoVenda;
            entity.DescontoFabricante = contract.DescontoFabricante;
            entity.ImprimirVolumeNotaFiscal = contract.ImprimirVolumeNotaFiscal;
            entity.Volume = contract.Volume;
            entity.BloquearEncomenda = contract.BloquearEncomenda;
            entity.BloquearPesagem = contract.BloquearPesagem;
            entity.PrazoEntrega = contract.PrazoEntrega;
            entity.TipoComponente = contract.TipoComponente;
            entity.CodigoEmbalagem = contract.CodigoEmbalagem;
            entity.CodigoComponente = contract.CodigoComponente;
            entity.CodigoColecao = contract.CodigoColecao;
            entity.CodigoBase = contract.CodigoBase;
            entity.ProdutoControlado = contract.ProdutoControlado;
            entity.CodigoProdutoExterno = contract.CodigoProdutoExterno;
            entity.Embalagem = contract.Embalagem;
            entity.DataPrecoCompra = contract.DataPrecoCompra;
            entity.UnidadeCompra = contract.UnidadeCompra;//Campo de unidade de compra
            // When the contract has no tintometric system, the category code 7 is used instead.
            Categoria disponibilidadeSistemaTintometrico = new Categoria
            {
                Codigo = contract.SistemaTintometrico == null
                    ? 7
                    : contract.SistemaTintometrico.Codigo,
            };
            entity.SistemaTintometrico = disponibilidadeSistemaTintometrico;

            try
            {
                // Entity saving is wrapped so that a failure is written to the console and then
                // rethrown with throw, which keeps the original stack trace and lets callers still
                // see the exception.
                entity.Salvar();
            }
            catch (Exception e)
            {

                Console.WriteLine(e);
                throw;
            }

            // Returns the code of the saved product: the newly derived one for new products, or
            // the one the caller sent for updates.
            return entity.Codigo;
        }

        /// <summary>
        /// A new Classe is built from the contract on every call, never loaded first, and the
        /// method returns true whenever Salvar does not throw.
        /// </summary>
        [Transaction]
        public bool SalvarClasse(ClasseContract contract)
        {
            var classe = new Classe();
            classe.Codigo = contract.Codigo;
            classe.Atualizado = contract.Atualizado;
            classe.ClasseProduto = contract.ClasseProduto;
            classe.Descricao = contract.Descricao;
            classe.Hierarquia = contract.Hierarquia;
            classe.Nivel = contract.Nivel;
            classe.Nome = contract.Nome;
            classe.Analitico = contract.Analitico;
            classe.Ativa = contract.Ativa;
            classe.SaiNaLista = contract.SaiNaLista;
            classe.Similaridade = contract.Similaridade;
            classe.DescricaoDetalhada = contract.DescricaoDetalhada;
            classe.PagaComissaoIndicadorOferta = contract.PagaComissaoIndicadorOferta;
            try
            {
                classe.Salvar();
            }
            catch (Exception e)
            {

                Console.WriteLine(e);
                throw;
            }

            return true;
        }

        /// <summary>
        /// Copies the four status fields onto a new StatusProduto and saves it; exceptions are
        /// logged to the console and rethrown.
        /// </summary>
        [Transaction]
        public void SalvarStatusProdutos(StatusProdutoContract contract)
        {
            var statusProduto = new StatusProduto();
            statusProduto.Codigo = contract.Codigo;
            statusProduto.Descricao = contract.Descricao;
            statusProduto.PercentualComissao = contract.PercentualComissao;
            statusProduto.Tipo = contract.Tipo;
            try
            {
                statusProduto.Salvar();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Saves every unit whose Sigla is not already stored. The stored list is read once before
        /// the loop, so a stored list {UN, KG} and an input {UN, CX} save only CX. If the
        /// repository returns null, every input unit is saved. Two input units with the same new
        /// Sigla are both passed to SalvarUnidadeMedida, because the stored list is not refreshed.
        /// </summary>
        public void VerificarUnidadeCadastrada(IList<UnidadeMedidaContract> listaOriginal)
        {
            var listaDestino = UnidadeMedidaRepository.Listar();

            foreach (var unidadeOriginal in listaOriginal)
            {
                var unidadeDestino = listaDestino?.Where(i => i.Sigla == unidadeOriginal.Sigla).FirstOrDefault();
                if (unidadeDestino == null)
                {
                    // The unit is converted to a new contract before being handed to
                    // SalvarUnidadeMedida.
                    SalvarUnidadeMedida(unidadeOriginal.Transform<UnidadeMedidaContract>());
                }
            }
        }

        /// <summary>
        /// For each offer item, updates or creates the promotion matching the item's promotion
        /// code, applies its payment methods, attaches the branches and dates, links the new
        /// product where needed and saves it.
        /// </summary>
        [Transaction]
        public void SalvarPromocao(IList<OfertaProdutoContract> contract, string codigoProdutoNovo)
        {
            foreach (var itemPromocao in contract)
            {
                // The lookup uses the item's promotion code as a string; when nothing matches, a
                // new Promocao is filled in from the item instead.
                var promocao = PromocaoRepository.ObterPorCodigoItem(itemPromocao.CodigoPromocao.ToString()) ?? new Promocao();
                foreach (var forma in itemPromocao.FormasPagamento)
                {
                    promocao.AtualizarFormaPagamento(forma);
                }
                // Branches are listed again for every offer item and all of them are added to each
                // promotion.
                var filiais = FilialRepository.ListarFiliais();
                promocao.AdicionarFiliais(filiais);

                promocao.Inicio = itemPromocao.DataInicial;
                promocao.Termino = itemPromocao.DataFinal;
                promocao.Nome = itemPromocao.Descricao;
                promocao.CodigoItem = itemPromocao.CodigoPromocao.ToString();

                // Promotions with Codigo 7 or lower get the product without a check; others get it
                // only when the repository reports it is not already linked. For example, code 3
                // always adds it, while code 12 with the product already linked skips it.
                if (promocao.Codigo <= 7
                    || !PromocaoRepository.VerificarPromocaoProduto(promocao.Codigo, codigoProdutoNovo))
                {
                    promocao.AdicionarProduto(codigoProdutoNovo, itemPromocao);
                }

                promocao.Salvar();
            }
        }

        /// <summary>
        /// Queries the fiscal service at most twice for page 1 with up to 10 rows: first with the
        /// NCM code as given, then with dots removed and spaces trimmed, so "3208.10.10" is retried
        /// as "32081010".
        /// </summary>
        public string ObterCodigoClassificacao(string codigoNCM)
        {
            var filtros = new FiltrosListarClassificacoesFiscaisContract();
            var service = ObjectFactory.GetObject<IFiscalService>();
            filtros.CodigoNCM = codigoNCM;
            filtros.NumeroPagina = 1;
            filtros.TamanhoPagina = 10;

            for (int controle = 0; controle < 2; controle++)
            {
                if (controle == 1)
                {
                    // Only the second pass rewrites the filter; the same filter object is reused,
                    // so page and size stay as set above.
                    filtros.CodigoNCM = codigoNCM.Replace(".", string.Empty).Trim();
                }

                var listagem = service.ListarClassificacoes(filtros);

                if (listagem != null && listagem.HasEntities)
                {
                    var classificacaoFiscalContract = listagem.Entities.FirstOrDefault();
                    // The first classification on the page wins, and returning here skips the
                    // second pass.
                    return classificacaoFiscalContract.Codigo;
                }
            }
            
            // Null means neither form of the code matched; Salvar turns this into an empty string.
            return null;
        }

        [Transaction]
        public void SalvarUnidadeMedida(UnidadeMedidaContract contract)
        {
            // Only Sigla and Nome are stored, and SaveOrUpdate is used, unlike the other save
            // methods here.
            var entity = new UnidadeMedida
            {
                Sigla = contract.Sigla,
                Nome = contract.Nome
            };
            try
            {
                entity.SaveOrUpdate();
            }
            catch (Exception e)
            {

                Console.WriteLine(e);
                throw;
            }
        }
        public int ObterNovoOid()
        {
            // Delegates to the OID control repository, which supplies the new identifier.
            return ControlaOIDRepository.ObterNovoOID();
        }

        public string ObterUltimoCodigoCadastrado()
        {
            // Returns the last product code as a string; Salvar converts it to an integer and adds
            // one to form a new code.
            return Repository.PesquisarUltimoCodigo();
        }
    }
}
