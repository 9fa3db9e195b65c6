/*
 * Exposes service records (Atendimento) to callers as contracts: listing, reading, marking read or
 * unread, saving, and listing activities by description. Each method runs in a Spring transaction,
 * read-only for queries. Results are converted with Transform or TransformList, and a null from
 * the repository or lookup becomes a null return. Writes go through the entity's fluent setters
 * and end with SaveOrUpdate.
 */
using GalraRo.Cliente.Contratos.Atendimento;
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Cliente.Atendimento;
using GalraRo.Repositorios.Cliente.Atendimento;
using GalraRo.Spring.Data;
using Spring.Transaction.Interceptor;
using System;
using System.Collections.Generic;

namespace GalraRo.Cliente.Servicos
{
    public class AtendimentoService : IAtendimentoService
    {
        [Transaction(ReadOnly = true)]
        public PageMessage<AtendimentoContract> Listar(FiltrosListarAtendimentoContract filtros)
        {
            var result = DomainBaseRepository<Atendimento, IAtendimentoRepository>.Repository.Listar(filtros);
            return result != null ? result.Transform<PageMessage<AtendimentoContract>>() : null;
        }

        [Transaction]
        public void DefinirLeitura(int codigoAtendimento, bool lido)
        {
            Atendimento.Obter(codigoAtendimento).DefinirLido(lido).SaveOrUpdate();
        }

        [Transaction(ReadOnly = true)]
        public AtendimentoContract Obter(int codigo)
        {
            var result = Atendimento.Obter(codigo);
            return result != null ? result.Transform<AtendimentoContract>() : null;
        }

        [Transaction]
        public void Salvar(SalvarAtendimentoContract contract)
        {
            // With a Codigo, the record is loaded from the repository. Without one, a new entity
            // is created from the client, activity and motive codes.
            var atendimento = contract.Codigo.HasValue ? DomainBaseRepository<Atendimento, IAtendimentoRepository>.Repository.Get(contract.Codigo.Value) : Atendimento.Criar(contract.CodigoCliente, contract.CodigoAtividade, contract.CodigoMotivo);
            if (atendimento == null && contract.Codigo.HasValue)
                throw new Core.Exceptions.DomainLayerException(string.Format("Atendimento {0} não encontrado", contract.Codigo));

            if (atendimento == null)
                throw new Core.Exceptions.DomainLayerException("Não foi possível criar uma instância de Atendimento");

            // Loaded records do not pick up client, activity and motive from Get, so they are
            // reassigned here. New records already got them from Criar.
            if (contract.Codigo.HasValue)
            {
                atendimento.DefinirCliente(contract.CodigoCliente)
                    .DefinirAtividade(contract.CodigoAtividade)
                    .DefinirMotivo(contract.CodigoMotivo);
            }

            // Seller and order change only when supplied. An empty seller code or a missing order
            // number leaves the current value in place.
            if (!String.IsNullOrEmpty(contract.CodigoVendedor))
                atendimento.DefinirVendedor(contract.CodigoVendedor);

            if (contract.NumeroPedido.HasValue)
                atendimento.DefinirPedido(contract.NumeroPedido.Value);

            // These four fields are copied unconditionally, so a null in the contract clears the
            // stored value.
            atendimento.Contato = contract.Contato;
            atendimento.DataProximoContato = contract.DataProximoContato;
            atendimento.Telefone = contract.Telefone;
            atendimento.Texto = contract.Texto;

            atendimento.SaveOrUpdate();
        }

        [Transaction(ReadOnly = true)]
        public IList<AtividadeContract> ListarAtividadesPorDescricao(string descricao)
        {
            var result = DomainBaseRepository<Atividade, IAtividadeRepository>.Repository.ListarPorDescricao(descricao);
            return result != null ? result.TransformList<AtividadeContract>() : null;
        }
    }
}
