// A small working replacement of Spring.NET's object factory pieces, written for GalraRo: what GalraRo.Spring
// DependencyContainerEngine calls (ConfigureObject, AutowireObjectProperties ByType), and the
// factory-object contract the container uses for LocalSessionFactoryObject.
using System;
using System.Linq;
using System.Reflection;
using Spring.Context;
using Spring.Context.Support;
using Spring.Objects.Factory.Config;

namespace Spring.Objects.Factory
{
    /// <summary>
    /// Um objeto da configuração que fabrica outro: quem o pede pelo nome recebe o produto.
    /// </summary>
    internal interface IFactoryObject
    {
        object GetObject();

        Type ObjectType { get; }
    }
}

namespace Spring.Objects.Factory.Config
{
    public enum AutoWiringMode
    {
        /// <summary>Cada propriedade recebe o único objeto da configuração do seu tipo.</summary>
        ByType
    }
}

namespace Spring.Objects.Factory.Support
{
    /// <summary>
    /// Configura objetos criados fora do container com as definições do contexto pai.
    /// </summary>
    public class DefaultListableObjectFactory : IDisposable
    {
        private readonly ContextoXml _contexto;

        public DefaultListableObjectFactory(IApplicationContext parent)
        {
            _contexto = (ContextoXml)parent;
        }

        /// <summary>
        /// Aplica ao objeto as propriedades da definição de nome name; devolve o objeto (ou o seu proxy).
        /// </summary>
        public object ConfigureObject(object target, string name)
        {
            return _contexto.Configurar(target, name);
        }

        /// <summary>
        /// ByType: cada propriedade gravável de tipo não simples recebe o objeto da configuração
        /// desse tipo; mais de um candidato é erro, nenhum deixa a propriedade como está (ou é erro
        /// com dependencyCheck).
        /// </summary>
        public void AutowireObjectProperties(object instance, AutoWiringMode autowireMode, bool dependencyCheck)
        {
            foreach (var propriedade in instance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var tipo = propriedade.PropertyType;
                if (!propriedade.CanWrite || propriedade.GetIndexParameters().Length > 0 || tipo.IsValueType || tipo == typeof(string) || tipo == typeof(object))
                    continue;

                var nomes = _contexto.NomesDoTipo(tipo);
                if (nomes.Count > 1)
                    throw new InvalidOperationException(string.Format("Mais de um objeto do tipo {0} para a propriedade {1}: {2}", tipo.FullName, propriedade.Name, string.Join(", ", nomes)));
                if (nomes.Count == 1)
                    propriedade.SetValue(instance, _contexto.GetObject(nomes.Single()), null);
                else if (dependencyCheck)
                    throw new InvalidOperationException(string.Format("Nenhum objeto do tipo {0} para a propriedade {1}.", tipo.FullName, propriedade.Name));
            }
        }

        /// <summary>
        /// Esta fábrica não guarda objetos próprios (os singletons são do contexto pai).
        /// </summary>
        public void Dispose()
        {
        }
    }
}
