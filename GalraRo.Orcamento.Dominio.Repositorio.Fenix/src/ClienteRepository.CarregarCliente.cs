/*
 * Copies a dynamic Fenix customer object onto the domain Cliente entity through an InvokeContext
 * opened on the current Fenix session. CarregarCliente reads scalar fields, conditionally sets
 * state, city and segment, then hands the same open context to ObterEnderecos. ObterEnderecos
 * walks the customer's address list, and the classification list of each address, with Primeiro
 * and Proximo calls. The context is disposed when CarregarCliente returns, so ObterEnderecos must
 * only be called inside that using block.
 */
using GalraRo.Comum.Enum;
using GalraRo.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Clientes;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public partial class ClienteRepository : RepositoryBase, IClienteRepository
    {
        /// <summary>
        /// Realiza o de/para entre o objeto Cliente do Fenix e a entidade (de GalraRo.Cliente.Repositorios ClienteRepository.CarregarCliente).
        /// </summary>
        public Entidades.Clientes.Cliente CarregarCliente(dynamic clienteDynamic, Entidades.Clientes.Cliente cliente = null)
        {
            // The context wraps the dynamic customer, so every Read and Call below depends on it
            // staying open until the return.
            using (var ctx = new InvokeContext(FenixSession.GetCurrent(true), (object)clienteDynamic))
            {
                // A passed-in cliente is updated in place and returned; otherwise a new entity is
                // built from the same dynamic object.
                cliente = cliente ?? new Entidades.Clientes.Cliente((object)clienteDynamic);
                cliente.Codigo = ctx.Read(i => i.ObterOid(), i => clienteDynamic);
                cliente.Nome = ctx.Read(i => i.ObterNome(), i => clienteDynamic);
                cliente.RazaoSocial = ctx.Read(i => i.cRazaoSocial, i => clienteDynamic);
                cliente.Email = ctx.Read(i => i.cEmailNfe, i => clienteDynamic);
                cliente.DataNascimento = ctx.Read(i => i.dDataNascimento, i => clienteDynamic);
                cliente.CpfCnpj = ctx.Read(i => i.ObterIdentificador(), i => clienteDynamic);
                cliente.Bairro = ctx.Read(i => i.oEndereco.cBairro, i => clienteDynamic);
                // Unlike its neighbours this Read passes no second selector, so it relies on the
                // context's own target object.
                cliente.CodigoEndereco = ctx.Read(i => i.oEndereco.ObterOIDEndereco());
                cliente.Endereco = ctx.Read(i => i.oEndereco.cRua, i => clienteDynamic);
                cliente.Logradouro = ctx.Read(i => i.oEndereco.cRua, i => clienteDynamic);
                cliente.NumeroEndereco = ctx.Read(i => i.oEndereco.cNumero, i => clienteDynamic);
                cliente.ComplementoEndereco = ctx.Read(i => i.oEndereco.cComplemento, i => clienteDynamic);
                cliente.Referencia = ctx.Read(i => i.oEndereco.cReferencia, i => clienteDynamic);
                cliente.Contribuinte = ctx.Read(i => i.lContribuinte, i => clienteDynamic);
                cliente.Representante = ctx.Read(i => i.lRepresentante, i => clienteDynamic);
                cliente.Cep = ctx.Read(i => i.oEndereco.cCep, i => clienteDynamic);
                cliente.Telefone = ctx.Read(i => i.cTelefone, i => clienteDynamic);
                cliente.InscricaoEstadual = ctx.Read(i => i.cInscrEstadual, i => clienteDynamic);
                cliente.InscricaoSuframa = ctx.Read(i => i.cInscrSuframa, i => clienteDynamic);
                cliente.CodigoVendedorRelacionado = ctx.Read(i => i.ObterOIDVendedorRelacionado(), i => clienteDynamic);
                cliente.VendedorRelacionado = ctx.Read(i => i.cVendedorRelacionado, i => clienteDynamic);
                cliente.Contato = ctx.Read(i => i.cNomeContato, i => clienteDynamic);
                cliente.Apelido = ctx.Read(i => i.cApelido, i => clienteDynamic);
                cliente.Celular = ctx.Read(i => i.cCelular, i => clienteDynamic);

                // Códigos 0 e 7 de estado, cidade e segmento deixam o valor que o cliente já tinha.
                int estadoCliente = ctx.Read(i => i.oEndereco.ObterOidProvincia(), i => clienteDynamic);
                // For example, estadoCliente 7 skips SetEstado, so an existing cliente keeps its
                // state, and a new one keeps whatever its constructor set.
                if (estadoCliente != 0 && estadoCliente != 7)
                    cliente.SetEstado(estadoCliente, ctx.Read(i => i.oEndereco.cUF, i => clienteDynamic));

                int cidadeCliente = ctx.Read(i => i.oEndereco.ObterOIDCidade(), i => clienteDynamic);
                if (cidadeCliente != 0 && cidadeCliente != 7)
                    cliente.SetCidade(cidadeCliente, ctx.Read(i => i.oEndereco.cCidade, i => clienteDynamic));

                // The segment code is read as a double but still compared with the integers 0 and
                // 7.
                double segmentoCliente = ctx.Read(i => i.ObterOIDSegmento(), i => clienteDynamic);
                if (segmentoCliente != 0 && segmentoCliente != 7)
                    cliente.SetSegmento(segmentoCliente);

                // Runs before the using block ends because it reuses ctx.
                ObterEnderecos(ctx, cliente);
                return cliente;
            }
        }

        #region Metodos Privados

        /// <summary>
        /// Rebuilds the cliente's address collection from the Fenix address list, one Endereco per
        /// position reached by the Primeiro/Proximo calls.
        /// </summary>
        private void ObterEnderecos(InvokeContext context, Entidades.Clientes.Cliente cliente)
        {
            // Clearing first keeps a reloaded cliente from accumulating duplicate addresses across
            // calls.
            cliente.LimparEnderecos();

            // The returned bool drives the loop; false here means the customer gets no addresses
            // at all.
            bool possuiEndereco = context.Call(x => x.Primeiro(), y => y.oEndereco, true, false, null);

            while (possuiEndereco)
            {
                Endereco endereco = new Endereco()
                {
                    Codigo = context.Read(x => x.oEndereco.ObterOIDEndereco()),
                    Cep = context.Read(x => x.oEndereco.cCep),
                    Logradouro = context.Read(x => x.oEndereco.cRua),
                    Numero = context.Read(x => x.oEndereco.cNumero),
                    Complemento = context.Read(x => x.oEndereco.cComplemento),
                    Bairro = context.Read(x => x.oEndereco.cBairro),
                    Estado = new Estado()
                    {
                        Codigo = context.Read(x => x.oEndereco.ObterOidProvincia()),
                        Sigla = context.Read(x => x.oEndereco.cUF)
                    },
                    Cidade = new Cidade()
                    {
                        Codigo = context.Read(x => x.oEndereco.ObterOIDCidade()),
                        Nome = context.Read(x => x.oEndereco.cCidade)
                    },
                    Referencia = context.Read(x => x.oEndereco.cReferencia)
                };

                // A nested walk over the current address's classifications, started fresh for each
                // address.
                var possuiClassificacao = context.Call(x => x.Primeiro(), y => y.oEndereco.oClassificacao, true, false, null);
                
                while (possuiClassificacao)
                {
                    var registro = context.Read(x => x.ObterNaPosicaoCorrente(), y => y.oEndereco.oClassificacao);
                    // The cast to the enum succeeds for any integer, including values with no
                    // named member.
                    TipoClassificacaoEndereco classificacao = (TipoClassificacaoEndereco)context.Read(x => x.nrCategoria, y => registro);
                    endereco.AdicionarClassificacao(classificacao);
                    possuiClassificacao = context.Call(x => x.Proximo(), y => y.oEndereco.oClassificacao, true, false, null);
                }

                // Added only after all its classifications are collected.
                cliente.AdicionarEndereco(endereco);

                // Advancing here, after the inner loop, keeps the classification walk tied to the
                // address just read.
                possuiEndereco = context.Call(x => x.Proximo(), y => y.oEndereco, true, false, null);
            }
        }
        #endregion
    }
}
