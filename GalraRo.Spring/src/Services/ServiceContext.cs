using System;
using System.ServiceModel;
using GalraRo.Core.Exceptions;
using System.ServiceModel.Channels;
using GalraRo.Core.Contexts;
using GalraRo.Core.Security.Credentials;

namespace GalraRo.Spring.Services
{
    /// <summary>
    /// ServiceContext
    /// </summary>
    /// <remarks>
    /// Layer para wrapper de instancias de serviços.
    /// </remarks>
    public class ServiceContext<T> : IDisposable
    {
        #region Fields

        /// <summary>
        /// Holds the WCF channel when the resolved service is a client channel; stays null for
        /// local implementations.
        /// </summary>
        ICommunicationObject communicationObject;

        #endregion Fields
        #region Construtoras

        /// <summary>
        /// Construtora de serviços que não necessitam de credenciais
        /// </summary>
        public ServiceContext()            
        {
            CreateChannel(null);
        }

        /// <summary>
        /// Construtora de serviços que necessitam de credenciais
        /// </summary>
        public ServiceContext(UserCredential credential)
        {
            CreateChannel(credential);            
        }

        #endregion Construtoras
        #region Propriedades

        /// <summary>
        /// Set only when credentials are sent over a channel; disposed by CloseChannel.
        /// </summary>
        public OperationContextScope Scope {get; set;}

        /// <summary>
        /// Interceptor proxy around the resolved target; calls go through ServiceInterceptor.
        /// </summary>
        public T Service {get;set;}

        #endregion Propriedades
        #region Métodos Públicos

        /// <summary>
        /// Left empty on purpose: callers must call CloseChannel explicitly, since a using block
        /// does not close the channel.
        /// </summary>
        public void Dispose()
        {
            //Quando utilizado com "Using", estava bagunçando e mantendo conexão aberta, 
            //por isso o uso da função Close, endo este método em branco, depois fazendo CloseChannel().
        }

        /// <summary>
        /// Created and Faulted channels are aborted because Close on them fails; open ones are
        /// closed, with Abort as a fallback.
        /// </summary>
        public void CloseChannel()
        {
            try
            {
                if (communicationObject != null)
                {
                    switch (communicationObject.State)
                    {
                        case CommunicationState.Created:
                        case CommunicationState.Faulted:
                            communicationObject.Abort();
                            break;
                        case CommunicationState.Opening:
                        case CommunicationState.Opened:

                            //try catch adicionado pois em Faulted, Close gera erro de comunicação.
                            try
                            {
                                communicationObject.Close();
                            }
                            catch
                            {
                                communicationObject.Abort();
                            }
                            break;
                    }

                    // The scope is disposed only when a channel exists; Scope is set only in that
                    // case anyway.
                    if (Scope != null)
                        Scope.Dispose();
                }
            }
            catch
            {
                //try catch para evitar o erro: operação não válida no estado 'Closing'.
            }
        }

        /// <summary>
        /// Resolves T from the container on every construction, so each context gets whatever
        /// lifetime the container gives T.
        /// </summary>
        private void CreateChannel(UserCredential credential)
        {
            var proxyGenerator = new Castle.DynamicProxy.ProxyGenerator();
            var target = ObjectFactory.GetObject<T>();

            //Castle está encapsulando a chamada de execução, fazendo uma tratativa
            //quando há uma falha detectada na comunicação do serviço.
            Service = (T)proxyGenerator.CreateInterfaceProxyWithTargetInterface(
                    typeof(T),
                    target,
                    new Castle.DynamicProxy.IInterceptor[] { new ServiceInterceptor() });

            // Null for local, non-WCF implementations, which then never get a message header.
            communicationObject = target as ICommunicationObject;

            //Se não há autenticação
            if (communicationObject == null && credential == null)
                return;

            //Verifica sessão web
            if (System.Web.HttpContext.Current != null && credential != null)
                System.Web.HttpContext.Current.Session["User"] = credential;
            else
            {
                if (credential != null)
                    Context.Add(credential);
            }

            //Cria header
            if (communicationObject != null && credential != null)
            {
                // Entering the scope makes OperationContext.Current refer to this channel, so the
                // header below is sent with its calls.
                Scope = new OperationContextScope(target as IContextChannel);
                // Header name "UserCredential" in namespace "ns"; the receiving side must read the
                // same pair.
                OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader("UserCredential", "ns", credential));
            }
        }

        #endregion Métodos Públicos
    }
}
