/*
 * Saves a client into the Fenix system by driving a dynamic object through one InvokeContext:
 * Salvar positions on the existing record or starts a new one, sets each field with a separate
 * call, then persists and reads back the OID. Addresses go through AdicionarOuAtualizarEndereco,
 * which selects or adds an address sub-object, syncs its classifications, then sets its fields.
 * AtualizarClassificacoes runs the same sync on the client's own classification list. Both syncs
 * remove categories missing from the requested list before adding absent ones. Every call acts on
 * whatever record or address the context is currently positioned on, so call order matters.
 */
using System;
using System.Linq;
using GalraRo.Comum;
using GalraRo.Dominio;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Integracao.Fenix;
using Spring.Caching;

namespace GalraRo.Cliente.Regras
{
    public class ClienteRules : GalraRo.Regras.Cliente.IClienteRules
    {
        /// <summary>
        /// Name of the Fenix class each Salvar call opens through InvokeContext.
        /// </summary>
        private const string ClienteClasse = "ClienteOrcamento";

        /// <summary>
        /// Evicts the ObterClienteCache entry keyed by the client's Codigo, so later cached reads
        /// see the saved data.
        /// </summary>
        [InvalidateCache("ObterClienteCache", Keys = "'codigoCliente=' + #cliente.Codigo")]
        public void Salvar(Entidades.Cliente.Cliente cliente)
        {
            var context = new InvokeContext(FenixSession.GetCurrent(true), ClienteClasse, false);

            if (cliente.DynamicInstance == null)
                cliente.DynamicInstance = context.DynamicInstance;

            // Codigo 0 marks a new client; otherwise DefinirValor loads the existing record so the
            // setters below update it instead of creating one.
            if (cliente.Codigo != 0)
                context.CallWithoutUserMessages(i => i.DefinirValor(cliente.Codigo));

            // Passando os dinâmicos para o Fenix
            context.Call(i => i.cIdentificador = cliente.CpfCnpj.Replace(".", String.Empty).Replace("-", String.Empty).Replace("/", String.Empty));
            
            context.Call(i => i.cNome = cliente.Nome);
            context.Call(i => i.cRazaoSocial = cliente.RazaoSocial);
            context.Call(i => i.cEmailNfe = cliente.Email);
            context.Call(i => i.cTelefone = cliente.Telefone);
            context.Call(i => i.cCelular = cliente.Celular);
            
            // When the date is absent, no value is sent and the existing Fenix value is not
            // touched.
            if (cliente.DataNascimento.HasValue)
                context.Call(i => i.dDataNascimento = cliente.DataNascimento.Value);

            // The main address always carries the correspondence, delivery and billing kinds, so
            // any other kind it had is removed in the call below.
            var endereco = new Endereco
            {
                Codigo = cliente.CodigoEndereco,
                Classificacoes = new System.Collections.Generic.List<TipoClassificacaoEndereco>{TipoClassificacaoEndereco.Correspondencia, TipoClassificacaoEndereco.Entrega, TipoClassificacaoEndereco.Cobranca},
                Cidade = cliente.Cidade,
                Bairro = cliente.Bairro,
                Cep = cliente.Cep,
                Logradouro = cliente.Endereco,
                Numero = cliente.NumeroEndereco,
                Complemento = cliente.ComplementoEndereco,
                Referencia = cliente.Referencia
            };

            // A CodigoEndereco of 0 adds a new address; any other value overwrites that existing
            // address.
            AdicionarOuAtualizarEndereco(context, endereco);

            context.Call(i => i.cInscrEstadual = cliente.InscricaoEstadual);
            context.Call(i => i.lContribuinte = cliente.Contribuinte);
            context.Call(i => i.cInscrSuframa = cliente.InscricaoSuframa);
            // A null or empty salesperson is sent as an empty string.
            context.Call(i => i.cVendedorRelacionado = String.IsNullOrEmpty(cliente.VendedorRelacionado)? string.Empty: cliente.VendedorRelacionado);
            context.Call(i => i.cApelido = cliente.Apelido);
            context.Call(i => i.cNomeContato = cliente.Contato);
            // Requires cliente.Segmento to be set, since its Codigo is read without a check.
            context.Call(i => i.DefinirSegmentoPorOID(cliente.Segmento.Codigo));

            // Extra addresses are written after the main one, each under the same add-or-update
            // rules.
            if (cliente.Enderecos != null && cliente.Enderecos.Any())
            {
                foreach (var endereco1 in cliente.Enderecos)
                    AdicionarOuAtualizarEndereco(context, endereco1);
            }

            // A null list clears every client classification.
            AtualizarClassificacoes(context, cliente.Classificacoes);

            // Persists only after every setter above has run; fields set after this would not be
            // saved.
            context.Call(i => i.GravarAvulso());

            // Writes the OID back so a new client leaves with its assigned code.
            cliente.Codigo = context.Call(i => i.ObterOID());
        }

