/*
 * Wraps product, stock, fiscal and supplier services that are resolved from ObjectFactory on each
 * call, so every method fetches its service, forwards the contract and turns failures into a
 * default return value or console output instead of throwing. The class keeps no fields, so calls
 * share no state and may come in any order. Some methods catch only RegisterNotFoundException and
 * let other exceptions reach the caller, while others swallow every exception. SalvarFornecedor is
 * the one multi-step flow: it saves the supplier, translates address and communication codes
 * through the common service, saves each one against the new supplier code and then reloads the
 * supplier.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Servicos;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Empresa.Servicos;
using GalraRo.Fiscal.Contratos;
using GalraRo.Fiscal.Servicos;
using GalraRo.Fornecedor.Contratos;
using GalraRo.Fornecedor.Servicos;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Contratos.Estoque;
using GalraRo.Produto.Contratos.Preco;
using GalraRo.Produto.Servicos;
using GalraRo.Spring;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galraro.Empresa.Franquia.Library.Services
{
    public class ProdutoServiceWS
    {
        public string VerificarProdutoExistente(string referencia)
        {
            var filtros = new FiltrosListarProdutosContract();
            filtros.ModeloProduto = referencia;
            filtros.NumeroPagina = 1;
            // Only the first page of up to 50 matches by model is fetched, and only the first
            // entity's Codigo is returned.
            filtros.TamanhoPagina = 50;

            var service = ObjectFactory.GetObject<IProdutoService>();

            PageMessage<GalraRo.Produto.Contratos.ProdutoContract> produto = null;
            try
            {
                // A RegisterNotFoundException leaves produto null, so the method returns null. Any
                // other exception reaches the caller.
                produto = service.Listar(filtros);
            }
            catch (RegisterNotFoundException)
            {

            }

            var produtoExistente = produto?.Entities?.FirstOrDefault();

            // The null-conditional chain yields null when there is no page, no entity list or an
            // empty list.
            return produtoExistente?.Codigo;
        }

        public bool VerificarEstoqueDisponivelFiliais(string codigoProduto)
        {
            var service = ObjectFactory.GetObject<IEstoqueService>();

            var filtros = new FiltrosConsultarEstoqueContract();
            filtros.Codigo = codigoProduto;

            PageMessage<EstoqueContract> estoques = null;
            try
            {
                // A RegisterNotFoundException leaves estoques null, which makes the comparison
                // below evaluate to false.
                estoques = service.Consultar(filtros);
            }
            catch (RegisterNotFoundException)
            {

            }

            // A null page or list gives a null sum, and null > 0 is false. An empty list sums to
            // 0, which is also false. Quantities 2 and 3 sum to 5, which gives true.
            return estoques?.Entities?.Sum(e => e.QuantidadeDisponivel) > 0;
        }

        public string AtualizarProduto(GalraRo.Produto.Contratos.ProdutoContract novoProduto)
        {
            var service = ObjectFactory.GetObject<IProdutoService>();
            string codigoProdutoNovo = string.Empty;
            try
            {
                // Any exception is swallowed and the method returns string.Empty, so a failed save
                // cannot be told apart from a save that returned an empty code.
                codigoProdutoNovo = service.Salvar(novoProduto);
            }
            catch (Exception)
            {
            }

            return codigoProdutoNovo;
        }

        public bool AtualizarClasse(ClasseContract contract)
        {
            var service = ObjectFactory.GetObject<IProdutoService>();
            // Starts as false, so a failed save reports failure.
            var retorno = false;
            try
            {
                retorno = service.SalvarClasse(contract);
            }
            catch (Exception)
            {
            }
            return retorno;
        }

        public void VerificarUnidadeCadastrada(IList<UnidadeMedidaContract> listaOriginal)
        {
            var service = ObjectFactory.GetObject<IProdutoService>();
            try
            {
                service.VerificarUnidadeCadastrada(listaOriginal);
            }
            catch (Exception ex)
            {
                // The error only goes to the console, and the caller gets no signal that the check
                // failed.
                System.Console.WriteLine(ex);
            }
        }

        public bool AtualizarEstoque(string codigoProduto)
        {
            var estoqueService = ObjectFactory.GetObject<IEstoqueService>();
            var filialService = ObjectFactory.GetObject<IFilialService>();

            // An empty branch list leaves this false, as does a RegisterNotFoundException from
            // ListarFiliais.
            var retorno = false;
            try
            {
                var filiais = filialService.ListarFiliais();
                if (filiais != null)
                {
                    foreach (var filial in filiais)
                    {
                        try
                        {
                            // Each pass overwrites retorno, so the result reflects only the last
                            // branch whose save did not throw. The inner catch lets one branch's
                            // failure go to the console while the loop continues with the others.
                            retorno = estoqueService.Salvar(codigoProduto, filial.Codigo);
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine(ex);
                        }
                    }
                }

            }
            catch (RegisterNotFoundException)
            {

            }

            return retorno;
        }

        public bool AtualizarClassificacaoFiscal(ClassificacaoFiscalContract contract)
        {
            var service = ObjectFactory.GetObject<IFiscalService>();
            // Starts as true, unlike AtualizarClasse, so a RegisterNotFoundException returns true.
            // Other exceptions reach the caller.
            var retorno = true;
            try
            {
                retorno = service.SalvarClassificacaoFiscal(contract);
            }
            catch (RegisterNotFoundException)
            {
            }
            return retorno;
        }


        public void AtualizarStatusProdutos(StatusProdutoContract contract)
        {
            var service = ObjectFactory.GetObject<IProdutoService>();
            try
            {
                service.SalvarStatusProdutos(contract);
            }
            catch (Exception ex)
            {
                // Failures are only logged to the console, and nothing is returned to the caller.
                System.Console.WriteLine(ex);
            }
        }

        public FornecedorContract SalvarFornecedor(FornecedorContract fornecedor)
        {
            var service = ObjectFactory.GetObject<IFornecedorService>();
            var comumService = ObjectFactory.GetObject<IComumService>();

            try
            {
                // The supplier must be saved first, because its returned code is needed for every
                // address and communication update below.
                var codigoFornecedor = service.Salvar(fornecedor);

                // Enderecos
                if (fornecedor.Enderecos?.Any() == true)
                {
                    foreach (var endereco in fornecedor.Enderecos)
                    {
                        // The incoming Codigo is copied to CodigoIntegracao before it is
                        // overwritten with the code found by ObterItemPorCodigoItem. When no item
                        // is found, Codigo becomes 0. City, state and country follow the same
                        // pattern.
                        endereco.CodigoIntegracao = endereco.Codigo;
                        endereco.Codigo = comumService.ObterItemPorCodigoItem(endereco.Codigo.ToString())?.Codigo.ToInt32() ?? 0;

                        var cidade = endereco.Cidade;
                        if (cidade != null)
                        {
                            cidade.CodigoIntegracao = cidade.Codigo;
                            cidade.Codigo = comumService.ObterItemPorCodigoItem(cidade.Codigo.ToString())?.Codigo.ToInt32() ?? 0;

                            var estado = cidade.Estado;
                            if (estado != null)
                            {
                                estado.CodigoIntegracao = estado.Codigo;
                                estado.Codigo = comumService.ObterItemPorCodigoItem(estado.Codigo.ToString())?.Codigo.ToInt32() ?? 0;

                                var pais = estado.Pais;
                                if (pais != null)
                                {
                                    pais.CodigoIntegracao = pais.Codigo;
                                    pais.Codigo = comumService.ObterItemPorCodigoItem(pais.Codigo.ToString())?.Codigo.ToInt32() ?? 0;
                                }
                            }
                        }
                        // Each address is sent only after its nested city, state and country codes
                        // have been translated.
                        service.AtualizarEndereco(codigoFornecedor, endereco);
                    }
                }

                //Comunicacoes
                if (fornecedor.Comunicacoes?.Any() == true)
                {
                    foreach (var comunicacao in fornecedor.Comunicacoes)
                    {
                        // A null CodigoEndereco compares false, so null values and values up to 7
                        // are sent unchanged. When the lookup finds nothing, the code becomes
                        // null.
                        if(comunicacao.CodigoEndereco > 7)
                        {
                            var codigoEndereco = comumService.ObterItemPorCodigoItem(comunicacao.CodigoEndereco.Value.ToString());
                            comunicacao.CodigoEndereco = codigoEndereco?.Codigo;
                        }
                        service.AtualizarComunicacao(codigoFornecedor, comunicacao);
                    }

                }

                // Any exception in any step returns null, and this method does not undo saves it
                // already made.
                return service.Obter(codigoFornecedor);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                return null;
            }
        }

        public void AtualizarPromocao(IList<OfertaProdutoContract> contract, string codigoProdutoNovo)
        {
            var service = ObjectFactory.GetObject<IProdutoService>();
            try
            {
                // Errors are written to the console and swallowed, so the caller cannot detect a
                // failed promotion save.
                service.SalvarPromocao(contract, codigoProdutoNovo);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }
    }
}
