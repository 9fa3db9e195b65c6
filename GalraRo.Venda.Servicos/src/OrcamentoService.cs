/*
 * Loads a quote and acts on it for each caller request. Most methods fetch the quote through the
 * entity's static Obter, either by session identifier string or by number with a read-only flag
 * (some overloads also take a salesperson password), then call one entity, item, rules or
 * repository method and project the result with Transform or TransformList. Lookups that need no
 * quote, such as sales statuses, delivery types and professionals, go straight to repositories
 * through the DomainBase, DomainBaseNoRules and DomainBaseRepository accessors. Some public
 * methods call others in this class: Criar reuses SalvarEndereco, SalvarCliente and
 * AtualizarFormaPagamentoOrcamento, and ReservarLote builds its answer through ObterLotesProduto,
 * so the quote is loaded again by identifier inside each of them. The private
 * RetornarInconsistencias turns a repository inconsistency list into the error, pending and
 * question flags used by Validar and ValidarSemPerguntas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo;
using Spring.Transaction.Interceptor;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Entidades.Transporte;
using GalraRo.Entidades.Vendedor;
using GalraRo.Entidades.Venda;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using GalraRo.Venda.Contratos.Orcamento;
using GalraRo.Venda.Contratos.Orcamento.Cliente;
using GalraRo.Venda.Contratos.Orcamento.Produto;
using TipoEntrega = GalraRo.Entidades.Venda.Orcamento.TipoEntrega;

namespace GalraRo.Venda.Servicos
{
    /// <summary>
    /// Application service for quotes. Almost every method loads the quote by its identifier,
    /// delegates the change to the entity and returns a projection of it, so the rules live in the
    /// entity, its rules and repositories rather than here.
    /// </summary>
    public class OrcamentoService : IOrcamentoService
    {
        #region Methods

        /// <summary>
        /// Returns the quote's items and totals after the products are added, so the caller gets
        /// recalculated totals.
        /// </summary>
        public ItensTotaisOrcamentoContract AdicionarItens(string identificadorOrcamento, IList<Produto.Contratos.ProdutoContract> produtos)
        {
            // The quote is looked up by its identifier string, and every later step in this method
            // acts on that same instance.
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The whole product list goes to the entity in one call; how each product becomes an
            // item, and how totals are recalculated, is decided there.
            orcamento.AdicionarItens(produtos);
            // The projection is taken after the add, so the contract carries the state the add
            // produced rather than the state on entry.
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
        
        /// <summary>
        /// Returns null rather than an empty list when the quote ends up with no items.
        /// </summary>
        public IList<ItemOrcamentoContract> AdicionarProdutosForaEstoque(string identificadorOrcamento, IList<Produto.Contratos.ProdutoForaEstoqueContract> produtos)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.AdicionarProdutosForaEstoque(produtos);
            // Items are read from the quote after the add, so the list holds every item on the
            // quote, not only the out-of-stock products just sent.
            IList<ItemOrcamento> itensOrcamento = orcamento.ItensOrcamento;
            // A null list and an empty list both end as null; only a list with at least one entry
            // is projected, giving one contract per item.
            return itensOrcamento != null && itensOrcamento.Any() ? itensOrcamento.TransformList<ItemOrcamentoContract>() : null;
        }

        public AdicionarProfissionaisContract AdicionarProfissionais(string identificadorOrcamento, IList<ProfissionalContract> profissionais)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The full list of professionals is handed to the entity at once; the response is then
            // projected from the quote into the contract for this operation.
            orcamento.AdicionarProfissionais(profissionais);
            return orcamento.Transform<AdicionarProfissionaisContract>();
        }

        public AdicionarVendedoresContract AdicionarVendedores(string identificadorOrcamento, IList<GalraRo.Vendedor.Contratos.VendedorContract> vendedores, string senhaVendedor)
        {
            Entidades.Venda.Orcamento.Orcamento orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The salesperson password is forwarded unchanged together with the list; whether and
            // how it is checked is left to the entity.
            orcamento.AdicionarVendedores(vendedores, senhaVendedor);
            return orcamento.Transform<AdicionarVendedoresContract>();
        }

        /// <summary>
        /// This and the other per-item methods below return null when the item identifier does not
        /// match an item on the quote. Otherwise they return the whole quote's items and totals,
        /// because an item change can alter the totals.
        /// </summary>
        public ItensTotaisOrcamentoContract AlterarPedidoCompraCliente(string identificadorOrcamento, int identificador, string numPedidoCompraCliente)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The item is found by its integer identifier within the loaded quote; on a miss the
            // method stops before anything on the quote is touched.
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // The change is made on the item, but the response below is projected from the whole
            // quote, not from the item.
            item.AlterarPedidoCompraCliente(numPedidoCompraCliente);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
        
        /// <summary>
        /// Runs inside FluentExecution. The passwords are optional and are forwarded unchanged to
        /// the entity.
        /// </summary>
        public AtualizaClienteOrcamentoContract AtualizaClienteOrcamento(string identificadorOrcamento, int codigoCliente, bool validarCliente, string senha = null, string senhaVendedorRelacionado = null)
        {
            // The lambda returns the entity while the generic argument names the contract, so
            // turning the quote into AtualizaClienteOrcamentoContract is done by the
            // FluentExecution wrapper, not here.
            return FluentExecution<AtualizaClienteOrcamentoContract>.Execute(() =>
            {
                var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
                // The same entity method is called by Criar with validation on and by
                // SalvarCliente with it off, in both cases without any password.
                orcamento.AtualizarCliente(codigoCliente,
                                          validarCliente,
                                          senha,
                                          senhaVendedorRelacionado);
                return orcamento;
            });
        }
        
        public AtualizarDadosOrcamentoContract AtualizarDadosOrcamento(OrcamentoContract orcamentoContract)
        {
            // The quote is found through the identifier carried inside the contract, and the whole
            // contract goes to the entity; Criar and LiberarPendenciasSalvar call the same entity
            // method with a contract that carries only a status.
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(orcamentoContract.IdentificadorOrcamento);
            orcamento.Atualizar(orcamentoContract);
            return orcamento.Transform<AtualizarDadosOrcamentoContract>();
        }

        public AtualizarEntregaContract AtualizarEntrega(AtualizarEntregaContract atualizarEntrega)
        {
            // The quote identifier and all the delivery values come from one contract, and that
            // contract type is also what the method returns.
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(atualizarEntrega.IdentificadorOrcamento);

            // The contract's TurnoEntrega is cast to the nullable TurnosEntrega enum before it
            // reaches the entity, so its value must map onto that enum.
            orcamento.AtualizarEntrega(
                atualizarEntrega.DataPrevisaoEntrega,
                atualizarEntrega.DataMarcadaEntrega,
                (TurnosEntrega?)atualizarEntrega.TurnoEntrega,
                atualizarEntrega.EntregaPosterior);

            // The response is a new projection taken from the quote after the change, not the
            // contract that came in.
            return orcamento.Transform<AtualizarEntregaContract>();
        }

        public AtualizarFormaPagamentoOrcamentoContract AtualizarFormaPagamentoOrcamento(string identificadorOrcamento, int codigoFormaPagamento, int? codigoTipoDocumento, bool validar)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // codigoTipoDocumento may be null, and validar decides whether the entity checks the
            // payment method; Criar always calls this method with validar set to true.
            orcamento.AtualizarFormaPagamento(codigoFormaPagamento, codigoTipoDocumento, validar);
            return orcamento.Transform<AtualizarFormaPagamentoOrcamentoContract>();
        }
        
        /// <summary>
        /// Loads by number with the flag ObterOrcamentoPorNumero names somenteLeitura set to true.
        /// Returns null when the repository finds nothing.
        /// </summary>
        public OrcamentoContract ConsultarOrcamento(int numeroOrcamento, string senhaVendedor)
        {
            // Unlike most methods here, the quote comes from the repository by number, together
            // with the salesperson password, rather than from the entity's Obter.
            var orcamento = DomainBase<Entidades.Venda.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.Obter(numeroOrcamento, true, senhaVendedor);
            return orcamento == null ? null : orcamento.Transform<OrcamentoContract>();
        }

        /// <summary>
        /// Builds a full quote in one call, in this order: customer, addresses, items, payment,
        /// status, discounts, carrier, freight, then validation and save. Later steps read totals
        /// and addresses set by earlier ones, so keep the order. Returns null when the entity gives
        /// no quote for the branch and salesperson.
        /// </summary>
        public OrcamentoContract Criar(CriarOrcamentoContract orcamentoContract)
        {
            // Creation needs only the branch Oid and the salesperson code; everything else in the
            // contract is applied afterwards, step by step, to this new quote.
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Criar(orcamentoContract.OidFilial, orcamentoContract.CodigoVendedor);
            
            if (orcamento != null)
            {
                // Declared before the try so that a failed search leaves it null and the check
                // below simply skips the match.
                PageMessage<Entidades.Cliente.Cliente> clientes = null;
                // Any failure in the customer search is swallowed, which leaves the list null. The
                // quote then goes on with the customer code the caller sent.
                try
                {
                    // The CPF/CNPJ is stripped of dots, dashes, underscores and slashes, so an
                    // input such as 123.456.789-00 is searched as 12345678900. A null CpfCnpj
                    // throws inside the try and is swallowed like any other failure.
                    clientes = DomainBase<Entidades.Cliente.Cliente, Repositorios.Cliente.IClienteRepository, Regras.Cliente.IClienteRules>.Repository.PesquisarClientes(new Cliente.Contratos.PesquisaClienteContract()
                    {
                        CpfCnpj = orcamentoContract.Cliente.CpfCnpj.Replace(".", string.Empty).Replace("-", string.Empty).Replace("_", string.Empty).Replace("/", string.Empty)
                    });
                }
                catch
                {
                }
                
                // When the search finds customers, the first match replaces whatever code the
                // caller supplied.
                if (clientes?.Entities != null && clientes.Entities.Any())
                    orcamentoContract.Cliente.Codigo = clientes.Entities.First().Codigo;

                // A code of 0 means no existing customer. Only a known customer is attached with
                // validation and has the contract's addresses saved first.
                if(orcamentoContract.Cliente.Codigo != 0)
                { 
                    // Validation is on for this attach, while the SalvarCliente call further down
                    // attaches the customer again without it.
                    orcamento.AtualizarCliente(orcamentoContract.Cliente.Codigo, true);
                    // Goes through the public SalvarEndereco, which loads the quote again by
                    // identifier before applying the contract's addresses.
                    this.SalvarEndereco(orcamento.IdentificadorOrcamento, orcamentoContract.Cliente.Enderecos);
                }
                // Runs for both new and existing customers. SalvarCliente creates a new customer
                // record when neither the quote nor the contract carries a code.
                SalvarCliente(orcamento.IdentificadorOrcamento, orcamentoContract.Cliente);

                // Products are optional; a null list skips this step and the quote is created
                // without items.
                if (orcamentoContract.Produtos != null)
                    orcamento.AdicionarItens(orcamentoContract.Produtos);

                // The customer's addresses are read before the contract's addresses are applied.
                // The defaults chosen below therefore come from this earlier list.
                var enderecosCliente = orcamento.ListarEnderecos();
                // The contract's addresses are applied as sent, before any default roles are
                // picked from the customer's earlier list.
                orcamento.AtualizarEnderecos(orcamentoContract.Cliente.Enderecos);

                // For each role, the first address that allows it is chosen and flagged, and the
                // three are applied again. One address may be added up to three times, each copy
                // with a single role flag set. If the list is empty, the contract's addresses stay
                // as applied.
                if(enderecosCliente != null && enderecosCliente.Any())
                {                
                    // Each role is picked on its own, so the same address can be chosen for
                    // delivery, billing and invoicing at once.
                    var enderecoEntrega = enderecosCliente.FirstOrDefault(e => e.PermitirEntrega);
                    var enderecoCobranca = enderecosCliente.FirstOrDefault(e => e.PermitirCobranca);
                    var enderecoFaturamento = enderecosCliente.FirstOrDefault(e => e.PermitirFaturamento);

                    // A role with no allowed address stays null here and is left out of the list
                    // built below.
                    var enderecoEntregaContract = enderecoEntrega != null ? enderecoEntrega.Transform<EnderecoContract>() : null;
                    var enderecoCobrancaContract = enderecoCobranca != null ? enderecoCobranca.Transform<EnderecoContract>() : null;
                    var enderecoFaturamentoContract = enderecoFaturamento != null ? enderecoFaturamento.Transform<EnderecoContract>() : null;
                    // Holds only the flagged picks, at most three entries, added in the order
                    // delivery, billing, invoicing.
                    var enderecos = new List<EnderecoContract>();

                    if (enderecoEntregaContract != null)
                    {
                        enderecoEntregaContract.Entrega = true;
                        enderecos.Add(enderecoEntregaContract);
                    }
                    if (enderecoCobrancaContract != null)
                    {
                        enderecoCobrancaContract.Cobranca = true;
                        enderecos.Add(enderecoCobrancaContract);
                    }
                    if (enderecoFaturamentoContract != null)
                    {
					    // Only the invoicing flag is set on this copy; the delivery and billing
					    // flags are set on their own copies above.
					    enderecoFaturamentoContract.Faturamento = true;
                        enderecos.Add(enderecoFaturamentoContract);
                    }

                    // This second call passes only the flagged defaults; how they combine with the
                    // addresses applied from the contract just before is decided by the entity.
                    orcamento.AtualizarEnderecos(enderecos);
                }

                // Goes through the public service method, which loads the quote again by
                // identifier and validates the payment method. It only runs when the caller sent a
                // payment method; the document type may stay null.
                if (orcamentoContract.CodigoFormaPagamento.HasValue)
                    this.AtualizarFormaPagamentoOrcamento(
                        orcamento.IdentificadorOrcamento,
                        orcamentoContract.CodigoFormaPagamento.Value,
                        orcamentoContract.CodigoTipoDocumento,
                        true);

                // Only the status is set here. A null status defaults to AguardandoFaturamento.
                orcamento.Atualizar(new OrcamentoContract()
                {
                    Situacao = orcamentoContract.Situacao == null ? GalraRo.Comum.SituacaoVenda.AguardandoFaturamento : orcamentoContract.Situacao
                });

                // Discounts are applied after items and payment so they act on the totals built so
                // far. Each value is applied only when the caller sent it; a missing value leaves
                // the default untouched.
                if (orcamentoContract.ValorDesconto.HasValue)
                    orcamento.DefinirValorDesconto(orcamentoContract.ValorDesconto);

                // The accumulated discount value is applied after the plain discount value and
                // before either percentage.
                if (orcamentoContract.ValorDescontoAcumulado.HasValue)
                    orcamento.DefinirValorDescontoAcumulado(orcamentoContract.ValorDescontoAcumulado);

                // Percentage discounts come after both value discounts, in the same
                // plain-then-accumulated order.
                if (orcamentoContract.PercentualDesconto.HasValue)
                    orcamento.DefinirPercentualDesconto(orcamentoContract.PercentualDesconto);

                if (orcamentoContract.PercentualDescontoAcumulado.HasValue)
                    orcamento.DefinirPercentualDescontoAcumulado(orcamentoContract.PercentualDescontoAcumulado);

                // The carrier is set before the freight value.
                if (orcamentoContract.Transportadora != null)
                    orcamento.DefinirTransportadora(orcamentoContract.Transportadora);

                // Only reached when HasValue is true, so reading Value here does not throw.
                if (orcamentoContract.ValorFrete.HasValue)
                    orcamento.DefinirValorFrete(orcamentoContract.ValorFrete.Value);

                // Validation with true runs before the save, so the saved quote carries the
                // inconsistencies found at creation.
                orcamento.Validar(true);
                // No check of the error or pending flags stands between validation and save here,
                // unlike LiberarPendenciasSalvar, which saves only when neither is set.
                orcamento.Salvar();
                // The projection is taken after the save, so the response reflects the saved
                // quote.
                return orcamento.Transform<OrcamentoContract>();
            }
            // Reached only when Criar gave no quote; the customer, item, payment and discount
            // steps are all skipped then.
            return null;
        }

        public ItensTotaisOrcamentoContract DefinirAdquirirQuantidadeTotalItemOrcamento(string identificadorOrcamento, int identificador, bool adquirirQuantidadeTotal)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // The flag is passed to the item unchanged; what acquiring the full quantity does to
            // stock or totals is the item's concern.
            item.DefinirAdquirirQuantidadeTotal(adquirirQuantidadeTotal);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
        
        public ItensTotaisOrcamentoContract DefinirAliquotaIPIItemOrcamento(string identificadorOrcamento, int identificador, double? aliquota)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // A null rate is forwarded to the item as it is, so clearing the IPI rate goes through
            // this same call.
            item.DefinirAliquotaIPI(aliquota);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
        
        public DefinirAutorizadoContract DefinirAutorizado(DefinirAutorizadoEntradaContract definirAutorizado)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(definirAutorizado.IdentificadorOrcamento);
            orcamento.DefinirAutorizado(definirAutorizado);
            return orcamento.Transform<DefinirAutorizadoContract>();            
        }
        
        public ItensTotaisOrcamentoContract DefinirDataMarcadaEntregaItemOrcamento(string identificadorOrcamento, int identificador, DateTime? dataMarcadaEntrega)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // A null date is forwarded unchanged, so this call can also clear the item's scheduled
            // delivery date.
            item.DefinirDataMarcadaEntrega(dataMarcadaEntrega);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public ItensTotaisOrcamentoContract DefinirDataPrevisaoEntregaItemOrcamento(string identificadorOrcamento, int identificador, DateTime? dataPrevisaoEntrega)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // The forecast date is set on the item alone; the quote-level dates are set through
            // AtualizarEntrega.
            item.DefinirDataPrevisaoEntrega(dataPrevisaoEntrega);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
        
        public ItensTotaisOrcamentoContract DefinirDescricaoProdutoForaEstoqueItemOrcamento(string identificadorOrcamento, int identificador, string descricao)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // This setter is for out-of-stock products; the regular product description is set by
            // DefinirDescricaoProdutoItemOrcamento below.
            item.DefinirDescricaoProdutoForaEstoque(descricao);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public ItensTotaisOrcamentoContract DefinirDescricaoProdutoItemOrcamento(string identificadorOrcamento, int identificador, string descricao)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // Same shape as the out-of-stock variant above, but calls the item's regular
            // description setter.
            item.DefinirDescricaoProduto(descricao);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// The amount arrives as a string and is passed to the entity unparsed.
        /// </summary>
        public ParcelasItensTotaisOrcamentoContract DefinirDespesasInclusas(string identificadorOrcamento, string valorDespesasInclusas)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirDespesasInclusas(valorDespesasInclusas);
            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        public ItensTotaisOrcamentoContract DefinirDespesasInclusasItemOrcamento(string identificadorOrcamento, int identificador, bool despesasInclusas)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // This is the per-item flag; the quote-level DefinirDespesasInclusas above takes an
            // amount as a string and returns installments as well.
            item.DefinirDespesasInclusas(despesasInclusas);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
        
        public ItensTotaisOrcamentoContract DefinirEntregaPosteriorItemOrcamento(string identificadorOrcamento, int identificador, bool entregaPosterior)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            item.DefinirEntregaPosterior(entregaPosterior);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
        
        public ItensTotaisOrcamentoContract DefinirFilialRetiradaItemOrcamento(string identificadorOrcamento, int identificador, string codigoFilialRetirada)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // The pickup branch is given by its code as a string and passed to the item unchanged.
            item.DefinirFilialRetirada(codigoFilialRetirada);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public ItensTotaisOrcamentoContract DefinirFilialTransferenciaItemOrcamento(string identificadorOrcamento, int identificador, string codigoFilialTransferencia)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // The transfer branch is given by code, like the pickup branch in the method above,
            // but goes to a different item setter.
            item.DefinirFilialTransferencia(codigoFilialTransferencia);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
        
        /// <summary>
        /// Returns the freight contract exactly as received. Any value the entity computes is not
        /// reflected in the response.
        /// </summary>
        public FreteContract DefinirFreteCarga(string identificadorOrcamento, FreteContract frete)
        {
            // The quote is loaded only to receive the freight; nothing is read back from it
            // afterwards.
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirFreteCarga(frete);
            return frete;
        }
        
        /// <summary>
        /// Returns null when the quote has no referrer after the change.
        /// </summary>
        public IndicadorOrcamentoContract DefinirIndicador(string identificadorOrcamento, IndicadorOrcamentoContract indicador)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirIndicador(indicador);
            // The referrer is read back from the quote after the change, not taken from the input
            // contract.
            var itemOrcamento = orcamento.Indicador;
            return itemOrcamento?.Transform<IndicadorOrcamentoContract>();
        }

        /// <summary>
        /// Delegates to the quote rules rather than the entity and returns nothing.
        /// </summary>
        public void DefinirPedidoCompraOrcamento(string identificadorOrcamento, string pedidoCompra)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The rules are reached through the static DomainBase accessor, with the loaded quote
            // as the first argument.
            Spring.Data.DomainBase<Entidades.Venda.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirPedidoCompraOrcamento(orcamento, pedidoCompra);
        }

        /// <summary>
        /// This and the other quote-level money setters return installments as well as items and
        /// totals, because discounts, freight, insurance and financial charges change the
        /// installments.
        /// </summary>
        public ParcelasItensTotaisOrcamentoContract DefinirPercentualDesconto(string identificadorOrcamento, double? percentualDesconto)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // A null percentage is forwarded to the entity unchanged.
            orcamento.DefinirPercentualDesconto(percentualDesconto);
            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        public ParcelasItensTotaisOrcamentoContract DefinirPercentualDescontoAcumulado(string identificadorOrcamento, double? percentualDescontoAcumulado)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The accumulated percentage is set apart from the plain percentage above; both may be
            // set on the same quote.
            orcamento.DefinirPercentualDescontoAcumulado(percentualDescontoAcumulado);
            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        public ParcelasItensTotaisOrcamentoContract DefinirPercentualSeguroEntrega(string identificadorOrcamento, double percentualSeguroEntrega)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The percentage here is a non-nullable double, while DefinirValorSeguroEntrega below
            // accepts null for the insurance amount.
            orcamento.DefinirPercentualSeguroEntrega(percentualSeguroEntrega);
            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        public ItensTotaisOrcamentoContract DefinirPrecoProdutoItemOrcamento(string identificadorOrcamento, int identificador, double? precoProduto)
        {            
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // A null price is forwarded to the item unchanged.
            item.DefinirPrecoProduto(precoProduto);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public ItensTotaisOrcamentoContract DefinirPrecoTintaItemOrcamento(DefinirPrecoTintaContract definirPrecoTinta)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(definirPrecoTinta.IdentificadorOrcamento);
            var item = orcamento.ObterItem(definirPrecoTinta.Identificador);
            if (item == null)
            {
                return null;
            }
            // Unlike the other per-item setters, the quote identifier, the item identifier and the
            // price all come from one contract.
            item.DefinirPrecoTinta(definirPrecoTinta.Preco);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
                
        public ItensTotaisOrcamentoContract DefinirQuantidadeItemOrcamento(string identificadorOrcamento, int identificador, double? quantidade)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // A null quantity is forwarded to the item as it is; how the item treats it is its own
            // concern.
            item.DefinirQuantidade(quantidade);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
        
        /// <summary>
        /// Returns the delivery-type contract exactly as received.
        /// </summary>
        public TipoEntregaOrcamentoContract DefinirTipoEntregaCargaItemOrcamento(string identificadorOrcamento, TipoEntregaOrcamentoContract tipoEntrega)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Unlike DefinirTipoEntregaItemOrcamento, no item is looked up here; the contract goes
            // to the quote as a whole.
            orcamento.DefinirTipoEntregaCargaItemOrcamento(tipoEntrega);
            return tipoEntrega;
        }
        
        public ItensTotaisOrcamentoContract DefinirTipoEntregaItemOrcamento(string identificadorOrcamento, int identificador, string codigoTipoEntrega)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // The delivery type is passed by its code string, not as an entity.
            item.DefinirTipoEntrega(codigoTipoEntrega);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
        
        public ItensTotaisOrcamentoContract DefinirTipoFaturamentoItemOrcamento(string identificadorOrcamento, int identificador, TiposFaturamentoItemOrcamento? tipoFaturamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // A null billing type is forwarded to the item unchanged.
            item.DefinirTipoFaturamento(tipoFaturamento);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public DefinirTransportadoraContract DefinirTransportadora(string identificadorOrcamento, TransportadoraOrcamentoContract transportadora)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Criar calls this same entity method, and does so before setting the freight value.
            orcamento.DefinirTransportadora(transportadora);
            return orcamento.Transform<DefinirTransportadoraContract>();
        }
        
        public ItensTotaisOrcamentoContract DefinirTurnoEntregaItemOrcamento(string identificadorOrcamento, int identificador, TurnosEntrega? turnoEntrega)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // A null shift is forwarded to the item unchanged.
            item.DefinirTurnoEntrega(turnoEntrega);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public ParcelasItensTotaisOrcamentoContract DefinirValorAcrescimoFinanceiro(string identificadorOrcamento, double valorAcrescimoFinanceiro)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The financial charge is a non-nullable double, so it cannot be cleared to null
            // through this method.
            orcamento.DefinirValorAcrescimoFinanceiro(valorAcrescimoFinanceiro);
            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        public ParcelasItensTotaisOrcamentoContract DefinirValorDesconto(string identificadorOrcamento, double? valorDesconto)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // A null discount value is forwarded to the entity unchanged.
            orcamento.DefinirValorDesconto(valorDesconto);
            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        public ParcelasItensTotaisOrcamentoContract DefinirValorDescontoAcumulado(string identificadorOrcamento, double? valorDescontoAcumulado)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Set apart from the plain discount value; Criar applies this one right after the
            // plain one.
            orcamento.DefinirValorDescontoAcumulado(valorDescontoAcumulado);
            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        public ParcelasItensTotaisOrcamentoContract DefinirValorFrete(string identificadorOrcamento, double valorFrete)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Freight is non-nullable here; Criar calls the same entity method only when its
            // contract carries a value.
            orcamento.DefinirValorFrete(valorFrete);
            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        public ItensTotaisOrcamentoContract DefinirValorIPIItemOrcamento(string identificadorOrcamento, int identificador, double valor)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // Unlike DefinirAliquotaIPIItemOrcamento, the IPI amount here is a non-nullable
            // double, so it cannot be cleared to null through this call.
            item.DefinirValorIPI(valor);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public ParcelasItensTotaisOrcamentoContract DefinirValorSeguroEntrega(
            string identificadorOrcamento,
            double? valorSeguroEntrega)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);

            // A null insurance amount is forwarded to the entity unchanged.
            orcamento.DefinirValorSeguroEntrega(
                valorSeguroEntrega);

            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        public ItensTotaisOrcamentoContract DefinirVendaSobEncomendaItemOrcamento(string identificadorOrcamento, int identificador, bool vendaSobEncomenda)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
            {
                return null;
            }
            // The flag goes to the item unchanged, and the whole quote's items and totals are
            // projected afterwards.
            item.DefinirVendaSobEncomenda(vendaSobEncomenda);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
        
        /// <summary>
        /// Returns only the new quote's identifier, not the quote itself.
        /// </summary>
        public DuplicarOrcamentoContract DuplicarOrcamento(int numero, string codigoVendedor)
        {
            // Duplication works from the quote number and salesperson code; no quote is loaded in
            // this service first.
            return new DuplicarOrcamentoContract
            {
                IdentificadorNovoOrcamento = Entidades.Venda.Orcamento.Orcamento.Duplicar(numero, codigoVendedor)
            };
        }

        public ItensTotaisOrcamentoContract EditarAmbienteItem(string identificadorOrcamento, int identificadorItem, string ambiente)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The item is picked by identifier inside the entity, so there is no null check here,
            // unlike the per-item setters above.
            orcamento.AtualizarAmbienteItem(identificadorItem, ambiente);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Returns null when the entity returns no item for the change.
        /// </summary>
        public ItemOrcamentoContract EditarItemOrcamento(string identificadorOrcamento, ItemOrcamentoContract item)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The updated item is taken from the entity's return value, not read again from the
            // quote.
            var item_ = orcamento.AtualizarItem(item);
            return item_?.Transform<ItemOrcamentoContract>();
        }

        /// <summary>
        /// Same lookup as ConsultarOrcamento, but with that flag set to false.
        /// </summary>
        public OrcamentoContract EditarOrcamento(int numeroOrcamento, string senhaVendedor)
        {
            var orcamento = DomainBase<
                Entidades.Venda.Orcamento.Orcamento,
                IOrcamentoRepository,
                IOrcamentoRules>.Repository.Obter(numeroOrcamento, false, senhaVendedor);
            // A missing quote gives null rather than an empty contract.
            return orcamento == null
                   ? null
                   : orcamento.Transform<OrcamentoContract>();
        }

        /// <summary>
        /// This overload loads by identifier and does not pass the salesperson password to the
        /// repository.
        /// </summary>
        public OrcamentoContract EditarOrcamento(string identificadorOrcamento, string senhaVendedor)
        {
            var orcamento = DomainBase<
                Entidades.Venda.Orcamento.Orcamento,
                IOrcamentoRepository,
                IOrcamentoRules>.Repository.Obter(identificadorOrcamento);
            // As in the number overload, a missing quote becomes null instead of an empty
            // contract.
            return orcamento == null
                   ? null
                   : orcamento.Transform<OrcamentoContract>();
        }

        public void ExcluirItemOrcamento(string identificadorOrcamento, ItemOrcamentoContract item)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Nothing is returned, so a caller that needs refreshed totals must request them;
            // ExcluirItensOrcamento below returns them.
            orcamento.ExcluirItem(item);
        }

        public ItensTotaisOrcamentoContract ExcluirItensOrcamento(string identificadorOrcamento, IList<ItemOrcamentoContract> itens)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The whole list goes to the entity in one call, and the items and totals are
            // projected after every removal.
            orcamento.ExcluirItens(itens);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public void FinalizaOrcamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Finishing returns nothing to the caller; any result is held on the quote.
            orcamento.Finalizar();
        }

        public void GerarParcelas(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Installments are generated on the quote without being returned; the quote-level
            // money setters return installments in their responses.
            orcamento.GerarParcelas();
        }

        /// <summary>
        /// Starts an empty quote for a branch and salesperson. Returns null when the entity creates
        /// none.
        /// </summary>
        public OrcamentoContract IniciarOrcamento(int oidFilial, string codigoVendedor)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Criar(oidFilial, codigoVendedor);
            // The null-conditional keeps a missing quote as null instead of throwing on Transform.
            return orcamento?.Transform<OrcamentoContract>();
        }
        
        public LiberarPendenciasOrcamentoContract LiberarPendencias(string identificadorOrcamento, string senhaLiberacaoPendencia, string motivoLiberacaoPendencia)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // This method only releases; LiberarPendenciasSalvar also resets the status, validates
            // and saves.
            orcamento.LiberarPendencias(senhaLiberacaoPendencia, motivoLiberacaoPendencia);
            return orcamento.Transform<LiberarPendenciasOrcamentoContract>();
        }
        
        /// <summary>
        /// Loads the quote by number with the same flag that ObterOrcamentoPorNumero names
        /// somenteLeitura set to false. It resets the status to AguardandoFaturamento, validates, releases
        /// pending approvals with the password and reason, and saves only if no errors or pending
        /// items remain.
        /// </summary>
        public LiberarPendenciasOrcamentoContract LiberarPendenciasSalvar(LiberarPendenciasSalvarOrcamentoContract contract)
        {
            // Declared before the try so the finally block can tell whether a quote was loaded.
            Entidades.Venda.Orcamento.Orcamento orcamento = null;
            try
            {
                // If this load throws, orcamento stays null and the finally block skips Sair.
                orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(contract.NumeroOrcamento, false, contract.SenhaVendedor);
                // The contract carries only the status, so no other header field is changed by
                // this update.
                orcamento.Atualizar(new OrcamentoContract()
                {
                    Situacao = GalraRo.Comum.SituacaoVenda.AguardandoFaturamento
                });
                // Validation must run before the release so the pending items exist to be released
                // and the error and pending flags are current.
                orcamento.Validar(false);
                // The password and reason come from the same contract that gave the quote number
                // and salesperson password.
                orcamento.LiberarPendencias(contract.SenhaLiberacaoPendencia, contract.MotivoLiberacaoPendencia);
                // Both flags are read after the release, so the save decision rests on the state
                // the release left behind.
                if (!orcamento.PossuiErros && !orcamento.PossuiPendencias)
                    orcamento.Salvar();
                // The contract is returned whether or not the save ran.
                return orcamento.Transform<LiberarPendenciasOrcamentoContract>();
            }
            finally
            {
                if (orcamento != null)
                {
                    // Runs on success and on any exception once the quote is loaded, so the quote
                    // is left at the end of every call that loaded it.
                    orcamento.Sair();
                }
            }
        }

        /// <summary>
        /// Lists buyers authorised for the quote's customer, paged by the filters.
        /// </summary>
        public PageMessage<AutorizadoContract> ListarAutorizados(
            FiltrosListarAutorizadosContract filtros)
        {            
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(filtros.IdentificadorOrcamento);
            
            // The repository receives the loaded quote together with the filters; the filters also
            // supplied the quote identifier.
            var autorizados = DomainBaseNoRules<Entidades.Venda.Orcamento.Autorizado, Repositorios.Venda.Orcamento.IAutorizadoRepository>.Repository.Listar(orcamento, filtros);
            // A null page stays null; otherwise the whole page is projected, paging data included.
            return autorizados == null ? null : autorizados.Transform<PageMessage<AutorizadoContract>>();
        }

        /// <summary>
        /// The address classifications offered depend on two parameters and, optionally, the
        /// customer's document number.
        /// </summary>
        public IList<ClassificacaoEnderecoContract> ListarClassificacoesEndereco(string numeroCpfCnpj = null)
        {
            // Classifications come from the address repository with no quote involved.
            var listaClass =
                DomainBase<Endereco, Repositorios.Comum.IEnderecoRepository, Regras.Comum.IEnderecoRules>.Repository.ListarClassificacoes();
            IList<ClassificacaoEnderecoContract> classificacoesEndereco =
                listaClass == null ? null : listaClass.ToList().TransformList<ClassificacaoEnderecoContract>();
            // When BLOQ_END_COB_ORCAMENTO is "S", classification 1065 is removed from the list.
            if (Parametro.Igual("BLOQ_END_COB_ORCAMENTO", "S"))
            {
                // Remove runs only when code 1065 is present, so First here always finds a match.
                if (classificacoesEndereco.Any(c => c.Codigo == 1065))
                    classificacoesEndereco.Remove(
                        classificacoesEndereco.First(c => c.Codigo == 1065));
            }

            // An empty or null document number gives no person type, so the second filter is
            // skipped.
            TipoPessoa? tipoPessoa = string.IsNullOrEmpty(numeroCpfCnpj) ? (TipoPessoa?)null : numeroCpfCnpj.ToTipoPessoa();
            // For individual customers with ORCAMENTO_ALTERACAO_ENDERECO_CLIENTE set to "S",
            // classifications 1068 and 1064 are removed.
            if (tipoPessoa.HasValue
                && tipoPessoa.Value == TipoPessoa.Fisica
                && Parametro.Igual("ORCAMENTO_ALTERACAO_ENDERECO_CLIENTE", "S")
                && classificacoesEndereco.Any(c => c.Codigo == 1064 || c.Codigo == 1068))
            {
                // Either code alone satisfies the guard above, so each removal is tried on its own
                // and the other lookup may find nothing.
                classificacoesEndereco.Remove(
                   classificacoesEndereco.FirstOrDefault(c => c.Codigo == 1068));
                classificacoesEndereco.Remove(
                   classificacoesEndereco.FirstOrDefault(c => c.Codigo == 1064));
            }
            // With both parameters off, this is the repository list unchanged, only converted to
            // contracts.
            return classificacoesEndereco;
        }

        public IList<string> ListarEmailsCliente(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The e-mails come from the quote's customer, not from the quote's addresses.
            return orcamento.Cliente.ListarEmails();
        }

        public IList<EnderecoContract> ListarEnderecos(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            IList<EnderecoOrcamento> enderecos = orcamento.ListarEnderecos();
            // A null list stays null; otherwise each address becomes one contract.
            return enderecos?.TransformList<EnderecoContract>();
        }

        public PageMessage<FreteContract> ListarFretes(
            FiltrosListarFretesContract filtros)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(filtros.IdentificadorOrcamento);
            // The repository gets the loaded quote and the filters, and returns a page.
            var fretes = DomainBaseNoRules<Frete, GalraRo.Repositorios.Venda.Orcamento.IFreteRepository>.Repository.Listar(orcamento, filtros);
            return fretes == null ? null : fretes.Transform<PageMessage<FreteContract>>();
        }

        public IList<InconsistenciaContract> ListarInconsistencias(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            IList<TipoInconsistencia> inconsistencias = orcamento.ListarInconsistencias();
            // Inconsistencies are grouped by type; SelectMany flattens them into one list, so a
            // type with two entries and one with three give five contracts and the grouping by
            // type is lost.
            return inconsistencias?.SelectMany(t => t.Inconsistencias).TransformList<InconsistenciaContract>();
        }
                
        public PageMessage<IndicadorContract> ListarIndicadores(FiltrosIndicadorContract filtros)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(filtros.IdentificadorOrcamento);

            // Referrers are listed through a repository with no rules, using the loaded quote and
            // the filters.
            var indicador = DomainBaseNoRules<Entidades.Cliente.Indicador, GalraRo.Repositorios.Venda.Orcamento.IIndicadorRepository>.Repository.Listar(orcamento, filtros);
            return indicador == null ? null : indicador.Transform<PageMessage<IndicadorContract>>();
        }
        
        public PageMessage<OrcamentoListaContract> ListarOrcamentos(FiltrosPesquisarOrcamentoContract filtros)
        {
            // No quote is loaded; the listing works from the filters alone and is typed against
            // OrcamentoLista.
            var orcamentos = DomainBase<Entidades.Venda.Orcamento.OrcamentoLista, Repositorios.Venda.Orcamento.IOrcamentoRepository, Regras.Venda.Orcamento.IOrcamentoRules>.Repository.ListarOrcamentos(filtros);
            return orcamentos == null ? null : orcamentos.Transform<PageMessage<OrcamentoListaContract>>();
        }
        
        /// <summary>
        /// Runs in a read-only transaction because it only lists data.
        /// </summary>
        [Transaction(ReadOnly = true)]
        public PageMessage<PedidoEmAbertoContract> ListarPedidosEmAberto(ListarPedidosEmAbertoContract filtros)
        {
            // Uses DomainBaseRepository, which takes only an entity and a repository type, unlike
            // the DomainBase calls that also name rules.
            var pedidos = DomainBaseRepository<Entidades.Venda.Pedido, GalraRo.Repositorios.Venda.Orcamento.IPedidoRepository>.Repository
                .ListarPedidosEmAberto(filtros);

            return pedidos == null ? null : pedidos.Transform<PageMessage<PedidoEmAbertoContract>>();
        }
        
        public PageMessage<GalraRo.Produto.Contratos.Lote.ProdutoControleLoteContract> ListarProdutosControleLote(GalraRo.Produto.Contratos.FiltrosListarProdutosControleLoteContract filtros)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(filtros.IdentificadorOrcamento);

            // The listing is done by the entity, which receives the filters; the quote identifier
            // inside them chose the quote.
            var produtos = orcamento.ListarProdutosControleLote(filtros);
            return produtos == null ? null : produtos.Transform<PageMessage<GalraRo.Produto.Contratos.Lote.ProdutoControleLoteContract>>();
        }

        public PageMessage<ProfissionalContract> ListarProfissionais(
            FiltrosListarProfissionaisContract filtros)
        {
            // No quote is loaded; professionals are listed by the filters alone.
            var profissional = DomainBaseNoRules<Profissional, GalraRo.Repositorios.Venda.Orcamento.IProfissionalRepository>.Repository.Listar(filtros);
            return profissional == null ? null : profissional.Transform<PageMessage<ProfissionalContract>>();
        }

        public IList<RoteiroEntregaContract> ListarRoteirosEntrega(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Delivery routes are listed for the loaded quote with no other filter.
            var roteiroEntregas = DomainBaseNoRules<RoteiroEntrega, GalraRo.Repositorios.Venda.Orcamento.IEntregaRepository>.Repository.Listar(orcamento);
            return roteiroEntregas?.TransformList<RoteiroEntregaContract>();
        }

        public IList<SituacaoOrcamentoContract> ListarSituacoesOrcamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The statuses depend on the loaded quote, which is passed to the repository.
            var situacoesOrcamento = DomainBase<Entidades.Venda.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarSituacoesOrcamento(orcamento);
            return situacoesOrcamento?.TransformList<SituacaoOrcamentoContract>();
        }
        
        public IList<SituacaoVendaContract> ListarSituacoesVenda()
        {
            // Sales statuses need no quote and no filter.
            var situacoesVenda = DomainBaseNoRules<Entidades.Venda.Orcamento.SituacaoVenda, IOrcamentoRepository>.Repository.ListarSituacoesVenda();            
            return situacoesVenda?.TransformList<SituacaoVendaContract>();
        }

        public IList<TipoEntregaContract> ListarTiposEntrega()
        {
            // No arguments: delivery types are not tied to a quote.
            var tipoEntregas = DomainBaseNoRules<TipoEntrega, GalraRo.Repositorios.Venda.Orcamento.ITipoEntregaRepository>.Repository.Listar();            
            return tipoEntregas?.TransformList<TipoEntregaContract>();
        }

        public PageMessage<TipoEntregaOrcamentoContract> ListarTiposEntregaOrcamento(FiltrosListarTiposEntregaContract filtros)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(filtros.IdentificadorOrcamento);
            // Delivery types for a quote are paged by the filters, which also carry the quote
            // identifier.
            var tipoEntregaOrcamentos = DomainBaseNoRules<TipoEntregaOrcamento, Repositorios.Venda.Orcamento.ITipoEntregaOrcamentoRepository>.Repository.Listar(orcamento, filtros);            
            return tipoEntregaOrcamentos == null ? null : tipoEntregaOrcamentos.Transform<PageMessage<TipoEntregaOrcamentoContract>>();
        }
        
        /// <summary>
        /// Runs in a read-only transaction. The literal "2" is passed to the listing together with
        /// the quote's branch Oid.
        /// </summary>
        [Transaction(ReadOnly = true)]
        public IList<TipoOperacaoContract> ListarTiposOperacaoOrcamento(string identificadorOrcamento)
        {
            Entidades.Venda.Orcamento.Orcamento orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The branch Oid is read from the loaded quote's Filial.
            IList<TipoOperacaoOrcamento> tiposOperacaoOrcamento = TipoOperacaoOrcamento.Listar("2", orcamento.Filial.Oid);
            return tiposOperacaoOrcamento?.TransformList<TipoOperacaoContract>();
        }

        public IList<TransportadoraContract> ListarTransportadoras(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Main carriers for the quote; redispatch carriers come from ListarRedespacho in the
            // next method.
            var transportadoras = DomainBaseNoRules<Entidades.Transporte.Transportadora, GalraRo.Repositorios.Venda.Orcamento.ITransportadoraOrcamentoRepository>.Repository.Listar(orcamento);
            return transportadoras?.TransformList<TransportadoraContract>();
        }
        
        public IList<TransportadoraContract> ListarTransportadorasRedespacho(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Same repository as the main carriers, but a separate redispatch listing.
            var transportadoras = DomainBaseNoRules<Transportadora, GalraRo.Repositorios.Venda.Orcamento.ITransportadoraOrcamentoRepository>.Repository.ListarRedespacho(orcamento);
            return transportadoras?.TransformList<TransportadoraContract>();
        }

        public PageMessage<GalraRo.Vendedor.Contratos.VendedorContract> ListarVendedores(GalraRo.Comum.Contratos.FiltrosListarVendedoresContract filtros)
        {
            // Salespeople are listed by the filters alone; no quote is loaded.
            var vendedores = DomainBase<Entidades.Vendedor.Vendedor, GalraRo.Repositorios.Vendedor.IVendedorRepository, GalraRo.Regras.Vendedor.IVendedorRules>.Repository.Listar(filtros);
            return vendedores == null ? null : vendedores.Transform<PageMessage<GalraRo.Vendedor.Contratos.VendedorContract>>();
        }

        public AutorizadoContract ObterAutorizado(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);

            // The authorised buyer is read from the quote; a null one gives a null contract.
            var autorizado = orcamento.ObterAutorizado();
            return autorizado == null ? null : autorizado.Transform<AutorizadoContract>();
        }

        public string ObterDAV(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            return orcamento.ObterDAV(orcamento);
        }

        /// <summary>
        /// The item is looked up by identifier and passed to the rules even if no match is found.
        /// </summary>
        public string ObterDescricaoTemporaria(string identificadorOrcamento, int itemOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(itemOrcamento);

            // The rules are reached through a DomainBase typed with ItemOrcamento and receive both
            // the quote and the item, which may be null.
            return DomainBase<ItemOrcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.ObterDescricaoTemporaria(orcamento, item);
        }
        
        /// <summary>
        /// Returns null when no item matches the identifier.
        /// </summary>
        public EncomendaItemOrcamentoContract ObterEncomendaItemOrcamento(string identificadorOrcamento, int identificador)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            // Encomenda is returned as the item holds it, with no Transform call, because it is
            // already of the contract type.
            return item?.Encomenda;
        }

        public EntregaContract ObterEntrega(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Delivery data is projected straight from the quote; no separate delivery object is
            // read.
            return orcamento.Transform<EntregaContract>();
        }

        /// <summary>
        /// Always returns a contract. Only its Itens is null when the repository returns nothing.
        /// </summary>
        public HistoricoOrcamentoContract ObterHistoricoOrcamento(PesquisaHistoricoOrcamentoContract pesquisa)
        {
            var historico = new HistoricoOrcamentoContract();
            // The contract is built first, so it exists even when the repository returns nothing.
            var historicoOrcamento = DomainBase<HistoricoOrcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarHistoricoOrcamento(pesquisa);
            historico.Itens = historicoOrcamento == null ? null : historicoOrcamento.Transform<PageMessage<ItemHistoricoOrcamentoContract>>();
            return historico;
        }

        public IndicadorOrcamentoContract ObterIndicador(string identificadorOrcamento, int? codigoIndicador)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // codigoIndicador may be null; what a null code looks up is decided by the entity.
            var itemOrcamento = orcamento.ObterIndicador(codigoIndicador);
            return itemOrcamento == null ? null : itemOrcamento.Transform<IndicadorOrcamentoContract>();
        }

        public EnviarEmailContract ObterInformacoesEnvioEmailCliente(
            string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // A null EmailCliente gives null instead of throwing on Transform.
            return orcamento.EmailCliente?.Transform<EnviarEmailContract>();
        }

        /// <summary>
        /// Loads by order number with the flag set to true. Returns null when the quote has no
        /// customer e-mail data.
        /// </summary>
        public EnviarEmailContract ObterInformacoesEnvioEmailCliente(int numeroPedido)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(numeroPedido, true);
            return orcamento.EmailCliente?.Transform<EnviarEmailContract>();
        }

        public IList<ItemOrcamentoContract> ObterItensOrcamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            IList<ItemOrcamento> itens = orcamento.ItensOrcamento;
            // A null item list stays null; an empty one becomes an empty list of contracts.
            return itens?.TransformList<ItemOrcamentoContract>();
        }
        
        /// <summary>
        /// Returns the lots for one item, looked up by its item object code. Returns null when no
        /// item matches.
        /// </summary>
        public LotesProdutoContract ObterLotesProduto(FiltrosListarLotesProdutoContract filtros)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(filtros.IdentificadorOrcamento);
            // Items are matched by item object code here, not by the integer identifier the
            // per-item setters use.
            var item = orcamento.ObterItemOrcamentoPorCodigoObjetoItem(filtros.CodigoObjetoItemOrcamento);

            if (item == null)
            {
                return null;
            }
            // The contract expects a list of items, so the single matched item is wrapped in one.
            var itensOrcamento = new List<ItemOrcamento>();
            itensOrcamento.Add(item);
            // Lots are listed for the quote and the filters; the matched item itself is not passed
            // to the repository.
            var lotesProduto = LoteProdutoOrcamento.Repository.Listar(orcamento, filtros);
            // Lots are sorted by internal lot number only when at least one lot was returned.
            if (lotesProduto != null && lotesProduto.Entities.Count() > 0)
                lotesProduto.Entities = lotesProduto.Entities.OrderBy(i => i.LoteInterno);
            // QuantidadeReservada is asked of the quote by the filter's item object code, while
            // the other item fields come from the matched item.
            return new LotesProdutoContract
            {
                CodigoObjetoItemOrcamento = item.Identificador,
                CodigoProduto = item.CodigoProduto,
                DescricaoProduto = item.DescricaoProduto,
                QuantidadePedida = item.Quantidade,
                QuantidadeReservada = orcamento.ObterQuantidadeReservadaLoteProduto(filtros.CodigoObjetoItemOrcamento),
                Lotes = lotesProduto == null ? null : lotesProduto.Transform<PageMessage<LoteProdutoContract>>(),
                ItensOrcamento = itensOrcamento == null ? null : itensOrcamento.TransformList<ItemOrcamentoContract>()
            };
        }

        public MarkupContract ObterMarkup(string identificadorOrcamento, string senha)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The password goes to the entity, and a null markup gives a null contract.
            var orcamentoMarkup = orcamento.ObterMarkup(senha);
            return orcamentoMarkup == null ? null : orcamentoMarkup.Transform<MarkupContract>();
        }

        /// <summary>
        /// The int is treated as a quote number and loaded with the flag set to true. The string
        /// overload loads by the session identifier instead.
        /// </summary>
        public MarkupContract ObterMarkup(int identificadorOrcamento, string senha)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento, true);
            // A null markup gives a null contract, as in the string overload.
            var orcamentoMarkup = orcamento.ObterMarkup(senha);
            return orcamentoMarkup == null ? null : orcamentoMarkup.Transform<MarkupContract>();
        }

        public OrcamentoContract ObterOrcamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // No null check: the projection is taken straight from the loaded quote.
            return orcamento.Transform<OrcamentoContract>();
        }
        
        public OrcamentoImpressaoContract ObterOrcamentoImpressao(int numeroOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(numeroOrcamento, true);
            // Loaded with the flag set to true, and a missing quote gives null.
            return orcamento == null ? null : orcamento.Transform<OrcamentoImpressaoContract>();
        }

        /// <summary>
        /// somenteLeitura defaults to true, so callers must ask explicitly to load the quote for
        /// editing.
        /// </summary>
        public OrcamentoContract ObterOrcamentoPorNumero(int numeroOrcamento, bool somenteLeitura = true)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(numeroOrcamento, somenteLeitura);
            return orcamento == null ? null : orcamento.Transform<OrcamentoContract>();
        }

        public string ObterPedidoCompraCliente(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The customer's purchase order is read through the rules with the quote as argument,
            // not from a quote property.
            return Spring.Data.DomainBase<Entidades.Venda.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.ObterPedidoCompraCliente(orcamento);
        }
        
        public ResumoOrcamentoContract ObterResumoOrcamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The summary is projected straight from the quote.
            return orcamento.Transform<ResumoOrcamentoContract>();
        }

        public TotaisOrcamentoContract ObterTotaisOrcamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The totals are projected from the quote as it stands, with no recalculation called
            // here.
            return orcamento.Transform<TotaisOrcamentoContract>();
        }

        public TransportadoraOrcamentoContract ObterTransportadora(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var transportadora = orcamento.ObterTransportadora();
            // A null carrier from the entity gives a null contract.
            return transportadora == null ? null : transportadora.Transform<TransportadoraOrcamentoContract>();
        }

        public void RemoverAutorizado(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Removing the authorised buyer returns nothing.
            orcamento.RemoverAutorizado();
        }

        public AtualizaClienteOrcamentoContract RemoverCliente(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The response is projected from the quote after removal, so it shows the quote
            // without a customer.
            orcamento.RemoverCliente();
            return orcamento.Transform<AtualizaClienteOrcamentoContract>();
        }

        public TotaisOrcamentoContract RemoverFormaPagamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Totals are returned because removing the payment method can change them.
            orcamento.RemoverFormaPagamento();
            return orcamento.Transform<TotaisOrcamentoContract>();
        }

        public void RemoverIndicador(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // Removing the referrer returns nothing; DefinirIndicador returns null when none is
            // left.
            orcamento.RemoverIndicador();
        }

        public RemoverPlanoPagamentoContract RemoverPlanoPagamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The projection after removal reflects the quote without a payment plan.
            orcamento.RemoverPlanoPagamento();
            return orcamento.Transform<RemoverPlanoPagamentoContract>();
        }

        public RemoverProfissionaisContract RemoverProfissionais(string identificadorOrcamento, IList<ProfissionalContract> profissionais)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The list names which professionals to remove; the entity matches them.
            orcamento.RemoverProfissionais(profissionais);
            return orcamento.Transform<RemoverProfissionaisContract>();
        }

        public RemoverVendedoresContract RemoverVendedores(string identificadorOrcamento, IList<GalraRo.Vendedor.Contratos.VendedorContract> vendedores, string senhaVendedor)
        {
            Entidades.Venda.Orcamento.Orcamento orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // As when adding salespeople, the password goes to the entity with the list.
            orcamento.RemoverVendedores(vendedores, senhaVendedor);
            return orcamento.Transform<RemoverVendedoresContract>();
        }

        /// <summary>
        /// After reserving, the response is rebuilt through ObterLotesProduto, so the caller sees
        /// the updated lots and reserved quantity rather than the single lot returned.
        /// </summary>
        public LotesProdutoContract ReservarLote(string identificadorOrcamento, LoteProdutoContract lote)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            LoteProduto loteProduto = orcamento.ReservarLote(lote);
            // Only the quote identifier and the lot's item object code are set on the new filter;
            // every other filter value stays at its default.
            return ObterLotesProduto(new FiltrosListarLotesProdutoContract
            {
                IdentificadorOrcamento = identificadorOrcamento,
                CodigoObjetoItemOrcamento = lote.CodigoObjetoItemOrcamento
            });
        }

        public void Sair(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // LiberarPendenciasSalvar calls the same entity method in its finally block.
            orcamento.Sair();
        }

        /// <summary>
        /// Chooses the customer in this order: the one already on the quote if its code is not 0,
        /// otherwise the one loaded by the contract's code, otherwise a new customer. It saves the
        /// contract data into it, then attaches it to the quote without validation and refreshes
        /// the addresses.
        /// </summary>
        public Cliente.Contratos.ClienteContract SalvarCliente(string identificadorOrcamento, Cliente.Contratos.ClienteContract clienteContract)
        {
            // Loaded outside the try so the catch block can use the quote.
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            try
            {
                // Worked case: a quote whose customer has code 0 and a contract with code 42 loads
                // customer 42 through ClienteOrcamento; if both codes are 0, a new empty customer
                // is used.
                var cliente = orcamento.Cliente != null && orcamento.Cliente.Codigo != 0 ? orcamento.Cliente :
                        clienteContract.Codigo != 0 ? ClienteOrcamento.Repository.ObterCliente(clienteContract.Codigo) : new Entidades.Cliente.Cliente();

                // The contract data is saved into whichever customer was chosen, including the one
                // already on the quote.
                cliente.Salvar(clienteContract);
                // The code is read after the save, so a code assigned by the save is the one
                // attached.
                orcamento.AtualizarCliente(cliente.Codigo, false);
                // The parameterless overload is called, unlike SalvarEndereco, which passes a list
                // of addresses.
                orcamento.AtualizarEnderecos();
                // The response is projected from the quote's customer after the attach, not from
                // the local variable.
                return orcamento.Cliente.Transform<Cliente.Contratos.ClienteContract>();
            }
            catch
            {
                // On any failure the quote's customer is read again, then the exception is
                // rethrown with its original stack.
                orcamento.ObterCliente();
                throw;
            }
        }

        public SalvarEnderecoOrcamentoContract SalvarEndereco(string identificadorOrcamento, IList<EnderecoContract> enderecos)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The list goes to the entity as sent, and the response is projected after the update.
            orcamento.AtualizarEnderecos(enderecos);
            return orcamento.Transform<SalvarEnderecoOrcamentoContract>();
        }

        /// <summary>
        /// Applies the caller's answers to the quote's questions before saving, so answered
        /// questions are on the quote when it is saved.
        /// </summary>
        public OrcamentoContract SalvarOrcamento(OrcamentoContract orcamentoContract)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(orcamentoContract.IdentificadorOrcamento);
            // The answers come in the contract's Inconsistencias list.
            orcamento.ResponderPerguntas(orcamentoContract.Inconsistencias);
            orcamento.Salvar();
            // The response is projected after the save.
            return orcamento.Transform<OrcamentoContract>();
        }
        
        public SalvarProfissionaisContract SalvarProfissionais(string identificadorOrcamento, IList<ProfissionalContract> profissionais)
        {            
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The list goes to the entity as a whole, and the response is projected afterwards.
            orcamento.SalvarProfissionais(profissionais);
            return orcamento.Transform<SalvarProfissionaisContract>();
        }
        
        /// <summary>
        /// Returns null when no item matches the item object code. The simulated price and discount
        /// are computed for display only and are not applied by this method.
        /// </summary>
        public SimularDescontoItemOrcamentoContract SimularDescontoItemOrcamento(SimularDescontoItemOrcamentoContract simularDesconto)
        {            
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(simularDesconto.IdentificadorOrcamento);
            ItemOrcamento itemOrcamento = orcamento.ObterItemOrcamentoPorCodigoObjetoItem(simularDesconto.CodigoObjetoItem);
            // The item builds the returned contract itself, so no Transform call is needed.
            return itemOrcamento?.SimularDesconto(simularDesconto.Preco, simularDesconto.PercentualDesconto);
        }

        public ValidarOrcamentoContract Validar(int numeroOrcamento, string senhaVendedor)
        {            
            // An empty type filter is passed here, while ValidarSemPerguntas passes an explicit
            // list of types.
            var inconsistencias = DomainBase<Entidades.Venda.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarInconsistencias(numeroOrcamento, senhaVendedor, string.Empty);
            // Validar and ValidarSemPerguntas share RetornarInconsistencias to turn the list into
            // flags.
            return RetornarInconsistencias(inconsistencias);
        }
        /// <summary>
        /// Turns an inconsistency list into flags. Any error entry with at least one inconsistency
        /// counts, authorised or not. Pending items and questions count only while at least one of
        /// their inconsistencies is not authorised. A null list gives null inconsistencies and all
        /// flags false.
        /// </summary>
        private static ValidarOrcamentoContract RetornarInconsistencias(IList<TipoInconsistencia> inconsistencias)
        {
            // For example, one Pendencia whose two inconsistencies are both authorised plus one
            // Erro with one authorised inconsistency gives PossuiPendencias false and PossuiErros
            // true.
            return new ValidarOrcamentoContract()
            {
                Inconsistencias = inconsistencias != null ? inconsistencias.TransformList<TipoInconsistenciaContract>() : null,
                PossuiErros = inconsistencias != null ? inconsistencias.Any(i => (i.Tipo == TipoInconsistenciaOrcamento.Erro) && (i.Inconsistencias != null && i.Inconsistencias.Any())) : false,
                PossuiPendencias = inconsistencias != null ? inconsistencias.Any(i => (i.Tipo == TipoInconsistenciaOrcamento.Pendencia) && (i.Inconsistencias != null && i.Inconsistencias.Any(a => !a.Autorizado))) : false,
                PossuiPerguntas = inconsistencias != null ? inconsistencias.Any(i => (i.Tipo == TipoInconsistenciaOrcamento.Pergunta) && (i.Inconsistencias !=null && i.Inconsistencias.Any(a => !a.Autorizado))) : false
            };
        }

        /// <summary>
        /// Validation with false refreshes the quote's inconsistencies, and the returned contract
        /// is projected from the quote. Unlike Validar, the inconsistencies are not read straight
        /// from the repository.
        /// </summary>
        public ValidarOrcamentoContract ValidarOrcamento(int numero, string senhaVendedor)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(numero, false, senhaVendedor);
            orcamento.Validar(false);
            // The flags in the response come from the quote after validation, not from the helper
            // used by Validar.
            return orcamento.Transform<ValidarOrcamentoContract>();
        }

        public ValidarOrcamentoContract ValidarOrcamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The identifier overload loads the quote by its session identifier and validates the
            // same way.
            orcamento.Validar(false);
            return orcamento.Transform<ValidarOrcamentoContract>();
        }

        public ValidarOrcamentoContract ValidarSemPerguntas(int numeroOrcamento, string senhaVendedor)
        {
            // The filter is the enum names joined by commas, in the form
            // "Pendencia,Erro,Validacao". Questions are not in the list, so PossuiPerguntas only
            // becomes true if the repository returns them anyway.
            var inconsistencias =
                DomainBase<Entidades.Venda.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository
                   .ListarInconsistencias(numeroOrcamento, senhaVendedor, string.Format("{0},{1},{2}",
                       TipoInconsistenciaOrcamento.Pendencia,
                       TipoInconsistenciaOrcamento.Erro,
                       TipoInconsistenciaOrcamento.Validacao));
            // Goes through the same helper as Validar, so the flags follow the same rules.
            return RetornarInconsistencias(inconsistencias);
        }

        /// <summary>
        /// With no quote identifier there is no quote to check, so the change is allowed.
        /// </summary>
        public bool VendedorPermitidoAlterarVendedorRelacionadoCliente(string codigoVendedor, string identificadorOrcamento)
        {
            if (string.IsNullOrEmpty(identificadorOrcamento))
            {
                return true;
            }
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // The check itself is done by the entity with the salesperson code.
            return orcamento.VendedorPermitidoAlterarVendedorRelacionadoCliente(codigoVendedor);
        }
        
        /// <summary>
        /// Lists the order's items that are pending stock, by order number. Returns null when the
        /// repository returns none.
        /// </summary>
        public IList<ItemOrcamentoContract> ObterItensPendenteOrcamento(int numeroOrcamento)
        {
            // The number is passed to the item-order repository; the items are ItemPedido and are
            // projected to the quote item contract.
            IList<ItemPedido> itensPendente = DomainBaseRepository<Entidades.Venda.ItemPedido, IItemPedidoRepository>.Repository.ListarItensPendenteEstoque(
                numeroOrcamento);
                        
            return itensPendente == null
                   ? null
                   : itensPendente.TransformList<ItemOrcamentoContract>();
        }        
        #endregion
    }
}
