/*
 * Exposes budget operations as a service over the Orcamento aggregate. Almost every method loads
 * the budget with the static Orcamento.Obter by its string identifier, calls one entity or item
 * method, and returns a contract made by Transform from the budget after that call, so each reply
 * shows the state after the change. Item-level edits find the item with ObterItem and return null,
 * changing nothing, when it is missing. Lists and searches go through static repositories on
 * DomainBase or DomainBaseNoRules, and a null result is passed back as null. Criar chains many of
 * these steps in a fixed order to build a complete budget in one call.
 */
using System;
using GalraRo.Core;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Comum.Enum;
using GalraRo.Orcamento.Comum.Pesquisa;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Comum.Pesquisa.Orcamento;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using GalraRo.Spring.Data;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Dominio.Regras;
using GalraRo.Orcamento.Comum.Pesquisa.Cliente;
using GalraRo.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Clientes;
using GalraRo.Orcamento.Comum.Contratos.Cliente;
using GalraRo.Orcamento.Comum.Enum;

namespace GalraRo.Orcamento.Dominio.Servicos
{
    /// <summary>
    /// Keeps no fields. Each call reaches entities and repositories only through static members,
    /// and some public methods call others of this class: Criar uses SalvarCliente and
    /// AtualizarFormaPagamentoOrcamento, and ReservarLote uses ObterLotesProduto.
    /// </summary>
    [Serializable]
    public class OrcamentoService : IOrcamentoService
    {
        /// <summary>
        /// Links the customer with this code to the budget and returns the customer-update contract
        /// built afterwards. The loaded budget is used without a null check, so the identifier must
        /// name a budget that Obter can return. Whether a zero or unknown code is accepted is left
        /// to AtualizarCliente.
        /// </summary>
        public AtualizaClienteOrcamentoContract AtualizaClienteOrcamento(string identificadorOrcamento, int codigoCliente)
        {
            Entidades.Orcamento.Orcamento orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.AtualizarCliente(codigoCliente);
            return orcamento.Transform<AtualizaClienteOrcamentoContract>();
        }

        /// <summary>
        /// Counterpart of AtualizaClienteOrcamento: it detaches the customer and replies with the
        /// same contract type, built from the budget after the removal.
        /// </summary>
        public AtualizaClienteOrcamentoContract RemoverCliente(string identificadorOrcamento)
        {
            Entidades.Orcamento.Orcamento orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.RemoverCliente();
            return orcamento.Transform<AtualizaClienteOrcamentoContract>();
        }

        /// <summary>
        /// Lists the payment forms the entity offers for this budget. A null list stays null and
        /// does not become an empty list.
        /// </summary>
        public System.Collections.Generic.IList<Comum.Contratos.Orcamento.FormaPagamentoContract> ListarFormasPagamento(string identificadorOrcamento)
        {
            var formas = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ListarFormasPagamento();
            return formas == null ? null : formas.TransformList<Comum.Contratos.Orcamento.FormaPagamentoContract>();
        }

        /// <summary>
        /// Returns the payment form currently held by the budget. When the entity returns none, the
        /// reply is null rather than an empty contract.
        /// </summary>
        public Comum.Contratos.Orcamento.FormaPagamentoContract ObterFormaPagamento(string identificadorOrcamento)
        {
            var forma = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ObterFormaPagamento();
            return forma == null ? null : forma.Transform<Comum.Contratos.Orcamento.FormaPagamentoContract>();
        }


        /// <summary>
        /// Paged history search. The search contract carries its own filters and paging, so no
        /// budget is loaded here.
        /// </summary>
        public PageMessage<HistoricoOrcamentoContract> ListarHistoricoOrcamento(PesquisaHistoricoOrcamentoContract pesquisa)
        {
            // DomainBase is typed on HistoricoOrcamento, but the repository is the shared
            // IOrcamentoRepository, which also serves ListarOrcamentos and other budget queries in
            // this class.
            var historicos = DomainBase<HistoricoOrcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.
                ListarHistoricoOrcamento(pesquisa);
            return historicos == null ? null : historicos.Transform<PageMessage<HistoricoOrcamentoContract>>();
        }

        /// <summary>
        /// Builds the temporary description of one item by handing both the budget and the item to
        /// the item rules. Whatever ObterItem returned, null included, goes to the rules unchanged,
        /// because this method has none of the null guards used by the Definir...ItemOrcamento
        /// methods.
        /// </summary>
        public string ObterDescricaoTemporaria(string identificadorOrcamento, int itemOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(itemOrcamento);
            return DomainBase<ItemOrcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.ObterDescricaoTemporaria(orcamento, item);
        }

        /// <summary>
        /// Adds stock products through the entity and replies with the items-and-totals contract
        /// built after the addition, so new items and totals come back together.
        /// </summary>
        public ItensTotaisOrcamentoContract AdicionarItens(string identificadorOrcamento, IList<GalraRo.Orcamento.Comum.Contratos.ProdutoContract> produtos)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.AdicionarItens(produtos);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Unlike AdicionarItens, this replies with the item list only. The list holds every item
        /// of the budget after the call, not only the ones just added.
        /// </summary>
        public IList<ItemOrcamentoContract> AdicionarProdutosForaEstoque(string identificadorOrcamento,
            IList<ProdutoForaEstoqueContract> produtos)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.AdicionarProdutosForaEstoque(produtos);
            var itens = orcamento.ItensOrcamento;
            // Any() is false for an empty list, so a budget with zero items gives null, exactly as
            // a null list does.
            return (itens == null || !itens.Any()) ? null : itens.TransformList<ItemOrcamentoContract>();
        }

