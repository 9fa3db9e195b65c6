// A small working replacement of Spring.NET's XML object container, written for GalraRo. It reads
// <object id type singleton proxy interceptors> definitions with <property name value|ref>,
// <constructor-arg index|name value|ref> and the values <value>, <ref object>, <null/>, <list>,
// <dictionary> and inner <object>. Singletons are made on first use and kept; prototypes
// (singleton="false") are made anew on every GetObject. See the README for the config shape.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml;
using Spring.Aop.Framework;
using Spring.Data.NHibernate;
using Spring.Objects.Factory;

namespace Spring.Context.Support
{
    /// <summary>
    /// Uma definição &lt;object&gt; da configuração.
    /// </summary>
    internal class DefinicaoObjeto
    {
        public string Id;
        public Type Tipo;
        public bool Singleton;
        public XmlElement No;
        /// <summary>Nomes dos IMethodInterceptor; não nulo quando o objeto recebe proxy.</summary>
        public string[] Interceptadores;
    }

    /// <summary>
    /// O container: definições lidas do XML, singletons já criados.
    /// </summary>
    internal class ContextoXml : IApplicationContext
    {
        private readonly Dictionary<string, DefinicaoObjeto> _definicoes = new Dictionary<string, DefinicaoObjeto>();
        private readonly List<string> _nomes = new List<string>();
        private readonly Dictionary<string, object> _singletons = new Dictionary<string, object>();
        private readonly List<object> _criados = new List<object>();
        private readonly object _trava = new object();
        private HibernateTransactionManager _gestorTransacao;

        /// <summary>
        /// Only the definitions are read here, and singletons are built on first request;
        /// Spring.NET's XML application context instead creates its non-lazy singletons while it
        /// starts up.
        /// </summary>
        public ContextoXml(IEnumerable<XmlElement> secoesObjetos)
        {
            foreach (var secao in secoesObjetos)
                foreach (var no in Filhos(secao, "object"))
                {
                    var definicao = LerDefinicao(no);
                    _definicoes[definicao.Id] = definicao;
                    _nomes.Add(definicao.Id);
                }
        }

        #region IApplicationContext

        /// <summary>
        /// A name with the &amp; prefix gets no special handling here, so it throws instead of
        /// returning the factory object itself as Spring.NET does; an unknown name throws
        /// KeyNotFoundException, where Spring.NET throws NoSuchObjectDefinitionException.
        /// </summary>
        public object GetObject(string name)
        {
            var instancia = ObterInstancia(Definicao(name));
            var fabrica = instancia as IFactoryObject;
            return fabrica != null ? fabrica.GetObject() : instancia;
        }

        public object GetObject(string name, object[] arguments)
        {
            lock (_trava)
                return Criar(Definicao(name), arguments);
        }

        public bool ContainsObject(string name)
        {
            return name != null && _definicoes.ContainsKey(name);
        }

        public Type GetType(string name)
        {
            return ContainsObject(name) ? _definicoes[name].Tipo : null;
        }

        public IList<string> GetObjectDefinitionNames()
        {
            return _nomes.ToList();
        }

        /// <summary>
        /// As mensagens vêm do objeto "messageSource" da configuração, um dicionário.
        /// </summary>
        public string GetMessage(string name)
        {
            // Spring.NET takes messages from an IMessageSource and throws NoSuchMessageException
            // for an unknown code; this stub reads a plain dictionary and throws
            // KeyNotFoundException instead.
            var mensagens = ContainsObject("messageSource") ? GetObject("messageSource") as IDictionary : null;
            if (mensagens == null || !mensagens.Contains(name))
                throw new KeyNotFoundException("Mensagem não encontrada: " + name);
            return Convert.ToString(mensagens[name]);
        }

        /// <summary>
        /// Descarta os objetos criados (por exemplo a fábrica de sessões), do último ao primeiro.
        /// </summary>
        public void Dispose()
        {
            ContextRegistry.Remover(this);
            lock (_trava)
            {
                // Prototypes and inner objects are disposed as well, because _criados holds every
                // object the container built; Spring.NET disposes only the singletons it keeps.
                for (int i = _criados.Count - 1; i >= 0; i--)
                    (_criados[i] as IDisposable)?.Dispose();
                _criados.Clear();
                _singletons.Clear();
            }
        }

        #endregion

        #region Usados pelo restante do substituto

        /// <summary>
        /// Aplica as propriedades da definição nomeada a um objeto já criado (ConfigureObject).
        /// </summary>
        internal object Configurar(object alvo, string nome)
        {
            var definicao = Definicao(nome);
            lock (_trava)
            {
                AplicarPropriedades(alvo, definicao);
                return definicao.Interceptadores != null ? Interceptacao.CriarProxy(this, definicao, alvo) : alvo;
            }
        }

