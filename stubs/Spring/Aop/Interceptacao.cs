// A small working replacement of Spring.NET's AOP proxies, written for GalraRo, over Castle
// DynamicProxy. An object marked in the configuration (proxy="true" or interceptors="A, B") is
// handed out as an interface proxy; each call runs, in this order: the named IMethodInterceptors,
// [CacheResult] / [InvalidateCache] of the method, [Transaction] of the method, then the target.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AopAlliance.Intercept;
using Castle.DynamicProxy;
using Spring.Aop.Framework.DynamicProxy;
using Spring.Caching;
using Spring.Context.Support;
using Spring.Transaction.Interceptor;

namespace Spring.Aop.Framework
{
    internal class Interceptacao : IInterceptor
    {
        private static readonly ProxyGenerator _gerador = new ProxyGenerator();
        private static readonly ProxyGenerationOptions _opcoes = new ProxyGenerationOptions { BaseTypeForInterfaceProxy = typeof(AdvisedProxy) };

        private readonly ContextoXml _contexto;
        private readonly IMethodInterceptor[] _interceptadores;

        private Interceptacao(ContextoXml contexto, IMethodInterceptor[] interceptadores)
        {
            _contexto = contexto;
            _interceptadores = interceptadores;
        }

        /// <summary>
        /// Um proxy de todas as interfaces públicas do alvo; um alvo sem interfaces segue sem proxy.
        /// </summary>
        internal static object CriarProxy(ContextoXml contexto, DefinicaoObjeto definicao, object alvo)
        {
            var interfaces = alvo.GetType().GetInterfaces().Where(i => i.IsVisible).ToArray();
            if (interfaces.Length == 0)
                return alvo;

            var interceptadores = definicao.Interceptadores.Select(n => (IMethodInterceptor)contexto.GetObject(n)).ToArray();
            var proxy = _gerador.CreateInterfaceProxyWithTarget(interfaces[0], interfaces.Skip(1).ToArray(), alvo, _opcoes,
                new Interceptacao(contexto, interceptadores));
            ((AdvisedProxy)proxy).Alvo = alvo;
            return proxy;
        }

        public void Intercept(IInvocation invocation)
        {
            var cadeia = new List<IMethodInterceptor>(_interceptadores);

            var cache = Atributo<CacheResultAttribute>(invocation);
            if (cache != null)
                cadeia.Add(new ConselhoCache(_contexto, cache));
            var invalidar = Atributo<InvalidateCacheAttribute>(invocation);
            if (invalidar != null)
                cadeia.Add(new ConselhoInvalidarCache(_contexto, invalidar));
            var transacao = Atributo<TransactionAttribute>(invocation);
            if (transacao != null)
                cadeia.Add(new ConselhoTransacao(_contexto, transacao));

            invocation.ReturnValue = new Chamada(invocation, cadeia).Proceed();
        }

        /// <summary>
        /// O atributo no método da classe alvo ou, não havendo, no da interface.
        /// </summary>
        private static T Atributo<T>(IInvocation invocation) where T : Attribute
        {
            return (invocation.MethodInvocationTarget?.GetCustomAttribute<T>(true)) ?? invocation.Method.GetCustomAttribute<T>(true);
        }
    }

    /// <summary>
    /// Uma chamada em curso: cada Proceed passa ao próximo da cadeia e, no fim, ao alvo.
    /// </summary>
    internal class Chamada : IMethodInvocation
    {
        private readonly IInvocation _invocation;
        private readonly List<IMethodInterceptor> _cadeia;
        private int _indice;

        public Chamada(IInvocation invocation, List<IMethodInterceptor> cadeia)
        {
            _invocation = invocation;
            _cadeia = cadeia;
        }

        public MethodInfo Method => _invocation.Method;

        public Type TargetType => _invocation.InvocationTarget.GetType();

        internal MethodInfo MetodoAlvo => _invocation.MethodInvocationTarget ?? _invocation.Method;

        internal object[] Argumentos => _invocation.Arguments;

        public object Proceed()
        {
            if (_indice < _cadeia.Count)
                return _cadeia[_indice++].Invoke(this);

            _invocation.Proceed();
            return _invocation.ReturnValue;
        }
    }