        /// <summary>
        /// The contract carries the item's new values. AtualizarItem returns the item it updated,
        /// or null, and null is passed back as null.
        /// </summary>
        public ItemOrcamentoContract EditarItemOrcamento(string identificadorOrcamento, ItemOrcamentoContract item)
        {
            var it = (Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).AtualizarItem(item));
            return it == null ? null : it.Transform<ItemOrcamentoContract>();
        }


        /// <summary>
        /// Returns nothing, so a caller that needs the new totals must ask again, for example with
        /// ObterTotaisOrcamento or ObterItensOrcamento.
        /// </summary>
        public void ExcluirItemOrcamento(string identificadorOrcamento, ItemOrcamentoContract item)
        {
            Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ExcluirItem(item);
        }

        /// <summary>
        /// No entity method is called; the loaded budget is only transformed into its summary
        /// shape.
        /// </summary>
        public ResumoOrcamentoContract ObterResumoOrcamento(string identificadorOrcamento)
        {
            return Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).Transform<ResumoOrcamentoContract>();
        }

        /// <summary>
        /// Items come from the entity's ObterItensOrcamento; a null list is passed back as null.
        /// </summary>
        public IList<ItemOrcamentoContract> ObterItensOrcamento(string identificadorOrcamento)
        {
            var itens = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ObterItensOrcamento();
            return itens == null ? null : itens.TransformList<ItemOrcamentoContract>();
        }

        /// <summary>
        /// Sets the environment text of one item. There is no ObterItem check here, so how an
        /// unknown item identifier is handled is left to AtualizarAmbienteItem.
        /// </summary>
        public ItensTotaisOrcamentoContract EditarAmbienteItem(string identificadorOrcamento, int identificadorItem, string ambiente)
        {
           var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
           orcamento.AtualizarAmbienteItem(identificadorItem, ambiente);
           return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Returns the item's Encomenda value as it is, with no Transform, since it is already the
        /// contract type. The null-conditional operator yields null when ObterItem finds no item.
        /// </summary>
        public EncomendaItemOrcamentoContract ObterEncomendaItemOrcamento(string identificadorOrcamento, int identificador)
        {
            return Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ObterItem(identificador)?.Encomenda;
        }

        /// <summary>
        /// Builds a whole budget in one call: create, resolve the customer, add products, assign
        /// addresses by role, set payment form, status, discounts and freight, then validate and
        /// save. It returns null only when the entity's Criar gives no budget. Later steps have no
        /// null guards and need the contract's Cliente to be set.
        /// </summary>
        public OrcamentoContract Criar(CriarOrcamentoContract orcamentoContract)
        {
            // The new budget belongs to the given branch and seller. Its IdentificadorOrcamento is
            // what SalvarCliente and AtualizarFormaPagamentoOrcamento use below to load it again.
            var orcamento = Entidades.Orcamento.Orcamento.Criar(orcamentoContract.OidFilial, orcamentoContract.CodigoVendedor);

            if (orcamento == null)
                return null;

            PageMessage<Entidades.Clientes.Cliente> clientesDuplicados = null;

            // Any exception from the search, including the NullReferenceException a null CpfCnpj
            // would raise, is caught and discarded. clientesDuplicados then stays null and
            // creation goes on as if no customer matched.
            try
            {
                // Searches existing customers by document number after removing '.', '-', '_' and
                // '/'. Example: 123.456.789-01 becomes 12345678901, and 12.345.678/0001-90 becomes
                // 12345678000190.
                clientesDuplicados = DomainBase<Entidades.Clientes.Cliente, IClienteRepository, IClienteRules>.Repository.PesquisarClientes(new PesquisaClienteContract() { CpfCnpj = orcamentoContract.Cliente.CpfCnpj.Replace(".", string.Empty).Replace("-", string.Empty).Replace("_", string.Empty).Replace("/", string.Empty) });
            }
            catch
            {

            }

            // When at least one customer matches, the first one's code is written into the
            // incoming contract. This changes the caller's object and makes the next branch link
            // that customer instead of creating another with the same document.
            if (clientesDuplicados?.Entities != null && clientesDuplicados.Entities.Any())
            {
                orcamentoContract.Cliente.Codigo = clientesDuplicados.Entities.First().Codigo;
            }

            // A nonzero code, given by the caller or found above, is linked directly. Code zero
            // means no known customer, so SalvarCliente creates one from the contract, links it
            // and refreshes the addresses.
            if (orcamentoContract.Cliente.Codigo != 0)
            {
                orcamento.AtualizarCliente(orcamentoContract.Cliente.Codigo);
            }
            else
            {
                SalvarCliente(orcamento.IdentificadorOrcamento, orcamentoContract.Cliente);
            }

            // Products are optional: a null list skips the step, while an empty list is still
            // passed to AdicionarItens.
            if (orcamentoContract.Produtos != null)
                orcamento.AdicionarItens(orcamentoContract.Produtos);

            // Addresses are read only after the customer step, so any addresses that step attached
            // through SalvarCliente are included.
            var enderecos = orcamento.ListarEnderecos();

            if (enderecos != null && enderecos.Any())
            {
                // For each role the first address allowing it wins. One address may win several
                // roles; each role is transformed separately and flagged only for its own role.
                // Example: address A allows delivery and billing, B allows invoicing only, giving
                // A with Entrega, A with Cobranca, and B with Faturamento.
                var endereco = enderecos.FirstOrDefault(e => e.PermitirEntrega);
                var enderecoCobranca = enderecos.FirstOrDefault(e => e.PermitirCobranca);
                var enderecoFaturamento = enderecos.FirstOrDefault(e => e.PermitirFaturamento);

                var enderecoContract = endereco == null ? null : endereco.Transform<EnderecoContract>();
                var enderecoCobrancaContract = enderecoCobranca == null ? null : enderecoCobranca.Transform<EnderecoContract>();
                var enderecoFaturamentoContract = enderecoFaturamento == null ? null : enderecoFaturamento.Transform<EnderecoContract>();

                if (enderecoContract != null)
                    enderecoContract.Entrega = true;
                if (enderecoCobrancaContract != null)
                    enderecoCobrancaContract.Cobranca = true;
                if (enderecoFaturamentoContract != null)
                    enderecoFaturamentoContract.Faturamento = true;
                
                // The list always has three entries in the order delivery, billing, invoicing, and
                // an entry is null when no address allows that role.
                orcamento.AtualizarEnderecos(new List<EnderecoContract>() { enderecoContract, enderecoCobrancaContract, enderecoFaturamentoContract });
            }

            // Goes through the public method, which loads the budget again by identifier. The
            // document type code may be null.
            if (orcamentoContract.CodigoFormaPagamento.HasValue)
            {
                AtualizarFormaPagamentoOrcamento(orcamento.IdentificadorOrcamento,
                    orcamentoContract.CodigoFormaPagamento.Value,
                    orcamentoContract.CodigoTipoDocumento);
            }

            // Status falls back to "1" when the contract gives null or an empty string. The
            // OrcamentoContract passed to Atualizar carries only Situacao.
            orcamento.Atualizar(new OrcamentoContract()
            {
                Situacao = !string.IsNullOrEmpty(orcamentoContract.Situacao) ? orcamentoContract.Situacao : "1"
            });

            // Discounts go in this fixed order: value, accumulated value, percentage, accumulated
            // percentage. Each one is skipped when null, so only given values reach the entity,
            // and when several are given each later call works on the state left by the earlier
            // ones.
            if (orcamentoContract.ValorDesconto.HasValue)
                orcamento.DefinirValorDesconto(orcamentoContract.ValorDesconto);

            if (orcamentoContract.ValorDescontoAcumulado.HasValue)
                orcamento.DefinirValorDescontoAcumulado(orcamentoContract.ValorDescontoAcumulado);

            if (orcamentoContract.PercentualDesconto.HasValue)
                orcamento.DefinirPercentualDesconto(orcamentoContract.PercentualDesconto);

            if (orcamentoContract.PercentualDescontoAcumulado.HasValue)
                orcamento.DefinirPercentualDescontoAcumulado(orcamentoContract.PercentualDescontoAcumulado);

            // DefinirValorFrete takes a plain double, hence .Value after the HasValue check.
            if (orcamentoContract.ValorFrete.HasValue)
                orcamento.DefinirValorFrete(orcamentoContract.ValorFrete.Value);

            // Validation runs after every field is set and before saving, with true as its flag,
            // while ValidarOrcamento passes false.
            orcamento.Validar(true);

            // Criar and SalvarOrcamento are the only methods in this class that call Salvar on the
            // budget; other changes rely on whatever the entity methods they call do.
            orcamento.Salvar();

            // The reply is built after Validar and Salvar, so it reflects any change those made to
            // the budget.
            return orcamento.Transform<OrcamentoContract>();
        }

        /// <summary>
        /// The purchase order number is set through the budget rules rather than an entity method;
        /// the rules get the loaded budget and the number.
        /// </summary>
        public void DefinirPedidoCompraOrcamento(string identificadorOrcamento, string pedidoCompra)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.DefinirPedidoCompraOrcamento(orcamento, pedidoCompra);
        }

        /// <summary>
        /// Reads the customer's purchase order number through the same rules object, passing the
        /// loaded budget.
        /// </summary>
        public string ObterPedidoCompraCliente(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            return DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Rules.ObterPedidoCompraCliente(orcamento);
        }

        /// <summary>
        /// Creates an empty budget for the branch and seller, without the customer, item, address
        /// and payment steps that Criar adds, and without saving here. A null from the entity is
        /// returned as null.
        /// </summary>
        public OrcamentoContract IniciarOrcamento(int oidFilial, string codigoVendedor)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Criar(oidFilial, codigoVendedor);

            if (orcamento == null)
                return null;

            return orcamento.Transform<OrcamentoContract>();
        }

        /// <summary>
        /// Loads by budget number through the repository, with false and the seller password as its
        /// second and third arguments. A null result is passed back as null.
        /// </summary>
        public OrcamentoContract EditarOrcamento(int numeroOrcamento, string senhaVendedor)
        {
            var orcamento = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.Obter(numeroOrcamento, false, senhaVendedor);

            if (orcamento == null)
                return null;

            return orcamento.Transform<OrcamentoContract>();
        }

        /// <summary>
        /// Loads through the repository by string identifier rather than through the entity's
        /// static Obter used by most methods; a null result is passed back as null.
        /// </summary>
        public OrcamentoContract EditarOrcamento(string identificadorOrcamento, string senhaVendedor)
        {
            var orcamento = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.Obter(identificadorOrcamento);

            if (orcamento == null)
                return null;

            return orcamento.Transform<OrcamentoContract>();
        }

        /// <summary>
        /// Uses the entity's numeric Obter overload and returns null when no budget comes back,
        /// unlike the string lookups, which are not null-checked.
        /// </summary>
        public OrcamentoContract ObterOrcamentoPorNumero(int numeroOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(numeroOrcamento);
            return orcamento == null ? null : orcamento.Transform<OrcamentoContract>();
        }

        /// <summary>
        /// Removes several items in one call and replies with items and totals, whereas
        /// ExcluirItemOrcamento removes one and returns nothing.
        /// </summary>
        public ItensTotaisOrcamentoContract ExcluirItensOrcamento(string identificadorOrcamento, IList<ItemOrcamentoContract> itens)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            
            orcamento.ExcluirItens(itens);

            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Also called from Criar. Sets the payment form code with an optional document type and
        /// replies with the payment-form contract built afterwards.
        /// </summary>
        public AtualizarFormaPagamentoOrcamentoContract AtualizarFormaPagamentoOrcamento(string identificadorOrcamento, 
            int codigoFormaPagamento, int? codigoTipoDocumento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.AtualizarFormaPagamento(codigoFormaPagamento, codigoTipoDocumento);

            return orcamento.Transform<AtualizarFormaPagamentoOrcamentoContract>();
        }

        /// <summary>
        /// The caller's answers to inconsistencies are applied before Salvar, so saving sees the
        /// answered state. The contract must carry the identifier of a budget that Obter can load.
        /// </summary>
        public OrcamentoContract SalvarOrcamento(OrcamentoContract orcamentoContract)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(orcamentoContract.IdentificadorOrcamento);
            orcamento.ResponderPerguntas(orcamentoContract.Inconsistencias);
            orcamento.Salvar();

            return orcamento.Transform<OrcamentoContract>();
        }

        /// <summary>
        /// Finalizes the budget and returns nothing; a caller that needs its state afterwards must
        /// load it again.
        /// </summary>
        public void FinalizaOrcamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.Finalizar();
        }

        /// <summary>
        /// The included expenses arrive as a string and are handed to the entity as they are. The
        /// reply holds installments, items and totals built after the change.
        /// </summary>
        public ParcelasItensTotaisOrcamentoContract DefinirDespesasInclusas(string identificadorOrcamento,
            string valorDespesasInclusas)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirDespesasInclusas(valorDespesasInclusas);

            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// No change is made; the loaded budget is only transformed into its totals shape.
        /// </summary>
        public TotaisOrcamentoContract ObterTotaisOrcamento(string identificadorOrcamento)
        {
            return Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).Transform<TotaisOrcamentoContract>();
        }

        /// <summary>
        /// Full contract of the budget as it stands, with no change applied.
        /// </summary>
        public OrcamentoContract ObterOrcamento(string identificadorOrcamento)
        {
            return Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).Transform<OrcamentoContract>();
        }

        /// <summary>
        /// Percentage and value discounts have separate setters. A null argument is passed through,
        /// and what null does is decided by the entity.
        /// </summary>
        public ParcelasItensTotaisOrcamentoContract DefinirPercentualDesconto(string identificadorOrcamento, double? percentualDesconto)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirPercentualDesconto(percentualDesconto);

            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }
        /// <summary>
        /// Same shape as DefinirPercentualDesconto, for the absolute discount value.
        /// </summary>
        public ParcelasItensTotaisOrcamentoContract DefinirValorDesconto(string identificadorOrcamento, double? valorDesconto)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirValorDesconto(valorDesconto);

            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// The document text comes from the entity method, which receives the same budget as its
        /// argument.
        /// </summary>
        public string ObterDAV(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);

            return orcamento.ObterDAV(orcamento);
        }

        /// <summary>
        /// The accumulated discount setters mirror the plain ones and also accept null.
        /// </summary>
        public ParcelasItensTotaisOrcamentoContract DefinirPercentualDescontoAcumulado(string identificadorOrcamento, double? percentualDescontoAcumulado)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirPercentualDescontoAcumulado(percentualDescontoAcumulado);

            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }
        public ParcelasItensTotaisOrcamentoContract DefinirValorDescontoAcumulado(string identificadorOrcamento, double? valorDescontoAcumulado)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirValorDescontoAcumulado(valorDescontoAcumulado);

            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// The financial increase takes a plain double, so unlike the discounts it cannot be passed
        /// as null here.
        /// </summary>
        public ParcelasItensTotaisOrcamentoContract DefinirValorAcrescimoFinanceiro(string identificadorOrcamento,
            double valorAcrescimoFinanceiro)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirValorAcrescimoFinanceiro(valorAcrescimoFinanceiro);

            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Paged search over budgets by filters. DomainBase is typed on OrcamentoLista, and a null
        /// page is passed back as null.
        /// </summary>
        public PageMessage<OrcamentoListaContract> ListarOrcamentos(FiltrosPesquisarOrcamentoContract filtros)
        {
            var orcamentos = DomainBase<OrcamentoLista, IOrcamentoRepository, IOrcamentoRules>.Repository.
                ListarOrcamentos(filtros);
            return orcamentos == null ? null : orcamentos.Transform<PageMessage<OrcamentoListaContract>>();
        }

        /// <summary>
        /// Each Definir...ItemOrcamento method follows one shape: load the budget, find the item by
        /// its numeric identifier, return null before touching anything when it is missing, call
        /// one setter on the item, then reply with items and totals from the budget. The null reply
        /// is the only sign that the item was not found.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirQuantidadeItemOrcamento(string identificadorOrcamento, int identificador, double? quantidade)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirQuantidade(quantidade);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// A plain bool here, so the flag is always set to true or false, never cleared.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirDespesasInclusasItemOrcamento(string identificadorOrcamento, int identificador, bool despesasInclusas)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirDespesasInclusas(despesasInclusas);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// The delivery type is given by its code as a string and checked, if at all, by the item.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirTipoEntregaItemOrcamento(string identificadorOrcamento, int identificador, string codigoTipoEntrega)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirTipoEntrega(codigoTipoEntrega);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Both the forecast and the scheduled delivery dates are nullable and go to the item as
        /// given.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirDataPrevisaoEntregaItemOrcamento(string identificadorOrcamento, int identificador, DateTime? dataPrevisaoEntrega)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirDataPrevisaoEntrega(dataPrevisaoEntrega);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public ItensTotaisOrcamentoContract DefinirDataMarcadaEntregaItemOrcamento(string identificadorOrcamento, int identificador, DateTime? dataMarcadaEntrega)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirDataMarcadaEntrega(dataMarcadaEntrega);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// The shift is a nullable TurnosEntrega, so null is passed to the item as is.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirTurnoEntregaItemOrcamento(string identificadorOrcamento, int identificador, TurnosEntrega? turnoEntrega)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirTurnoEntrega(turnoEntrega);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public IList<InconsistenciaContract> ListarInconsistencias(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.ListarInconsistencias();

            return null;
        }
        /// <summary>
        /// Delivery data is read from a full OrcamentoContract: forecast date, scheduled date,
        /// shift and later-delivery flag, passed in that order; other fields of the contract are
        /// ignored here.
        /// </summary>
        public AtualizarEntregaContract AtualizarEntrega(OrcamentoContract orcamentoContract)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(orcamentoContract.IdentificadorOrcamento);
            orcamento.AtualizarEntrega(orcamentoContract.DataPrevisaoEntrega, orcamentoContract.DataMarcadaEntrega,
                orcamentoContract.TurnoEntrega, orcamentoContract.EntregaPosterior);
            return orcamento.Transform<AtualizarEntregaContract>();
        }

        /// <summary>
        /// Passes the whole contract to Atualizar, the same entity method Criar calls with only
        /// Situacao set; which fields it copies is decided there.
        /// </summary>
        public AtualizarDadosOrcamentoContract AtualizarDadosOrcamento(OrcamentoContract orcamentoContract)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(orcamentoContract.IdentificadorOrcamento);
            orcamento.Atualizar(orcamentoContract);
            return orcamento.Transform<AtualizarDadosOrcamentoContract>();
        }

        /// <summary>
        /// The budget is loaded only to be the query argument; the repository lists the bearer
        /// accounts for it.
        /// </summary>
        public IList<ContaPortadoraContract> ListarContasPortadoras(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var contasPortadoras = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarContasPortadoras(orcamento);
            return contasPortadoras == null ? null : contasPortadoras.TransformList<ContaPortadoraContract>();
        }

        /// <summary>
        /// Updates one installment from the contract and replies with the installment-update
        /// contract built afterwards.
        /// </summary>
        public AtualizarParcelaContract AtualizarParcela(string identificadorOrcamento, ParcelaContract parcela)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.AtualizarParcela(parcela);
            return orcamento.Transform<AtualizarParcelaContract>();
        }

        /// <summary>
        /// Removes the listed installments in one call and replies with the contract built after
        /// the removal.
        /// </summary>
        public ExcluirParcelasContract ExcluirParcelas(string identificadorOrcamento, IList<ParcelaContract> parcelas)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.ExcluirParcelas(parcelas);
            return orcamento.Transform<ExcluirParcelasContract>();
        }

        /// <summary>
        /// The IPI rate is nullable, while DefinirValorIPIItemOrcamento takes a plain double, so
        /// only the rate can be passed as null.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirAliquotaIPIItemOrcamento(string identificadorOrcamento, int identificador, double? aliquota)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirAliquotaIPI(aliquota);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public ItensTotaisOrcamentoContract DefinirValorIPIItemOrcamento(string identificadorOrcamento, int identificador, double valor)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirValorIPI(valor);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Hands the given list to AtualizarEnderecos; Criar builds such a list with one contract
        /// per role.
        /// </summary>
        public SalvarEnderecoOrcamentoContract SalvarEndereco(string identificadorOrcamento, IList<EnderecoContract> enderecos)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.AtualizarEnderecos(enderecos);
            return orcamento.Transform<SalvarEnderecoOrcamentoContract>();
        }

        /// <summary>
        /// Addresses as the entity lists them, with a null list passed back as null.
        /// </summary>
        public IList<EnderecoContract> ListarEnderecos(string identificadorOrcamento)
        {
            var enderecos = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ListarEnderecos();
            return enderecos == null ? null : enderecos.TransformList<EnderecoContract>();
        }

        /// <summary>
        /// Validates with false, in contrast to Criar's true, and replies with the validation
        /// contract without calling Salvar.
        /// </summary>
        public ValidarOrcamentoContract ValidarOrcamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.Validar(false);
            return orcamento.Transform<ValidarOrcamentoContract>();
        }

        /// <summary>
        /// Password and reason go to the entity, which decides whether the pending items are
        /// released; the reply is built afterwards.
        /// </summary>
        public LiberarPendenciasOrcamentoContract LiberarPendencias(string identificadorOrcamento, string senhaLiberacaoPendencia, string motivoLiberacaoPendencia)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.LiberarPendencias(senhaLiberacaoPendencia, motivoLiberacaoPendencia);
            return orcamento.Transform<LiberarPendenciasOrcamentoContract>();
        }

        /// <summary>
        /// Same item pattern; the later-delivery flag is a plain bool.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirEntregaPosteriorItemOrcamento(string identificadorOrcamento, int identificador,
            bool entregaPosterior)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirEntregaPosterior(entregaPosterior);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Same item pattern for the made-to-order flag.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirVendaSobEncomendaItemOrcamento(string identificadorOrcamento, int identificador,
            bool vendaSobEncomenda)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirVendaSobEncomenda(vendaSobEncomenda);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Same item pattern for the flag on acquiring the whole quantity.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirAdquirirQuantidadeTotalItemOrcamento(string identificadorOrcamento, int identificador,
            bool adquirirQuantidadeTotal)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirAdquirirQuantidadeTotal(adquirirQuantidadeTotal);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Clears the payment form and replies with totals only.
        /// </summary>
        public TotaisOrcamentoContract RemoverFormaPagamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.RemoverFormaPagamento();
            return orcamento.Transform<TotaisOrcamentoContract>();
        }

        /// <summary>
        /// Clears the payment plan and replies with its own removal contract.
        /// </summary>
        public RemoverPlanoPagamentoContract RemoverPlanoPagamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.RemoverPlanoPagamento();
            return orcamento.Transform<RemoverPlanoPagamentoContract>();
        }

        /// <summary>
        /// The pickup branch and, below, the transfer branch are given by code strings and stored
        /// on the item.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirFilialRetiradaItemOrcamento(string identificadorOrcamento, int identificador,
            string codigoFilialRetirada)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirFilialRetirada(codigoFilialRetirada);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public ItensTotaisOrcamentoContract DefinirFilialTransferenciaItemOrcamento(string identificadorOrcamento, int identificador,
            string codigoFilialTransferencia)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirFilialTransferencia(codigoFilialTransferencia);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// The billing type is a nullable enum passed to the item as is.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirTipoFaturamentoItemOrcamento(string identificadorOrcamento, int identificador,
            TiposFaturamentoItemOrcamento? tipoFaturamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirTipoFaturamento(tipoFaturamento);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Out-of-stock items have their own description setter, separate from
        /// DefinirDescricaoProdutoItemOrcamento.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirDescricaoProdutoForaEstoqueItemOrcamento(string identificadorOrcamento, int identificador,
            string descricao)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirDescricaoProdutoForaEstoque(descricao);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        public ItensTotaisOrcamentoContract DefinirDescricaoProdutoItemOrcamento(string identificadorOrcamento, int identificador,
            string descricao)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirDescricaoProduto(descricao);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// The price is nullable and goes to the item unchanged.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirPrecoProdutoItemOrcamento(string identificadorOrcamento, int identificador,
            double? precoProduto)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.DefinirPrecoProduto(precoProduto);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Takes identifier, item and price from one contract rather than separate arguments, then
        /// follows the same item pattern.
        /// </summary>
        public ItensTotaisOrcamentoContract DefinirPrecoTintaItemOrcamento(DefinirPrecoTintaContract definirPrecoTinta)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(definirPrecoTinta.IdentificadorOrcamento);
            var item = orcamento.ObterItem(definirPrecoTinta.Identificador);
            if (item == null)
                return null;
            item.DefinirPrecoTinta(definirPrecoTinta.Preco);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// The filters carry the budget identifier. The budget is loaded and passed to the freight
        /// repository together with the filters.
        /// </summary>
        public PageMessage<FreteContract> ListarFretes(FiltrosListarFretesContract filtros)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(filtros.IdentificadorOrcamento);
            var fretes = DomainBaseNoRules<Entidades.Frete, IFreteRepository>.Repository.Listar(orcamento, filtros);
            return fretes == null ? null : fretes.Transform<PageMessage<FreteContract>>();
        }

        /// <summary>
        /// Returns the same frete object it received rather than a contract built from the budget.
        /// </summary>
        public FreteContract DefinirFreteCarga(string identificadorOrcamento, FreteContract frete)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirFreteCarga(frete);
            return frete;
        }

        /// <summary>
        /// Same pattern as ListarFretes, for delivery types of this budget.
        /// </summary>
        public PageMessage<TipoEntregaOrcamentoContract> ListarTiposEntregaOrcamento(FiltrosListarTiposEntregaContract filtros)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(filtros.IdentificadorOrcamento);
            var tiposEntrega = DomainBaseNoRules<TipoEntregaOrcamento, ITipoEntregaOrcamentoRepository>.Repository.Listar(orcamento, filtros);
            return tiposEntrega == null ? null : tiposEntrega.Transform<PageMessage<TipoEntregaOrcamentoContract>>();
        }

        /// <summary>
        /// Like DefinirFreteCarga, replies with the object it received.
        /// </summary>
        public TipoEntregaOrcamentoContract DefinirTipoEntregaCargaItemOrcamento(string identificadorOrcamento, TipoEntregaOrcamentoContract tipoEntrega)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirTipoEntregaCargaItemOrcamento(tipoEntrega);
            return tipoEntrega;
        }

        /// <summary>
        /// Sale statuses do not depend on a budget: DomainBaseNoRules is typed on SituacaoVenda but
        /// uses the budget repository.
        /// </summary>
        public IList<SituacaoVendaContract> ListarSituacoesVenda()
        {
            var situacoes =
                DomainBaseNoRules<SituacaoVenda, IOrcamentoRepository>.Repository.ListarSituacoesVenda();
            return situacoes == null ? null : situacoes.TransformList<SituacaoVendaContract>();
        }

        /// <summary>
        /// Duplicates by number for the given seller. Only the identifier returned by Duplicar
        /// comes back, wrapped in the contract.
        /// </summary>
        public DuplicarOrcamentoContract DuplicarOrcamento(int numero, string codigoVendedor)
        {
            var oidOrcamento = Entidades.Orcamento.Orcamento.Duplicar(numero, codigoVendedor);
            return new DuplicarOrcamentoContract() { IdentificadorNovoOrcamento = oidOrcamento };
        }

        /// <summary>
        /// The budget is loaded from the filters' identifier, and the entity lists its
        /// lot-controlled products as a page.
        /// </summary>
        public PageMessage<ProdutoControleLoteContract> ListarProdutosControleLote(FiltrosListarProdutosControleLoteContract filtros)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(filtros.IdentificadorOrcamento);
            var produtos = orcamento.ListarProdutosControleLote(filtros);
            return produtos == null ? null : produtos.Transform<PageMessage<ProdutoControleLoteContract>>();
        }

        /// <summary>
        /// Builds the lot view for one item, found by its object code rather than the numeric
        /// identifier other item methods use. Returns null before querying lots when the item is
        /// missing. Requested quantity comes from the item, reserved quantity from the budget for
        /// that object code, and Lotes is null when the repository returns nothing.
        /// </summary>
        public LotesProdutoContract ObterLotesProduto(FiltrosListarLotesProdutoContract filtros)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(filtros.IdentificadorOrcamento);
            var item = orcamento.ObterItemOrcamentoPorIdItemObjeto(filtros.CodigoObjetoItemOrcamento);
            if (item == null)
                return null;
            var lotesProduto =
                DomainBaseNoRules<Entidades.LoteProduto, ILoteProdutoRepository>.Repository.Listar(orcamento, filtros);
            return new LotesProdutoContract()
            {
                CodigoObjetoItemOrcamento = item.Identificador,
                DescricaoProduto = item.DescricaoProduto,
                QuantidadePedida = item.Quantidade,
                QuantidadeReservada = orcamento.ObterQuantidadeReservadaLoteProduto(filtros.CodigoObjetoItemOrcamento),
                Lotes = lotesProduto != null
                    ? lotesProduto.Transform<PageMessage<LoteProdutoContract>>()
                    : null
            };
        }

        /// <summary>
        /// Reserves the lot, then rebuilds the lot view through ObterLotesProduto with the same
        /// budget identifier and the lot's object code, so the reply is computed after the
        /// reservation and is null when that item is not found.
        /// </summary>
        public LotesProdutoContract ReservarLote(string identificadorOrcamento, LoteProdutoContract lote)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.ReservarLote(lote);
            return ObterLotesProduto(new FiltrosListarLotesProdutoContract()
            {
                IdentificadorOrcamento = identificadorOrcamento,
                CodigoObjetoItemOrcamento = lote.CodigoObjetoItemOrcamento
            });
        }

        /// <summary>
        /// Chooses which customer to save: the budget's own customer when it has a nonzero code,
        /// else the customer with the contract's nonzero code from the repository, else a new
        /// entity. Example: a budget with no customer and a contract with Codigo 0 yields a new
        /// customer.
        /// </summary>
        public ClienteContract SalvarCliente(string identificadorOrcamento, ClienteContract clienteContract)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var cliente = orcamento.Cliente != null && orcamento.Cliente.Codigo != 0 ? orcamento.Cliente
                : (clienteContract.Codigo != 0
                    ? DomainBase<Entidades.Clientes.Cliente, IClienteRepository, IClienteRules>.Repository.ObterCliente(clienteContract.Codigo) : new Entidades.Clientes.Cliente());

            // Codigo is read only after Salvar, so whatever code the customer holds after saving
            // is the one linked; AtualizarEnderecos is then called with no arguments, after the
            // link.
            cliente.Salvar(clienteContract);
            orcamento.AtualizarCliente(cliente.Codigo);
            orcamento.AtualizarEnderecos();

            return cliente.Transform<ClienteContract>();
        }

        /// <summary>
        /// Returns the authorized person as a contract, or null when the entity has none.
        /// </summary>
        public AutorizadoContract ObterAutorizado(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var autorizado = orcamento.ObterAutorizado();
            return autorizado == null ? null : autorizado.Transform<AutorizadoContract>();
        }

        public void RemoverAutorizado(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.RemoverAutorizado();
        }

        /// <summary>
        /// Generates installments and returns nothing; ObterParcelas reads them afterwards.
        /// </summary>
        public void GerarParcelas(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.GerarParcelas();
        }

        /// <summary>
        /// Calls Sair on the entity and returns nothing.
        /// </summary>
        public void Sair(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.Sair();
        }

        /// <summary>
        /// The remaining installment value is a plain double computed by the entity.
        /// </summary>
        public double ObterValorRestanteParcela(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            return orcamento.ObterValorRestanteParcela();
        }

        /// <summary>
        /// Same item pattern, setting the customer purchase order number on one item.
        /// </summary>
        public ItensTotaisOrcamentoContract AlterarPedidoCompraCliente(string identificadorOrcamento, int identificador, string numPedidoCompraCliente)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var item = orcamento.ObterItem(identificador);
            if (item == null)
                return null;
            item.AlterarPedidoCompraCliente(numPedidoCompraCliente);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// Keeps only classifications whose code is 1064, 1065 or 1069, then transforms that
        /// subset. A null list from the repository gives null, and no match gives an empty list.
        /// </summary>
        public IList<ClassificacaoEnderecoContract> ListarClassificacoesEndereco()
        {
            var classificacoes = DomainBase<Endereco, IEnderecoRepository, IEnderecoRules>.Repository.ListarClassificacoes();
            return classificacoes == null ? null : classificacoes.Where(c => c.Codigo == 1065 || c.Codigo == 1064 || c.Codigo == 1069).ToList().TransformList<ClassificacaoEnderecoContract>();
        }

        /// <summary>
        /// The markup needs a password, which is handed to the entity; a null markup is returned as
        /// null.
        /// </summary>
        public MarkupContract ObterMarkup(string identificadorOrcamento, string senha)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var markup = orcamento.ObterMarkup(senha);
            return markup == null ? null : markup.Transform<MarkupContract>();
        }

        /// <summary>
        /// The budget is loaded from the filters' identifier and passed with them to the indicator
        /// repository.
        /// </summary>
        public PageMessage<IndicadorContract> ListarIndicadores(FiltrosIndicadorContract filtros)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(filtros.IdentificadorOrcamento);
            var indicadores = DomainBaseNoRules<Indicador, IIndicadorRepository>.Repository.Listar(orcamento,
                filtros);
            return indicadores == null ? null : indicadores.Transform<PageMessage<IndicadorContract>>();
        }

        /// <summary>
        /// The reply is read from the budget's Indicador after the call, not echoed from the
        /// argument, and is null when the budget ends up without one.
        /// </summary>
        public IndicadorOrcamentoContract DefinirIndicador(string identificadorOrcamento, IndicadorOrcamentoContract indicador)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirIndicador(indicador);
            var indicadorOrcamento = orcamento.Indicador;
            return indicadorOrcamento?.Transform<IndicadorOrcamentoContract>();
        }

        /// <summary>
        /// Looks up an indicator for this budget by an optional code; null from the entity stays
        /// null.
        /// </summary>
        public IndicadorOrcamentoContract ObterIndicador(string identificadorOrcamento, int? codigoIndicador)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var indicador = orcamento.ObterIndicador(codigoIndicador);
            return indicador == null ? null : indicador.Transform<IndicadorOrcamentoContract>();
        }

        public TransportadoraOrcamentoContract ObterTransportadora(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var transportadoraOrcamento = orcamento.ObterTransportadora();
            return transportadoraOrcamento?.Transform<TransportadoraOrcamentoContract>();
        }

        /// <summary>
        /// Carriers for this budget come from the repository's Listar; the redispatch variant below
        /// uses ListarRedespacho on the same repository.
        /// </summary>
        public IList<TransportadoraContract> ListarTransportadoras(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var transportadoras = DomainBaseNoRules<Transportadora, ITransportadoraOrcamentoRepository>.Repository.Listar(orcamento);
            return transportadoras == null ? null : transportadoras.TransformList<TransportadoraContract>();
        }

        public IList<TransportadoraContract> ListarTransportadorasRedespacho(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var transportadoras = DomainBaseNoRules<Transportadora, ITransportadoraOrcamentoRepository>.Repository.ListarRedespacho(orcamento);
            return transportadoras == null ? null : transportadoras.TransformList<TransportadoraContract>();
        }

        /// <summary>
        /// Delivery routes are listed by the delivery repository for this budget.
        /// </summary>
        public IList<RoteiroEntregaContract> ListarRoteirosEntrega(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var roteirosEntrega = DomainBaseNoRules<RoteiroEntrega, IEntregaRepository>.Repository.Listar(orcamento);
            return roteirosEntrega == null ? null : roteirosEntrega.TransformList<RoteiroEntregaContract>();
        }

        /// <summary>
        /// Sets the carrier and replies with a contract built from the budget, unlike
        /// DefinirFreteCarga, which echoes its argument.
        /// </summary>
        public DefinirTransportadoraContract DefinirTransportadora(string identificadorOrcamento, TransportadoraOrcamentoContract transportadora)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirTransportadora(transportadora);
            return orcamento.Transform<DefinirTransportadoraContract>();
        }

        public void RemoverIndicador(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.RemoverIndicador();
        }

        /// <summary>
        /// The insurance value is nullable, while the insurance percentage below takes a plain
        /// double.
        /// </summary>
        public ParcelasItensTotaisOrcamentoContract DefinirValorSeguroEntrega(string identificadorOrcamento, double? valorSeguroEntrega)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirValorSeguroEntrega(valorSeguroEntrega);
            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        public ParcelasItensTotaisOrcamentoContract DefinirPercentualSeguroEntrega(string identificadorOrcamento, double percentualSeguroEntrega)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirPercentualSeguroEntrega(percentualSeguroEntrega);
            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// The freight setter Criar also uses; the reply includes installments, items and totals.
        /// </summary>
        public ParcelasItensTotaisOrcamentoContract DefinirValorFrete(string identificadorOrcamento, double valorFrete)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirValorFrete(valorFrete);
            return orcamento.Transform<ParcelasItensTotaisOrcamentoContract>();
        }

        /// <summary>
        /// The seller search does not depend on a budget: the shared GalraRo.Dominio seller
        /// repository takes the filters directly.
        /// </summary>
        public PageMessage<GalraRo.Comum.Contratos.VendedorContract> ListarVendedores(FiltrosListarVendedoresContract filtros)
        {
            var vendedores = DomainBase<GalraRo.Dominio.Entidades.Vendedor, GalraRo.Dominio.Repositorios.IVendedorRepository, GalraRo.Dominio.Regras.IVendedorRules>.Repository.Listar(filtros);
            return vendedores == null ? null : vendedores.Transform<PageMessage<GalraRo.Comum.Contratos.VendedorContract>>();
        }

        /// <summary>
        /// Adding and removing sellers both send a seller password along with the list to the
        /// entity.
        /// </summary>
        public AdicionarVendedoresContract AdicionarVendedores(string identificadorOrcamento, IList<GalraRo.Comum.Contratos.VendedorContract> vendedores,
            string senhaVendedor)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.AdicionarVendedores(vendedores, senhaVendedor);
            return orcamento.Transform<AdicionarVendedoresContract>();
        }

        public RemoverVendedoresContract RemoverVendedores(string identificadorOrcamento, IList<GalraRo.Comum.Contratos.VendedorContract> vendedores,
            string senhaVendedor)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.RemoverVendedores(vendedores, senhaVendedor);
            return orcamento.Transform<RemoverVendedoresContract>();
        }

        /// <summary>
        /// Professionals are searched by filters alone, without a budget.
        /// </summary>
        public PageMessage<ProfissionalContract> ListarProfissionais(FiltrosListarProfissionaisContract filtros)
        {
            var profissionais =
                DomainBaseNoRules<Entidades.Profissional, IProfissionalRepository>.Repository.Listar(filtros);
            return profissionais == null ? null : profissionais.Transform<PageMessage<ProfissionalContract>>();
        }

        /// <summary>
        /// Adding, removing and saving professionals each hand the list to a separate entity method
        /// and reply with their own contract.
        /// </summary>
        public AdicionarProfissionaisContract AdicionarProfissionais(string identificadorOrcamento,
            IList<ProfissionalContract> profissionais)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.AdicionarProfissionais(profissionais);
            return orcamento.Transform<AdicionarProfissionaisContract>();
        }

        public RemoverProfissionaisContract RemoverProfissionais(string identificadorOrcamento,
            IList<ProfissionalContract> profissionais)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.RemoverProfissionais(profissionais);
            return orcamento.Transform<RemoverProfissionaisContract>();
        }

        public SalvarProfissionaisContract SalvarProfissionais(string identificadorOrcamento, IList<ProfissionalContract> profissionais)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.SalvarProfissionais(profissionais);
            return orcamento.Transform<SalvarProfissionaisContract>();
        }

        /// <summary>
        /// The budget is loaded from the filters' identifier and passed with them to the
        /// authorized-person repository.
        /// </summary>
        public PageMessage<AutorizadoContract> ListarAutorizados(FiltrosListarAutorizadosContract filtros)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(filtros.IdentificadorOrcamento);
            var autorizados = DomainBaseNoRules<Entidades.Autorizado, IAutorizadoRepository>.Repository.Listar(orcamento, filtros);
            return autorizados == null ? null : autorizados.Transform<PageMessage<AutorizadoContract>>();
        }

        /// <summary>
        /// The input contract carries the budget identifier and the authorized data; the entity
        /// receives the whole contract.
        /// </summary>
        public DefinirAutorizadoContract DefinirAutorizado(DefinirAutorizadoEntradaContract definirAutorizado)
        {
            var orcamento =
                Entidades.Orcamento.Orcamento.Obter(definirAutorizado.IdentificadorOrcamento);
            orcamento.DefinirAutorizado(definirAutorizado);
            return orcamento.Transform<DefinirAutorizadoContract>();
        }

        /// <summary>
        /// Statuses allowed for this budget come from the repository given the loaded budget.
        /// </summary>
        public IList<SituacaoOrcamentoContract> ListarSituacoesOrcamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var situacoesOrcamento = DomainBase<Entidades.Orcamento.Orcamento, IOrcamentoRepository, IOrcamentoRules>.Repository.ListarSituacoesOrcamento(orcamento);
            return situacoesOrcamento == null ? null : situacoesOrcamento.TransformList<SituacaoOrcamentoContract>();
        }

        /// <summary>
        /// The null-conditional operator turns a null list into a null reply without calling
        /// TransformList.
        /// </summary>
        public IList<PlanoPagamentoContract> ListarPlanosPagamento(string identificadorOrcamento)
        {
            var planosPagamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ListarPlanosPagamento();
            return planosPagamento?.TransformList<PlanoPagamentoContract>();
        }

        public IList<ParcelaPlanoPagamentoContract> ListarParcelasPlanoPagamento(string identificadorOrcamento, int codigoPlanoPagamento)
        {
            var parcelasPlanoPagamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ListarParcelasPlanoPagamento(codigoPlanoPagamento);
            return parcelasPlanoPagamento?.TransformList<ParcelaPlanoPagamentoContract>();
        }

        /// <summary>
        /// Builds the full plan view: the budget's plan fields first, then the plan list,
        /// installment options only when a plan code is set, grace periods only when an installment
        /// code is set, and entry document types only when ComEntrada is true. Example: plan set,
        /// no installment, no entry fills PlanosPagamento and ParcelasPlanoPagamento and leaves
        /// Carencias and TiposDocumentoEntrada as Transform set them.
        /// </summary>
        public PlanoPagamentoOrcamentoContract ObterPlanoPagamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            var planoPagamento = orcamento.Transform<PlanoPagamentoOrcamentoContract>();
            planoPagamento.PlanosPagamento =
                orcamento.ListarPlanosPagamento()
                    ?.TransformList<PlanoPagamentoContract>();
            if (planoPagamento.CodigoPlanoPagamento != null)
                planoPagamento.ParcelasPlanoPagamento =
                    orcamento.ListarParcelasPlanoPagamento(planoPagamento.CodigoPlanoPagamento.Value)
                        ?.TransformList<ParcelaPlanoPagamentoContract>();

            if (planoPagamento.CodigoParcela != null)
                planoPagamento.Carencias =
                    orcamento.ListarCarenciasParcelaPlanoPagamento(planoPagamento.CodigoParcela.Value)
                        ?.TransformList<CarenciaParcelaPlanoPagamentoContract>();

            if (planoPagamento.ComEntrada)
                planoPagamento.TiposDocumentoEntrada =
                    orcamento.ListarTiposDocumentoEntrada()?.TransformList<Comum.Contratos.Orcamento.TipoDocumentoContract>();

            return planoPagamento;
        }

        /// <summary>
        /// Grace periods for one installment option of the budget's plan, keyed by installment
        /// code.
        /// </summary>
        public IList<CarenciaParcelaPlanoPagamentoContract> ListarCarenciasParcelaPlanoPagamento(string identificadorOrcamento, int codigoParcela)
        {
            var carencias = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ListarCarenciasParcelaPlanoPagamento(codigoParcela);
            return carencias == null ? null : carencias.TransformList<CarenciaParcelaPlanoPagamentoContract>();
        }

        public DocumentoPlanoPagamentoContract ObterDocumentoPlanoPagamento(string identificadorOrcamento)
        {
            var documento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ObterDocumentoPlanoPagamento();
            return documento == null ? null : documento.Transform<DocumentoPlanoPagamentoContract>();
        }


        /// <summary>
        /// Sets the plan by code and replies with its own contract built afterwards.
        /// </summary>
        public DefinirPlanoPagamentoContract DefinirPlanoPagamento(string identificadorOrcamento, int codigoPlanoPagamento)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirPlanoPagamento(codigoPlanoPagamento);
            return orcamento.Transform<DefinirPlanoPagamentoContract>();
        }

        /// <summary>
        /// The installment and, below, the grace period codes are nullable and go to the entity as
        /// given.
        /// </summary>
        public DefinirParcelaPlanoPagamentoContract DefinirParcelaPlanoPagamento(string identificadorOrcamento,
            int? codigoParcela)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirParcelaPlanoPagamento(codigoParcela);
            return orcamento.Transform<DefinirParcelaPlanoPagamentoContract>();
        }

        public DefinirCarenciaPlanoPagamentoContract DefinirCarenciaPlanoPagamento(string identificadorOrcamento,
            int? codigoCarencia)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirCarenciaPlanoPagamento(codigoCarencia);
            return orcamento.Transform<DefinirCarenciaPlanoPagamentoContract>();
        }

        public DefinirValorEntradaPlanoPagamentoContract DefinirValorEntradaPlanoPagamento(string identificadorOrcamento,
            double? valorEntrada)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirValorEntradaPlanoPagamento(valorEntrada);
            return orcamento.Transform<DefinirValorEntradaPlanoPagamentoContract>();
        }

        /// <summary>
        /// The contract carries the identifier and the generation data. The reply has the same type
        /// as ObterPlanoPagamento but is built by Transform alone, without the lists that method
        /// adds afterwards.
        /// </summary>
        public PlanoPagamentoOrcamentoContract GerarParcelasPlanoPagamento(GerarParcelasContract gerarParcelasContract)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(gerarParcelasContract.IdentificadorOrcamento);
            orcamento.GerarParcelasPlanoPagamento(gerarParcelasContract);
            return orcamento.Transform<PlanoPagamentoOrcamentoContract>();
        }

        /// <summary>
        /// Switches the entry option of the plan on or off with a plain bool.
        /// </summary>
        public DefinirPlanoPagamentoComEntradaContract DefinirPlanoPagamentoComEntrada(
            string identificadorOrcamento, bool comEntrada)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirPlanoPagamentoComEntrada(comEntrada);
            return orcamento.Transform<DefinirPlanoPagamentoComEntradaContract>();
        }

        /// <summary>
        /// Repository-wide list not tied to a budget; the optional TipoParcela, null by default, is
        /// passed through as is.
        /// </summary>
        public IList<Comum.Contratos.Orcamento.TipoDocumentoContract> ListarTiposDocumento(TipoParcela? tipoParcela = null)
        {
            var tipos = DomainBaseNoRules<GalraRo.Dominio.Entidades.TipoDocumento, ITipoDocumentoRepository>.Repository.ListarTiposDocumento(tipoParcela);
            return tipos == null ? null : tipos.TransformList<Comum.Contratos.Orcamento.TipoDocumentoContract>();
        }

        /// <summary>
        /// Installments of the budget as the entity returns them, null passed back as null.
        /// </summary>
        public IList<ParcelaContract> ObterParcelas(string identificadorOrcamento)
        {
            var parcelas = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ObterParcelas();
            return parcelas == null ? null : parcelas.TransformList<ParcelaContract>();
        }

        /// <summary>
        /// Budget-scoped overload keyed by payment form, unlike the TipoParcela overload.
        /// </summary>
        public IList<Comum.Contratos.Orcamento.TipoDocumentoContract> ListarTiposDocumento(string identificadorOrcamento, int codigoFormaPagamento)
        {
            var tipos = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ListarTiposDocumento(codigoFormaPagamento);
            return tipos == null ? null : tipos.TransformList<Comum.Contratos.Orcamento.TipoDocumentoContract>();

        }

        /// <summary>
        /// The document type currently set on the budget, or null when the entity returns none.
        /// </summary>
        public Comum.Contratos.Orcamento.TipoDocumentoContract ObterTipoDocumento(string identificadorOrcamento)
        {
            var tipo = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ObterTipoDocumento();
            return tipo == null ? null : tipo.Transform<Comum.Contratos.Orcamento.TipoDocumentoContract>();
        }

        public IList<Comum.Contratos.Orcamento.TipoDocumentoContract> ListarTiposDocumentoEntrada(string identificadorOrcamento)
        {
            var tipos = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento).ListarTiposDocumentoEntrada();
            return tipos == null ? null : tipos.TransformList<Comum.Contratos.Orcamento.TipoDocumentoContract>();
        }

        /// <summary>
        /// The entry document code is nullable and goes to the entity as given.
        /// </summary>
        public DefinirDocumentoEntradaContract DefinirDocumentoEntrada(string identificadorOrcamento,
            int? codigoDocumentoEntrada)
        {
            var orcamento = Entidades.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.DefinirDocumentoEntrada(codigoDocumentoEntrada);
            return orcamento.Transform<DefinirDocumentoEntradaContract>();
        }

        /// <summary>
        /// Delivery types not tied to a budget, straight from their repository.
        /// </summary>
        public IList<TipoEntregaContract> ListarTiposEntrega()
        {
            var tipos = DomainBaseNoRules<Entidades.TipoEntrega, ITipoEntregaRepository>.Repository.Listar();
            return tipos == null ? null : tipos.TransformList<TipoEntregaContract>();
        }
    }
}