        /// <summary>
        /// Positions the context on the address, makes its classifications match
        /// endereco.Classificacoes, then sets its fields. Later calls on oEndereco act on this
        /// address.
        /// </summary>
        private void AdicionarOuAtualizarEndereco(InvokeContext context, Endereco endereco)
        {
            if (endereco.Codigo == 0)
                context.Call(i => i.Adicionar(), i => i.oEndereco);
            else
                context.Call(i => i.PosicionarNoOID(endereco.Codigo), i => i.oEndereco);

            int indice = context.Call(i => i.ObterQuantidade(), i => i.oEndereco.oClassificacao);
            
            //Limpa classificações anteriores
            while (indice > 0)
            {
                // Walks from the last index down to 1, so removing an item never shifts ones still
                // to be visited; with three items, removing item 3 leaves items 1 and 2 in place.
                var classificacao = context.Read(i => i.Obter(indice), i => i.oEndereco.oClassificacao);
                var tipoClassificacao = (TipoClassificacaoEndereco)context.Read(i => i.nrCategoria, i => classificacao);
                // A null list removes every classification on the address.
                if (endereco.Classificacoes == null || endereco.Classificacoes.All(e => (int) e != (int) tipoClassificacao))
                    context.Call(i => i.Remover(indice), i => i.oEndereco.oClassificacao);

                indice--;
            }

            //Atribui classificações passadas
            if (endereco.Classificacoes != null && endereco.Classificacoes.Any())
            {
                foreach (var classificacao1 in endereco.Classificacoes)
                {
                    var itemClassificacao = (int)classificacao1;
                    // Checking first keeps categories that survived the removal pass from being
                    // added twice.
                    bool jaExiste = context.Read(i => i.VerificarClassificacao(itemClassificacao), i => i.oEndereco.oClassificacao);
                    if (!jaExiste)
                        context.Call(i => i.Adicionar(itemClassificacao), i => i.oEndereco.oClassificacao);
                }
            }

            // Requires endereco.Cidade to be non-null.
            context.Call(i => i.DefinirCidadePeloOid(endereco.Cidade.Codigo), i => i.oEndereco);
            context.Call(i => i.cBairro = endereco.Bairro, i => i.oEndereco);
            context.Call(i => i.cCep = endereco.Cep, i => i.oEndereco);
            context.Call(i => i.cRua = endereco.Logradouro, i => i.oEndereco);
            context.Call(i => i.cNumero = endereco.Numero, i => i.oEndereco);
            context.Call(i => i.cComplemento = endereco.Complemento, i => i.oEndereco);
            context.Call(i => i.cReferencia = endereco.Referencia, i => i.oEndereco);
        }

        /// <summary>
        /// Same remove-then-add sync as the address version, but on the client's own
        /// classifications with plain integer categories.
        /// </summary>
        private void AtualizarClassificacoes(InvokeContext context, System.Collections.Generic.IList<int> classificacoes)
        {
            int indice = context.Call(i => i.ObterQuantidade(), i => i.oClassificacao);

            //Limpa classificações anteriores
            while (indice > 0)
            {
                var classificacao = context.Read(i => i.Obter(indice), i => i.oClassificacao);
                var tipoClassificacao = context.Read(i => i.nrCategoria, i => classificacao);
                // A null list removes all existing classifications, and nothing is added
                // afterwards.
                if (classificacoes == null || classificacoes.All(e => e != tipoClassificacao))
                {
                    context.Call(i => i.Remover(indice), i => i.oClassificacao);
                }
                indice--;
            }

            //Atribui classificações passadas
            if (classificacoes != null)
            {
                foreach (var classificacao in classificacoes)
                {
                    var itemClassificacao = classificacao;
                    bool jaExiste = context.Read(i => i.VerificarClassificacao(itemClassificacao), i => i.oClassificacao);
                    if (!jaExiste)
                    {
                        context.Call(i => i.Adicionar(itemClassificacao), i => i.oClassificacao);
                    }
                }
            }
        }

    }
}
