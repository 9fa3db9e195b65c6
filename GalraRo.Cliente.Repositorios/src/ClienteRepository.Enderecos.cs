/*
 * Rebuilds a client's address list by walking a cursor of addresses through the invoke context and
 * copying each address's fields into a new address entity. For each address, a nested cursor over
 * its classifications adds each category to that entity. Every Read depends on where the cursor
 * currently sits, so reads must happen between the Primeiro and Proximo calls that move it.
 */
using GalraRo.Comum;
using GalraRo.Entidades.Cliente;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Cliente;
using GalraRo.Spring.Data.NHibernate;

namespace GalraRo.Cliente.Repositorios
{
    public partial class ClienteRepository : RepositoryBase<Entidades.Cliente.Cliente>, IClienteRepository
    {
        #region Methods

        private void ObterEnderecos(InvokeContext context, Entidades.Cliente.Cliente cliente)
        {
            // This runs before any address is added, so it acts only on what the client held
            // before this walk.
            cliente.LimparEnderecos();

            // The bool from Primeiro drives the loop; false means there is no address and nothing
            // is added.
            bool enderecos = context.Call(n => n.Primeiro(), n => n.oEndereco);

            while (enderecos)
            {
                var oEnderecoCliente = new EnderecoCliente(cliente);
                {
                    oEnderecoCliente.Codigo = context.Read(n => n.oEndereco.ObterOIDEndereco());
                    oEnderecoCliente.Cep = context.Read(n => n.oEndereco.cCep);
                    oEnderecoCliente.Logradouro = context.Read(n => n.oEndereco.cRua);
                    oEnderecoCliente.Numero = context.Read(n => n.oEndereco.cNumero);
                    oEnderecoCliente.Complemento = context.Read(n => n.oEndereco.cComplemento);
                    oEnderecoCliente.Bairro = context.Read(n => n.oEndereco.cBairro);
                    oEnderecoCliente.Estado = new Entidades.Comum.Estado()
                    {
                        Codigo = context.Read(n => n.oEndereco.ObterOidProvincia()),
                        Sigla = context.Read(n => n.oEndereco.cUF)
                    };
                    oEnderecoCliente.Cidade = new Entidades.Comum.Cidade()
                    {
                        Codigo = context.Read(n => n.oEndereco.ObterOIDCidade()),
                        Nome = context.Read(n => n.oEndereco.cCidade)
                    };
                    oEnderecoCliente.Referencia = context.Read(n => n.oEndereco.cReferencia);
                }

                // The inner cursor restarts for each address, so the classifications read belong
                // to the address currently positioned.
                var classificacoes = context.Call(n => n.Primeiro(), n => n.oEndereco.oClassificacao);

                while (classificacoes)
                {
                    TipoClassificacaoEndereco tipoClassific;

                    var classificacao = context.Read(n => n.ObterNaPosicaoCorrente(), n => n.oEndereco.oClassificacao);

                    // The category number read from the current classification becomes the enum
                    // value stored on the address.
                    tipoClassific = (TipoClassificacaoEndereco)context.Read(n => n.nrCategoria, n => classificacao);

                    oEnderecoCliente.AdicionarClassificacao(tipoClassific);
                    classificacoes = context.Call(n => n.Proximo(), n => n.oEndereco.oClassificacao);
                }

                // The address is added only after all its classifications are attached; Proximo
                // then advances, and false ends the outer loop.
                cliente.AdicionarEndereco(oEnderecoCliente);
                enderecos = context.Call(n => n.Proximo(), n => n.oEndereco);
            }
        }

        #endregion Methods
    }
}