        /// <summary>
        /// Nomes dos objetos cujo tipo exposto (o produto, para uma fábrica) é atribuível a tipo.
        /// </summary>
        internal List<string> NomesDoTipo(Type tipo)
        {
            var nomes = new List<string>();
            foreach (var nome in _nomes)
            {
                var definicao = _definicoes[nome];
                var exposto = typeof(IFactoryObject).IsAssignableFrom(definicao.Tipo)
                    ? ((IFactoryObject)ObterInstancia(definicao)).ObjectType
                    : definicao.Tipo;
                if (tipo.IsAssignableFrom(exposto))
                    nomes.Add(nome);
            }
            return nomes;
        }

        /// <summary>
        /// O gerenciador de transações configurado, usado por [Transaction].
        /// </summary>
        internal HibernateTransactionManager GestorTransacao
        {
            get
            {
                if (_gestorTransacao == null)
                {
                    var nome = _nomes.FirstOrDefault(n => typeof(HibernateTransactionManager).IsAssignableFrom(_definicoes[n].Tipo));
                    if (nome == null)
                        throw new InvalidOperationException("Nenhum HibernateTransactionManager configurado para [Transaction].");
                    _gestorTransacao = (HibernateTransactionManager)GetObject(nome);
                }
                return _gestorTransacao;
            }
        }

        internal static IEnumerable<XmlElement> Filhos(XmlNode no, string nome = null)
        {
            return no.ChildNodes.OfType<XmlElement>().Where(e => nome == null || e.LocalName == nome);
        }

        #endregion

        #region Criação

        private DefinicaoObjeto Definicao(string nome)
        {
            DefinicaoObjeto definicao;
            if (nome == null || !_definicoes.TryGetValue(nome, out definicao))
                throw new KeyNotFoundException("Objeto não definido na configuração do Spring: " + nome);
            return definicao;
        }

        private DefinicaoObjeto LerDefinicao(XmlElement no)
        {
            var id = no.GetAttribute("id");
            if (id.Length == 0)
                id = no.GetAttribute("name").Split(',')[0].Trim();
            var interceptadores = no.GetAttribute("interceptors");

            return new DefinicaoObjeto
            {
                Id = id,
                Tipo = ResolverTipo(no.GetAttribute("type")),
                Singleton = !no.HasAttribute("singleton") || bool.Parse(no.GetAttribute("singleton")),
                No = no,
                Interceptadores = no.HasAttribute("interceptors") || no.GetAttribute("proxy") == "true"
                    ? interceptadores.Split(',').Select(n => n.Trim()).Where(n => n.Length > 0).ToArray()
                    : null
            };
        }

        private object ObterInstancia(DefinicaoObjeto definicao)
        {
            lock (_trava)
            {
                object instancia;
                if (definicao.Singleton && _singletons.TryGetValue(definicao.Id, out instancia))
                    return instancia;
                return Criar(definicao, null);
            }
        }

        private object Criar(DefinicaoObjeto definicao, object[] argumentos)
        {
            var alvo = argumentos != null
                ? Activator.CreateInstance(definicao.Tipo, argumentos)
                : Instanciar(definicao);
            _criados.Add(alvo);

            // O singleton fica visível antes das propriedades, para que referências circulares o achem.
            bool guardar = definicao.Singleton && argumentos == null;
            if (guardar)
                _singletons[definicao.Id] = alvo;

            AplicarPropriedades(alvo, definicao);

            var objeto = definicao.Interceptadores != null ? Interceptacao.CriarProxy(this, definicao, alvo) : alvo;
            if (guardar)
                _singletons[definicao.Id] = objeto;
            return objeto;
        }

        private object Instanciar(DefinicaoObjeto definicao)
        {
            var argumentos = Filhos(definicao.No, "constructor-arg").ToList();
            if (argumentos.Count == 0)
                return Activator.CreateInstance(definicao.Tipo, true);

            foreach (var construtor in definicao.Tipo.GetConstructors().Where(c => c.GetParameters().Length == argumentos.Count))
            {
                var parametros = construtor.GetParameters();
                var valores = new object[parametros.Length];
                try
                {
                    for (int i = 0; i < argumentos.Count; i++)
                    {
                        var argumento = argumentos[i];
                        int posicao = argumento.HasAttribute("index") ? int.Parse(argumento.GetAttribute("index"))
                            : argumento.HasAttribute("name") ? Array.FindIndex(parametros, p => p.Name == argumento.GetAttribute("name"))
                            : i;
                        valores[posicao] = Resolver(argumento, parametros[posicao].ParameterType);
                        if (valores[posicao] != null && !parametros[posicao].ParameterType.IsInstanceOfType(valores[posicao]))
                            throw new InvalidCastException();
                    }
                }
                catch (Exception e) when (e is FormatException || e is NotSupportedException || e is InvalidCastException || e is IndexOutOfRangeException || e is ArgumentException)
                {
                    continue;
                }
                return construtor.Invoke(valores);
            }
            throw new MissingMethodException(definicao.Tipo.FullName, "construtor com " + argumentos.Count + " argumento(s) compatível(is)");
        }

