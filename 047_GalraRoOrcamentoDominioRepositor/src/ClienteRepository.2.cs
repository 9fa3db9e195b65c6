using GalraRo.Comum.Enum;
using GalraRo.Core.Utils;
using GalraRo.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Clientes;
using GalraRo.Orcamento.Dominio.Info;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Criterios;
using GalraRo.Orcamento.Comum.Consultas.Informacoes;
using GalraRo.Orcamento.Dominio.Repositorios.QueryBuilder;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public partial class ClienteRepository : RepositoryBase, IClienteRepository
    {
        #region Metodos Privados

        /// <summary>
        /// Rebuilds the client's address list from the back-office address cursor, reading each
        /// address and then its classifications before moving on to the next one.
        /// </summary>
        private void ObterEnderecos(InvokeContext context, Cliente cliente)
        {
            // Clearing first means repeated loads replace the list rather than appending
            // duplicates; with no addresses the client ends up empty.
            cliente.LimparEnderecos();

            // Primeiro positions the cursor on the first address and returns false when none
            // exist, so the loop runs zero times.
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

                // Classifications form a nested cursor under the current address, so they must be
                // fully read before Proximo moves the outer cursor.
                var possuiClassificacao = context.Call(x => x.Primeiro(), y => y.oEndereco.oClassificacao, true, false, null);
                
                while (possuiClassificacao)
                {
                    var registro = context.Read(x => x.ObterNaPosicaoCorrente(), y => y.oEndereco.oClassificacao);
                    // nrCategoria is cast directly to the enum, so an unknown number still becomes
                    // a classification value.
                    TipoClassificacaoEndereco classificacao = (TipoClassificacaoEndereco)context.Read(x => x.nrCategoria, y => registro);
                    endereco.AdicionarClassificacao(classificacao);
                    possuiClassificacao = context.Call(x => x.Proximo(), y => y.oEndereco.oClassificacao, true, false, null);
                }

                cliente.AdicionarEndereco(endereco);

                // Proximo returns false past the last address, which ends the loop.
                possuiEndereco = context.Call(x => x.Proximo(), y => y.oEndereco, true, false, null);
            }
        }
        #endregion
    }
}
