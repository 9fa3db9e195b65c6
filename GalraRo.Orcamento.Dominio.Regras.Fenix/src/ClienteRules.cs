/*
 * Works out which contact fields a client registration requires from numeric parameter strings,
 * and writes a client entity into a Fenix dynamic object through an InvokeContext. Salvar reuses
 * the entity's dynamic instance or creates one, positions on the stored record when a code is set,
 * and copies the fields. It then calls AdicionarOuAtualizarEndereco for the main address and for
 * each extra address, saves, and reads the code back. The address helper works on whichever
 * address Adicionar or PosicionarNoOID made current, so its field writes must follow that
 * positioning.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Enum;
using GalraRo.Dominio.Entidades;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Dominio.Entidades.Clientes;
using GalraRo.Orcamento.Dominio.MotorRegras;
using Spring.Caching;
using System.Linq;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public class ClienteRules : IClienteRules
    {
        /// <summary>
        /// Class name used only when Salvar has to create a new dynamic instance.
        /// </summary>
        private const string ClienteClasse = "ClienteOrcamento";

        public RegrasClienteContract ObterRegrasCadastroCliente(string parametroEmail, string parametroTelefone)
        {
            // Values not listed in a switch leave that flag at its default, for example a phone
            // parameter of "5".
            var regrasCliente = new RegrasClienteContract();

            // Both "1" and "2" make email required.
            switch (parametroEmail)
            {
                case ("1"):
                case ("2"):
                    regrasCliente.Email = true;
                    break;
                case ("0"):
                    regrasCliente.Email = false;
                    break;
            }

            // Phone flag per value: "1", "3" and "4" require it, while "0" and "2" do not.
            switch (parametroTelefone)
            {
                case ("0"):
                    regrasCliente.Telefone = false;
                    break;
                case ("1"):
                    regrasCliente.Telefone = true;
                    break;
                case ("2"):
                    regrasCliente.Telefone = false;
                    break;
                case ("3"):
                    regrasCliente.Telefone = true;
                    break;
                case ("4"):
                    regrasCliente.Telefone = true;
                    break;
            }

            // The same phone parameter is read again to set the mobile flag. For example, "2"
            // gives Telefone false and Celular true, "3" or "4" require both, and "0" requires
            // neither.
            switch (parametroTelefone)
            {
                case ("0"):
                    regrasCliente.Celular = false;
                    break;
                case ("1"):
                    regrasCliente.Celular = false;
                    break;
                case ("2"):
                    regrasCliente.Celular = true;
                    break;
                case ("3"):
                    regrasCliente.Celular = true;
                    break;
                case ("4"):
                    regrasCliente.Celular = true;
                    break;
            }

            return regrasCliente;
        }

        [InvalidateCache("ObterClienteCache", Keys = "'codigoCliente=' + #cliente.Codigo")]
        public void Salvar(Entidades.Clientes.Cliente cliente)
        {
            // A client without a dynamic instance gets a new one in the current Fenix session;
            // otherwise the existing instance is wrapped.
            InvokeContext v = cliente.DynamicInstance == null ? new InvokeContext(FenixSession.GetCurrent(), ClienteClasse, false) : new InvokeContext(cliente);

            // Keeps the new instance on the entity so a later save reuses it instead of creating
            // another.
            if (cliente.DynamicInstance == null)
                cliente.DynamicInstance = v.DynamicInstance;

            // Codigo 0 marks a new client; any other value positions the instance on the stored
            // record first.
            if (cliente.Codigo != 0)
                v.Call(i => i.DefinirValor(cliente.Codigo), true);

            // Removes dots, hyphens and slashes, so "12.345.678/0001-90" becomes "12345678000190".
            // CpfCnpj must not be null.
            v.Call(i => i.cIdentificador = cliente.CpfCnpj.Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty));
            v.Call(i => i.cNome = cliente.Nome);
            v.Call(i => i.cRazaoSocial = cliente.RazaoSocial);
            v.Call(i => i.cEmailNfe = cliente.Email);
            v.Call(i => i.cTelefone = cliente.Telefone);
            v.Call(i => i.cCelular = cliente.Celular);

            // A null birth date leaves whatever value the instance already holds.
            if (cliente.DataNascimento != null)
                v.Call(i => i.dDataNascimento = cliente.DataNascimento.Value);

            // The main address carries only the delivery classification, so the helper drops any
            // other classification it has.
            var endereco = new Endereco
            {
                Codigo = cliente.CodigoEndereco,
                Classificacoes = new[] { TipoClassificacaoEndereco.Entrega }.ToList(),
                Cidade = cliente.Cidade,
                Bairro = cliente.Bairro,
                Cep = cliente.Cep,
                Logradouro = cliente.Endereco,
                Numero = cliente.NumeroEndereco,
                Complemento = cliente.ComplementoEndereco,
                Referencia = cliente.Referencia,
            };

            AdicionarOuAtualizarEndereco(v, endereco);

            v.Call(i => i.cInscrEstadual = cliente.InscricaoEstadual);
            v.Call(i => i.lContribuinte = cliente.Contribuinte);
            v.Call(i => i.cInscrSuframa = cliente.InscricaoSuframa);
            v.Call(i => i.cVendedorRelacionado = cliente.VendedorRelacionado);
            v.Call(i => i.cApelido = cliente.Apelido);
            v.Call(i => i.cNomeContato = cliente.Contato);
            // Segmento must be set.
            v.Call(i => i.DefinirSegmentoPorOID(cliente.Segmento.Codigo));

            // Each extra address is added or repositioned by its own Codigo.
            if (cliente.Enderecos != null && cliente.Enderecos.Any())
                foreach (var item in cliente.Enderecos)
                    AdicionarOuAtualizarEndereco(v, item);

            // Messages gathered while setting fields are raised before the save is attempted.
            v.ThrowUserMessageIfExists();
            v.ThrowErrorsIfExists();

            if (!v.Call(i => i.GravarAvulso()))
            {
                v.ThrowUserMessageIfExists();
                v.ThrowErrorsIfExists();
            }

            // Reading the OID back gives a newly created client its generated code.
            cliente.Codigo = v.Call(i => i.ObterOID());
        }

        private void AdicionarOuAtualizarEndereco(InvokeContext context, Endereco endereco)
        {
            // Code 0 appends a new address and makes it current; otherwise the existing address is
            // positioned by its OID.
            if (endereco.Codigo == 0)
            {
                context.Call(i => i.oEndereco.Adicionar());
            }
            else
            {
                context.Call(i => i.oEndereco.PosicionarNoOID(endereco.Codigo), true);
            }

            // Walks the current address's classifications from the first, using 1-based positions,
            // and collects those not in the wanted list. A null list marks all of them.
            var existeClassificacao = context.Call(i => i.Primeiro(), i => i.oEndereco.oClassificacao);
            var indice = 1;
            var indicesRemover = new System.Collections.Generic.List<int>();
            while (existeClassificacao)
            {
                var classificacao = context.Read(i => i.ObterNaPosicaoCorrente(), i => i.oEndereco.oClassificacao);

                var tipoClassificacao = (TipoClassificacaoEndereco)context.Read(i => i.nrCategoria, i => classificacao);
                if (endereco.Classificacoes == null || endereco.Classificacoes.All(e => e != tipoClassificacao))
                {
                    indicesRemover.Add(indice);
                }

                existeClassificacao = context.Call(i => i.Proximo(), i => i.oEndereco.oClassificacao);
                indice++;
            }

            // Removing from the highest position down keeps lower positions valid. With positions
            // 1 and 3, removing 3 first leaves 1 in place, while removing 1 first would shift 3 to
            // 2.
            indicesRemover.Reverse();
            foreach (var indiceRemover in indicesRemover)
                context.Call(i => i.Remover(indiceRemover), i => i.oEndereco.oClassificacao);

            if (endereco.Classificacoes != null && endereco.Classificacoes.Any())
                foreach (var classificacao in endereco.Classificacoes)
                {
                    var oidClassificacao = (int)classificacao;

                    // Only missing classifications are added, so repeated saves do not duplicate
                    // them.
                    if (!context.Read(i => i.VerificarClassificacao(oidClassificacao), i => i.oEndereco.oClassificacao))
                        context.Call(i => i.Adicionar(oidClassificacao), i => i.oEndereco.oClassificacao);
                }

            // Cidade must not be null.
            context.Call(i => i.oEndereco.DefinirCidadePeloOid(endereco.Cidade.Codigo));
            context.Call(i => i.oEndereco.cBairro = endereco.Bairro);
            context.Call(i => i.oEndereco.cCep = endereco.Cep);
            context.Call(i => i.oEndereco.cRua = endereco.Logradouro);
            context.Call(i => i.oEndereco.cNumero = endereco.Numero);
            context.Call(i => i.oEndereco.cComplemento = endereco.Complemento);
            context.Call(i => i.oEndereco.cReferencia = endereco.Referencia);
        }
    }
}