        private void AplicarPropriedades(object alvo, DefinicaoObjeto definicao)
        {
            foreach (var no in Filhos(definicao.No, "property"))
            {
                var nome = no.GetAttribute("name");
                var propriedade = alvo.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(p => p.Name == nome && p.CanWrite);
                if (propriedade == null)
                    throw new MissingMemberException(alvo.GetType().FullName, nome);
                propriedade.SetValue(alvo, Resolver(no, propriedade.PropertyType), null);
            }
        }

        #endregion

        #region Valores

        /// <summary>
        /// O valor de um &lt;property&gt;, &lt;constructor-arg&gt;, &lt;entry&gt; ou de um elemento de valor, no tipo pedido.
        /// </summary>
        private object Resolver(XmlElement no, Type tipo)
        {
            switch (no.LocalName)
            {
                case "value": return Converter(no.InnerText, tipo);
                case "ref": return GetObject(no.GetAttribute("object"));
                case "null": return null;
                case "list": return Lista(no, tipo);
                case "dictionary": return Dicionario(no, tipo);
                case "object":
                    var interno = LerDefinicao(no);
                    interno.Singleton = false;
                    return Criar(interno, null);
            }

            if (no.HasAttribute("value")) return Converter(no.GetAttribute("value"), tipo);
            if (no.HasAttribute("ref")) return GetObject(no.GetAttribute("ref"));
            if (no.HasAttribute("value-ref")) return GetObject(no.GetAttribute("value-ref"));

            var filho = Filhos(no).FirstOrDefault(f => f.LocalName != "key");
            return filho == null ? null : Resolver(filho, tipo);
        }

        private object Lista(XmlElement no, Type tipo)
        {
            var tipoItem = tipo.IsArray ? tipo.GetElementType()
                : tipo.IsGenericType && tipo.GetGenericArguments().Length == 1 ? tipo.GetGenericArguments()[0]
                : typeof(object);
            var itens = Filhos(no).Select(f => Resolver(f, tipoItem)).ToList();

            if (tipo.IsArray)
            {
                var vetor = Array.CreateInstance(tipoItem, itens.Count);
                for (int i = 0; i < itens.Count; i++)
                    vetor.SetValue(itens[i], i);
                return vetor;
            }

            var lista = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(tipoItem));
            if (!tipo.IsAssignableFrom(lista.GetType()))
                lista = tipo.IsInterface || tipo.IsAbstract ? new ArrayList() : (IList)Activator.CreateInstance(tipo);
            foreach (var item in itens)
                lista.Add(item);
            return lista;
        }

        private object Dicionario(XmlElement no, Type tipo)
        {
            var argumentos = tipo.IsGenericType && tipo.GetGenericArguments().Length == 2
                ? tipo.GetGenericArguments()
                : new[] { typeof(object), typeof(object) };

            var dicionario = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(argumentos));
            if (!tipo.IsAssignableFrom(dicionario.GetType()))
                dicionario = tipo.IsInterface || tipo.IsAbstract ? new Hashtable() : (IDictionary)Activator.CreateInstance(tipo);

            foreach (var entrada in Filhos(no, "entry"))
            {
                var noChave = Filhos(entrada, "key").FirstOrDefault();
                var chave = noChave != null
                    ? Resolver(Filhos(noChave).First(), argumentos[0])
                    : Converter(entrada.GetAttribute("key"), argumentos[0]);
                dicionario[chave] = Resolver(entrada, argumentos[1]);
            }
            return dicionario;
        }

        internal static object Converter(string texto, Type tipo)
        {
            if (tipo == typeof(string) || tipo == typeof(object))
                return texto;
            if (tipo == typeof(Type))
                return ResolverTipo(texto);
            if (tipo.IsArray)
            {
                var partes = texto.Split(',').Select(p => p.Trim()).Where(p => p.Length > 0).ToArray();
                var vetor = Array.CreateInstance(tipo.GetElementType(), partes.Length);
                for (int i = 0; i < partes.Length; i++)
                    vetor.SetValue(Converter(partes[i], tipo.GetElementType()), i);
                return vetor;
            }

            var tipoBase = Nullable.GetUnderlyingType(tipo) ?? tipo;
            if (tipoBase.IsEnum)
                return Enum.Parse(tipoBase, texto, true);
            return TypeDescriptor.GetConverter(tipoBase).ConvertFromInvariantString(texto);
        }

        /// <summary>
        /// Um nome de tipo do .NET ("Namespace.Tipo, Assembly"); sem o assembly, procura nos já carregados.
        /// </summary>
        internal static Type ResolverTipo(string nome)
        {
            var tipo = Type.GetType(nome, false);
            if (tipo == null)
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                    if ((tipo = assembly.GetType(nome, false)) != null)
                        break;
            if (tipo == null)
                throw new TypeLoadException("Tipo não encontrado: " + nome);
            return tipo;
        }

        #endregion
    }
}
