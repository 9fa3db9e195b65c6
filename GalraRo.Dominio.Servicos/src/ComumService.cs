/*
 * Exposes shared lookups, system parameters and outgoing e-mail to callers as contract objects.
 * Most methods fetch entities through a static repository accessor and map them with Transform or
 * TransformList, returning null rather than an empty list when the repository returns null. E-mail
 * sending reads its SMTP settings from system parameters before building a fluent gateway.
 * Parameter reads go through ObterParametros, which ObterParametro wraps for a single name.
 */
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Comum.Servicos;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Comum;
using GalraRo.Regras.Comum;
using GalraRo.Repositorios.Comum;
using GalraRo.Spring;
using GalraRo.Web;
using Spring.Transaction.Interceptor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Dominio.Servicos
{
    public class ComumService : IComumService
    {
        #region Public

        #region ComunicacaoEmail

        [Transaction(ReadOnly = true)]
        public void EnviarEmail(EnviarEmailContract email)
        {
            // Settings are read on every send, so a changed parameter takes effect on the next
            // call. The sender given in the contract takes precedence over the configured sender
            // address.
            var servidor = Parametro.Obter("EMAIL_ORC_SERVIDOR_SMTP");
            var porta = Parametro.Obter("PORTA_COMUNICACAO_ENVIO_EMAIL");
            var endereco = !string.IsNullOrEmpty(email.Remetente) ? email.Remetente : Parametro.Obter("EMAIL_ORC_ENDERECO_REMETENTE");
            var usuario = Parametro.Obter("EMAIL_USUARIO_REMETENTE");
            var senha = Parametro.Obter("EMAIL_SENHA_REMETENTE");
            var autenticacao = Parametro.Obter<ProtocoloEmail>("EMAIL_ORC_PROTOCOLO_AUTENTICACAO");

            // The checks cover the server, port, sender and user; the gateway is built only after
            // all four pass.
            if (String.IsNullOrEmpty(servidor))
                throw new DomainLayerException("Parâmetro 'Envio de Email pelo Orçamento, nome do servidor SMTP' configurado incorretamente");

            if (String.IsNullOrEmpty(porta))
                throw new DomainLayerException("Parâmetro 'Envio de Email pelo Orçamento, porta  de comunicação para envio de email' configurado incorretamente");

            if (String.IsNullOrEmpty(endereco))
                throw new DomainLayerException("Parâmetro 'Envio de Email pelo Orçamento, endereço a substituir o cadastrado na forma de comunicação' configurado incorretamente");

            if (String.IsNullOrEmpty(usuario))
                throw new DomainLayerException("Parâmetro 'Envio de Email pelo Orçamento, Usuário para envio de email utilizando autenticação' configurado incorretamente");

            // SSL is turned on whenever the configured protocol is any value other than the enum's
            // default. Recipients are joined into one comma-separated string, e.g. ["a@x", "b@y"]
            // becomes "a@x,b@y"; Aggregate throws InvalidOperationException when Destinatarios is
            // empty.
            var gateway = EmailGateway.New(servidor, porta.ToInt32())
                .Ssl(autenticacao != default(ProtocoloEmail))
                .Credentials(usuario, senha)
                .From(endereco)
                .To(email.Destinatarios.Aggregate((i, j) => $"{i},{j}"))
                .CCList(email.ListaCopia)
                .BccList(email.ListaCopiaOculta)
                .Subject(email.Assunto)
                .Html(email.Mensagem);

            // Attachments are optional; a null list sends the message without any.
            if (email.Anexos != null)
            {
                foreach (var anexo in email.Anexos)
                {
                    gateway.Attach(anexo.NomeArquivo, anexo.Arquivo);
                }
            }

            gateway.Send();
        }

        #endregion ComunicacaoEmail

        #region Endereco

        public IList<BairroContract> ListarBairrosPreCadastrados(string bairro = null)
        {
            // Passes the optional filter straight to the repository; a null name is forwarded as
            // is.
            var entidades = GalraRo.Spring.Data.DomainBaseNoRules<Bairro, IEnderecoRepository>.Repository.ListarBairrosPreCadastrados(bairro);
            return entidades != null ? entidades.TransformList<BairroContract>() : null;
        }

        public IList<CidadeContract> ListarCidades(int codigoEstado)
        {
            var entidades = GalraRo.Spring.Data.DomainBaseRepository<Cidade, ICidadeRepository>.Repository.ListarCidadesPorEstado(codigoEstado);
            return entidades != null ? entidades.TransformList<CidadeContract>() : null;
        }

        public IList<ClassificacaoEnderecoContract> ListarClassificacoesEndereco()
        {
            var entidades = GalraRo.Spring.Data.DomainBase<Endereco, IEnderecoRepository, IEnderecoRules>.Repository.ListarClassificacoes();
            return entidades != null ? entidades.TransformList<ClassificacaoEnderecoContract>() : null;
        }

        public IList<EstadoContract> ListarEstados()
        {
            var entidades = GalraRo.Spring.Data.DomainBaseRepository<Estado, IEstadoRepository>.Repository.Listar();
            return entidades != null ? entidades.TransformList<EstadoContract>() : null;
        }

        [Transaction(ReadOnly = true)]
        public IList<UnidadeMedidaContract> ListarUnidadesMedida()
        {
            var entidades = GalraRo.Spring.Data.DomainBaseRepository<UnidadeMedida, IUnidadeMedidaRepository>.Repository.Listar();
            return entidades != null ? entidades.TransformList<UnidadeMedidaContract>() : null;
        }

        public EnderecoContract ObterEnderecoPorCep(string cep)
        {
            var entidade = GalraRo.Spring.Data.DomainBase<Endereco, IEnderecoRepository, IEnderecoRules>.Repository.ObterEnderecoPorCep(cep);
            return entidade != null ? entidade.Transform<EnderecoContract>() : null;
        }

        #endregion Endereco

        #region Parametro

        /// <summary>
        /// Reuses the batch lookup with a one-element list, so the result is the first entry's
        /// value or null.
        /// </summary>
        public string ObterParametro(string nomeInterno)
        {
            var parametro = ObterParametros(new List<string>() { nomeInterno });

            var valor = (parametro != null && parametro.Any()) ? parametro.First().Valor : null;

            // Lowercase "s" or "n" flags become "S" or "N", so callers can compare against
            // uppercase. Names containing "SENHA" are left untouched, since such a value must be
            // returned exactly as stored.
            if (valor != null && (valor == "s" || valor == "n") && !nomeInterno.Contains("SENHA"))
            {
                valor = valor.ToUpper();
            }

            return valor;
        }

        public IList<ParametroContract> ObterParametros(IList<string> nomes)
        {
            // A null or empty list returns null rather than an empty list.
            if (nomes == null || !nomes.Any())
                return null;

            // Select is lazy; the repository is queried once per name only when ToList runs below,
            // in input order, and a duplicated name is queried twice.
            var parametros = nomes.Select(nome => new ParametroContract()
            {
                Nome = nome,
                Valor = GalraRo.Spring.Data.DomainBase<Parametro, IParametroRepository, IParametroRules>.Repository.ObterParametro(nome)
            });

            return parametros.ToList();
        }

        public string ObterVersaoDLL()
        {
            // The repository is resolved from the object factory on each call instead of through
            // the static accessors the other methods use.
            var sistemaRepository = ObjectFactory.GetObject<ISistemaRepository>();
            return sistemaRepository.ObterVersaoDll();
        }

        public bool ParametroIgual(string nomeInterno, string valor, bool caseSensitive = false)
        {
            // Comparison is delegated entirely to the Parametro entity; case is ignored unless
            // caseSensitive is true.
            return Parametro.Igual(nomeInterno, valor, caseSensitive);
        }

        #endregion Parametros

        #region Item

        [Transaction(ReadOnly = true)]
        public ItemContract ObterItemPorCodigoItem(string codigoItem)
        {
            var item = GalraRo.Spring.Data.DomainBaseRepository<Item, IItemRepository>.Repository.ObterPorCodigoItem(codigoItem);
            return item != null ? item.Transform<ItemContract>() : null;
        }

        #endregion Item

        #region Motivo

        [Transaction(ReadOnly = true)]
        public IList<MotivoContract> ListarMotivos()
        {
            // Loads every Motivo row without filtering.
            var lista = GalraRo.Spring.Data.DomainBaseRepository<Motivo, IMotivoRepository>.Repository.LoadAll();
            return lista != null ? lista.TransformList<MotivoContract>() : null;
        }

        [Transaction(ReadOnly = true)]
        public IList<MotivoContract> ListarMotivosPorNome(string nome)
        {
            // The result is transformed directly, without the null check that ListarMotivos
            // applies.
            var lista = GalraRo.Spring.Data.DomainBaseRepository<Motivo, IMotivoRepository>.Repository.ListarPorNome(nome);
            return lista.TransformList<MotivoContract>();
        }

        #endregion Motivo

        #endregion Public
    }
}
