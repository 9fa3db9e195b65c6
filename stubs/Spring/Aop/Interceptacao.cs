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

        /// <summary>
        /// Only CacheName and Key of the attribute are read here, so a Condition or TimeToLive on
        /// it has no effect, whereas Spring.NET's caching advice checks Condition before caching
        /// and keeps the item for TimeToLive.
        /// </summary>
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
    /// As expressões de chave dos atributos de cache: literais entre aspas simples, null, #parametro
    /// e T(Tipo.Completo) (com .Propriedade encadeadas), '+' para concatenar, '==' e '!=', 'or' e
    /// 'and', parênteses e 'cond ? a : b', por exemplo "'Cliente' + #codigo".
    /// </summary>
    internal static class Expressao
    {
        /// <summary>
        /// Only the subset of the Spring expression language named above is parsed, and anything
        /// else, such as method calls, indexers or arithmetic, throws FormatException here, whereas
        /// Spring.NET's expression evaluator accepts them.
        /// </summary>
        internal static object Avaliar(string expressao, Chamada chamada)
        {
            int pos = 0;
            var valor = Condicional(expressao, ref pos, chamada);
            Espacos(expressao, ref pos);
            if (pos < expressao.Length)
                throw new FormatException("Expressão de cache não suportada: " + expressao.Substring(pos));
            return valor;
        }

        private static object Condicional(string e, ref int pos, Chamada chamada)
        {
            var condicao = Binario(e, ref pos, chamada, 0);
            if (!Consumir(e, ref pos, "?"))
                return condicao;
            var sim = Condicional(e, ref pos, chamada);
            if (!Consumir(e, ref pos, ":"))
                throw new FormatException("Expressão de cache não suportada: falta ':' em " + e);
            var nao = Condicional(e, ref pos, chamada);
            return Convert.ToBoolean(condicao) ? sim : nao;
        }

        private static readonly string[][] _operadores = { new[] { "or" }, new[] { "and" }, new[] { "==", "!=" }, new[] { "+" } };

        private static object Binario(string e, ref int pos, Chamada chamada, int nivel)
        {
            if (nivel == _operadores.Length)
                return Termo(e, ref pos, chamada);

            var valor = Binario(e, ref pos, chamada, nivel + 1);
            string op;
            while ((op = Operador(e, ref pos, _operadores[nivel])) != null)
            {
                var direita = Binario(e, ref pos, chamada, nivel + 1);
                switch (op)
                {
                    case "or": valor = Convert.ToBoolean(valor) || Convert.ToBoolean(direita); break;
                    case "and": valor = Convert.ToBoolean(valor) && Convert.ToBoolean(direita); break;
                    case "==": valor = Equals(valor, direita); break;
                    case "!=": valor = !Equals(valor, direita); break;
                    // '+' always joins the operands as text, so 1 + 2 gives "12" here, while
                    // Spring.NET's expression evaluator adds numeric operands and gives 3.
                    default: valor = string.Concat(Convert.ToString(valor), Convert.ToString(direita)); break;
                }
            }
            return valor;
        }

        private static string Operador(string e, ref int pos, string[] operadores)
        {
            foreach (var op in operadores)
                if (Consumir(e, ref pos, op))
                    return op;
            return null;
        }

        private static object Termo(string e, ref int pos, Chamada chamada)
        {
            Espacos(e, ref pos);
            if (Consumir(e, ref pos, "("))
            {
                var interno = Condicional(e, ref pos, chamada);
                if (!Consumir(e, ref pos, ")"))
                    throw new FormatException("Expressão de cache não suportada: falta ')' em " + e);
                return interno;
            }

            if (pos < e.Length && e[pos] == '\'')
            {
                var texto = new System.Text.StringBuilder();
                for (pos++; pos < e.Length; pos++)
                {
                    if (e[pos] == '\'' && (++pos >= e.Length || e[pos] != '\''))
                        return texto.ToString();
                    texto.Append(e[pos]);
                }
                throw new FormatException("Expressão de cache não suportada: aspas abertas em " + e);
            }

            object valor;
            Type tipo = null;
            if (Consumir(e, ref pos, "#"))
            {
                var nome = Nome(e, ref pos);
                var parametros = chamada.MetodoAlvo.GetParameters();
                int indice = Array.FindIndex(parametros, p => p.Name == nome);
                if (indice < 0)
                    throw new FormatException("Parâmetro não encontrado na expressão de cache: #" + nome);
                valor = chamada.Argumentos[indice];
            }
            else if (Consumir(e, ref pos, "T("))
            {
                int fim = e.IndexOf(')', pos);
                var nomeTipo = e.Substring(pos, fim - pos).Trim();
                pos = fim + 1;
                tipo = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(nomeTipo)).FirstOrDefault(t => t != null)
                    ?? throw new FormatException("Tipo não encontrado na expressão de cache: " + nomeTipo);
                valor = null;
            }
            else if (Consumir(e, ref pos, "null"))
                return null;
            else
                throw new FormatException("Expressão de cache não suportada: " + e.Substring(pos));

            while (pos < e.Length && e[pos] == '.')
            {
                pos++;
                var nome = Nome(e, ref pos);
                if (tipo != null)
                {
                    valor = tipo.GetProperty(nome, BindingFlags.Public | BindingFlags.Static).GetValue(null, null);
                    tipo = null;
                }
                else
                    valor = valor?.GetType().GetProperty(nome).GetValue(valor, null);
            }
            return valor;
        }

        private static string Nome(string e, ref int pos)
        {
            int inicio = pos;
            while (pos < e.Length && (char.IsLetterOrDigit(e[pos]) || e[pos] == '_'))
                pos++;
            return e.Substring(inicio, pos - inicio);
        }

        private static void Espacos(string e, ref int pos)
        {
            while (pos < e.Length && char.IsWhiteSpace(e[pos]))
                pos++;
        }

        /// <summary>
        /// Avança sobre o símbolo, se ele vem a seguir; palavras (or, and, null) só inteiras.
        /// </summary>
        private static bool Consumir(string e, ref int pos, string simbolo)
        {
            Espacos(e, ref pos);
            if (string.CompareOrdinal(e, pos, simbolo, 0, simbolo.Length) != 0)
                return false;
            int fim = pos + simbolo.Length;
            if (char.IsLetter(simbolo[simbolo.Length - 1]) && fim < e.Length && (char.IsLetterOrDigit(e[fim]) || e[fim] == '_'))
                return false;
            pos = fim;
            return true;
        }
    }
}
