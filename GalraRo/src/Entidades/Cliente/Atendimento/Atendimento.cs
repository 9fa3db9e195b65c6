/*
 * Atendimento is a record tied to a Cliente, an Atividade and a Motivo, with an optional Vendedor
 * and Pedido, contact text fields and a next-contact date. New records come from Criar, which uses
 * the protected constructor and then chains DefinirCliente, DefinirAtividade and DefinirMotivo.
 * Saved records come from Obter through the static Repository. Each Definir method returns the
 * same instance for chaining, and calls the related entity's repository only when the requested
 * code differs from the one already held.
 */
using System;
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Vendedor;
using GalraRo.Repositorios.Cliente.Atendimento;
using GalraRo.Repositorios.Comum;
using GalraRo.Regras.Cliente;
using GalraRo.Repositorios.Cliente;
using GalraRo.Repositorios.Vendedor;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring;
using GalraRo.Entidades.Venda;
using GalraRo.Regras.Vendedor;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Cliente.Atendimento
{
    public class Atendimento : DomainBaseRepository<Atendimento, IAtendimentoRepository>
    {
        /// <summary>
        /// Protected, so outside code goes through Criar; Data gets the local DateTime.Now here and
        /// has a protected setter.
        /// </summary>
        protected Atendimento() 
        {
            Data = DateTime.Now;
        }

        public virtual GalraRo.Entidades.Cliente.Atendimento.Atividade Atividade { get; protected set; }

        public virtual Cliente Cliente { get; protected set; }

        public virtual int Codigo { get; protected set; }

        public virtual string Contato { get; set; }

        public virtual DateTime Data { get; protected set; }

        public virtual DateTime? DataProximoContato { get; set; }

        public virtual bool Lido { get; protected set; }

        public virtual Motivo Motivo { get; protected set; }

        public virtual GalraRo.Entidades.Venda.Pedido Pedido { get; protected set; }

        public virtual string Telefone { get; set; }

        public virtual string Texto { get; set; }

        public virtual GalraRo.Entidades.Vendedor.Vendedor Vendedor { get; protected set; }

        /// <summary>
        /// A missing record becomes a DomainLayerException naming the code, so Obter never returns
        /// null.
        /// </summary>
        public static Atendimento Obter(int codigo)
        {
            Atendimento atendimento = Repository.Get(codigo);

            if (atendimento == null)
                throw new DomainLayerException(string.Format("Atendimento {0} não encontrado", codigo));

            return atendimento;
        }

        public static Atendimento Criar(int codigoCliente, string codigoAtividade, string codigoMotivo)
        {
            Atendimento atendimento = new Atendimento();

            atendimento
                .DefinirCliente(codigoCliente)
                .DefinirAtividade(codigoAtividade)
                .DefinirMotivo(codigoMotivo);

            return atendimento;
        }

        public virtual Atendimento DefinirLido(bool lido)
        {            
            Lido = lido;            
            return this;
        }

        public virtual Atendimento DefinirCliente(int codigo)
        {
            // With no Cliente held, Cliente?.Codigo is null and never equals codigo, so the lookup
            // runs; when a Cliente with code 42 is already held, DefinirCliente(42) returns
            // without a repository call.
            if (Cliente?.Codigo == codigo)
            {
                return this;
            }

            Cliente = Cliente.Repository.Obter(codigo);
            return this;
        }

        public virtual Atendimento DefinirAtividade(string codigo)
        {
            // Both sides are strings, so with Atividade null and codigo null this test is true and
            // Atividade stays null; DefinirMotivo and DefinirVendedor behave the same way.
            if (Atividade?.Codigo == codigo)
            {
                return this;
            }

            // Get's result is stored as returned, with no not-found exception like the one in
            // Obter.
            Atividade = Atividade.Repository.Get(codigo);
            return this;
        }

        public virtual Atendimento DefinirMotivo(string codigo)
        {
            if (Motivo?.Codigo == codigo)
            {
                return this;
            }

            Motivo = Motivo.Repository.Get(codigo);

            return this;
        }

        public virtual Atendimento DefinirVendedor(string codigo)
        {
            if (Vendedor?.Codigo == codigo)
            {
                return this;
            }

            Vendedor = GalraRo.Entidades.Vendedor.Vendedor.Repository.Obter(codigo);
            return this;
        }

        public virtual Atendimento DefinirPedido(int numero)
        {
            if (Pedido?.Numero == numero)
            {
                return this;
            }

            Pedido = GalraRo.Entidades.Venda.Pedido.Repository.Get(numero);
            return this;
        }
    }
}
