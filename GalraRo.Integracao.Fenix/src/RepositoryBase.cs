/*
 * Runs a caller-supplied action against a dynamic instance under the current session context,
 * turns error logs left on that instance into exceptions, and deserializes the JSON the action
 * returns. Each method first gets the context from FenixSession.GetCurrent and, if it is null,
 * throws with the logged-in user's session id. The class-name overload of List gets an instance
 * from the context and hands off to the instance overload. That overload sets the page size and
 * number on the instance before the action runs and wraps the result in a PageMessage.
 */
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Data.Pagging;
using GalraRo.Security;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Integracao.Fenix
{
    public class RepositoryBase
    {
        #region [ Methods ]
        /// <summary>
        /// The instance overload this calls repeats the null-context check.
        /// </summary>
        public PageMessage<T> List<T>(Func<dynamic, FenixContext, string> action, string classe, int tamanhoPagina = 1, int pagina = 0, bool jogarExcecaoRegistroNaoEncontrado = true)
            where T : ObjectBase
        {
            var fenixContext = FenixSession.GetCurrent();
            if (fenixContext == null)
            {
                var idSessao = UsuarioLogado.Current.IdSessao;
                throw new NullFenixContextException(idSessao);
            }

            var instancia = fenixContext.ObterInstancia(classe, false);
            // Executa a instrução do fenix e serializa o resultado
            return List<T>(action, instancia, tamanhoPagina, pagina, jogarExcecaoRegistroNaoEncontrado);
        }

        public PageMessage<T> List<T>(Func<dynamic, FenixContext, string> action, dynamic instance, int tamanhoPagina = 1, int pagina = 0, bool jogarExcecaoRegistroNaoEncontrado = true)
            where T : ObjectBase
        {
            var fenixContext = FenixSession.GetCurrent();
            if (fenixContext == null)
            {
                var idSessao = UsuarioLogado.Current.IdSessao;
                throw new NullFenixContextException(idSessao);
            }

            // Estabelece tamanho da página na instancia senti necessário para ser usado internamente na lógica onde o método é invocado
            instance.nTamanhoDaPagina = tamanhoPagina;

            // Estabelece a página que deve ser exibida na instancia senti necessário para ser usado internamente na lógica onde o método é invocado
            instance.nNumeroDaPagina = pagina;

            // Runs before the action so the LogUsuario and Log checks below are read after this
            // call.
            instance.LimparLogErro();

            // Executa a instrução do fenix e serializa o resultado
            var response = action(instance, fenixContext);

            // LogUsuario is checked before Log, so when both are set only the LogUsuario message
            // is thrown.
            if (!String.IsNullOrEmpty(instance.LogUsuario))
                throw new DomainLayerException(instance.LogUsuario);

            if (!String.IsNullOrEmpty(instance.Log))
                throw new DomainLayerException(instance.Log);

            // With the flag off, an empty response goes on to deserialization and the method
            // returns null instead of throwing.
            if (jogarExcecaoRegistroNaoEncontrado && String.IsNullOrEmpty(response))
                throw new DomainLayerException("Nenhum registro encontrado.");

            List<T> retorno = JsonConvert.DeserializeObject<List<T>>(response);
            if (retorno == null || retorno.Count == 0)
                return null;

            PageMessage<T> mensagem = new PageMessage<T>();
            // The total row count comes from the first entity. For example, page size 10, page 2
            // and RowsCount 35 on the first row give a message with RowsCount 35.
            mensagem.RowsCount = retorno.First().RowsCount;
            mensagem.PageSize = tamanhoPagina;
            mensagem.ActualPage = pagina;
            mensagem.Entities = retorno;

            return mensagem;
        }

        /// <summary>
        /// With limparLogErro false, earlier logs stay on the instance. With jogarExcecao false,
        /// both log checks are skipped and the response is deserialized even when errors were
        /// logged.
        /// </summary>
        public T Execute<T>(Func<dynamic, FenixContext, string> action, dynamic instance, bool limparLogErro = true, bool jogarExcecao = true)
        {
            // Recupera o contexto atual do Fenix
            var fenixContext = FenixSession.GetCurrent();
            if (fenixContext == null)
            {
                var idSessao = UsuarioLogado.Current.IdSessao;
                throw new NullFenixContextException(idSessao);
            }

            if (limparLogErro)
                instance.LimparLogErro();

            var response = action(instance, fenixContext);

            if (jogarExcecao && !String.IsNullOrEmpty(instance.LogUsuario))
                throw new DomainLayerException(instance.LogUsuario);

            // Here Log raises a plain Exception, not the DomainLayerException that List throws.
            if (jogarExcecao && !String.IsNullOrEmpty(instance.Log))
                throw new Exception(instance.Log);

            return JsonConvert.DeserializeObject<T>(response);
        }
        #endregion
    }
}
