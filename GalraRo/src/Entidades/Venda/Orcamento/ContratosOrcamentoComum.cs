// The quote contracts that the sales (Venda) code names under GalraRo.Venda.Contratos.Orcamento.*
// stand in GalraRo.Orcamento.Comum; these aliases point the code at them, type by type.

global using DefinirAutorizadoEntradaContract = GalraRo.Orcamento.Comum.Contratos.DefinirAutorizadoEntradaContract;
global using EncomendaItemOrcamentoContract = GalraRo.Orcamento.Comum.Contratos.EncomendaItemOrcamentoContract;
global using FiltrosIndicadorContract = GalraRo.Orcamento.Comum.Pesquisa.FiltrosIndicadorContract;
global using FiltrosListarAutorizadosContract = GalraRo.Orcamento.Comum.Contratos.FiltrosListarAutorizadosContract;
global using FiltrosListarFretesContract = GalraRo.Orcamento.Comum.Contratos.FiltrosListarFretesContract;
global using FiltrosListarLotesProdutoContract = GalraRo.Orcamento.Comum.Contratos.FiltrosListarLotesProdutoContract;
global using FiltrosListarProfissionaisContract = GalraRo.Orcamento.Comum.Contratos.FiltrosListarProfissionaisContract;
global using FiltrosListarTiposEntregaContract = GalraRo.Orcamento.Comum.Contratos.FiltrosListarTiposEntregaContract;
global using FreteContract = GalraRo.Orcamento.Comum.Contratos.FreteContract;
global using IndicadorOrcamentoContract = GalraRo.Orcamento.Comum.Contratos.IndicadorOrcamentoContract;
global using ItemOrcamentoContract = GalraRo.Orcamento.Comum.Contratos.ItemOrcamentoContract;
global using LoteProdutoContract = GalraRo.Orcamento.Comum.Contratos.LoteProdutoContract;
global using PesquisaHistoricoOrcamentoContract = GalraRo.Orcamento.Comum.Pesquisa.Orcamento.PesquisaHistoricoOrcamentoContract;
global using PesquisaOrcamentoAbertoContract = GalraRo.Orcamento.Comum.Pesquisa.Orcamento.PesquisaOrcamentoAbertoContract;
global using ProfissionalContract = GalraRo.Orcamento.Comum.Contratos.ProfissionalContract;
global using TipoEntregaOrcamentoContract = GalraRo.Orcamento.Comum.Contratos.TipoEntregaOrcamentoContract;
global using TipoInconsistenciaContract = GalraRo.Orcamento.Comum.Contratos.TipoInconsistenciaContract;
global using TipoInconsistenciaOrcamento = GalraRo.Orcamento.Comum.Enum.TipoInconsistenciaOrcamento;
global using TipoVendaSobEncomenda = GalraRo.Orcamento.Comum.Enum.TipoVendaSobEncomenda;
global using TiposFaturamentoItemOrcamento = GalraRo.Orcamento.Comum.Enum.TiposFaturamentoItemOrcamento;
global using TransportadoraOrcamentoContract = GalraRo.Orcamento.Comum.Contratos.TransportadoraOrcamentoContract;