    /// <summary>
    /// [CacheResult]: a chave avaliada sobre os argumentos; achada no cache, o método não roda.
    /// </summary>
    internal class ConselhoCache : IMethodInterceptor
    {
        private readonly ContextoXml _contexto;
        private readonly CacheResultAttribute _atributo;

        public ConselhoCache(ContextoXml contexto, CacheResultAttribute atributo)
        {
            _contexto = contexto;
            _atributo = atributo;
        }

        public object Invoke(IMethodInvocation invocation)
        {
            var cache = (AbstractCache)_contexto.GetObject(_atributo.CacheName);
            var chave = Expressao.Avaliar(_atributo.Key, (Chamada)invocation);

            var valor = cache.Get(chave);
            if (valor != null)
                return valor;

            valor = invocation.Proceed();
            if (valor != null)
                cache.Insert(chave, valor);
            return valor;
        }
    }

    /// <summary>
    /// [InvalidateCache]: depois de um retorno normal, tira as chaves de Keys (ou tudo, sem Keys).
    /// </summary>
    internal class ConselhoInvalidarCache : IMethodInterceptor
    {
        private readonly ContextoXml _contexto;
        private readonly InvalidateCacheAttribute _atributo;

        public ConselhoInvalidarCache(ContextoXml contexto, InvalidateCacheAttribute atributo)
        {
            _contexto = contexto;
            _atributo = atributo;
        }

        public object Invoke(IMethodInvocation invocation)
        {
            var retorno = invocation.Proceed();

            var cache = (AbstractCache)_contexto.GetObject(_atributo.CacheName);
            if (_atributo.Keys == null)
            {
                cache.Clear();
                return retorno;
            }

            var chaves = Expressao.Avaliar(_atributo.Keys, (Chamada)invocation);
            if (chaves is ICollection && !(chaves is string))
                cache.RemoveAll((ICollection)chaves);
            else
                cache.Remove(chaves);
            return retorno;
        }
    }

    /// <summary>
    /// [Transaction]: a chamada roda no gerenciador de transações configurado.
    /// </summary>
    internal class ConselhoTransacao : IMethodInterceptor
    {
        private readonly ContextoXml _contexto;
        private readonly TransactionAttribute _atributo;

        public ConselhoTransacao(ContextoXml contexto, TransactionAttribute atributo)
        {
            _contexto = contexto;
            _atributo = atributo;
        }

        public object Invoke(IMethodInvocation invocation)
        {
            return _contexto.GestorTransacao.Executar(_atributo, invocation.Proceed);
        }
    }

    /// <summary>
    /// As expressões de chave dos atributos de cache: literais entre aspas simples, #parametro
    /// (com .Propriedade encadeadas) e '+' para concatenar, por exemplo "'Cliente' + #codigo".
    /// </summary>
    internal static class Expressao
    {
        internal static object Avaliar(string expressao, Chamada chamada)
        {
            var termos = new List<string>();
            var atual = new System.Text.StringBuilder();
            bool emAspas = false;
            foreach (var c in expressao)
            {
                if (c == '\'')
                    emAspas = !emAspas;
                if (c == '+' && !emAspas)
                {
                    termos.Add(atual.ToString());
                    atual.Clear();
                }
                else
                    atual.Append(c);
            }
            termos.Add(atual.ToString());

            var valores = termos.Select(t => Termo(t.Trim(), chamada)).ToList();
            return valores.Count == 1 ? valores[0] : string.Concat(valores.Select(v => Convert.ToString(v)));
        }

        private static object Termo(string termo, Chamada chamada)
        {
            if (termo.Length >= 2 && termo[0] == '\'' && termo[termo.Length - 1] == '\'')
                return termo.Substring(1, termo.Length - 2).Replace("''", "'");

            if (!termo.StartsWith("#"))
                throw new FormatException("Expressão de cache não suportada: " + termo);

            var caminho = termo.Substring(1).Split('.');
            var parametros = chamada.MetodoAlvo.GetParameters();
            int indice = Array.FindIndex(parametros, p => p.Name == caminho[0]);
            if (indice < 0)
                throw new FormatException("Parâmetro não encontrado na expressão de cache: " + termo);

            object valor = chamada.Argumentos[indice];
            foreach (var nome in caminho.Skip(1))
                valor = valor?.GetType().GetProperty(nome).GetValue(valor, null);
            return valor;
        }
    }
}
