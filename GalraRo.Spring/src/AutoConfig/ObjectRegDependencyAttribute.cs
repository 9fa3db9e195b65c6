using System;

namespace GalraRo.Spring.AutoConfig
{
    /// <summary>
    /// Provê uma interface simples para definir dependências fora do XML.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ObjectRegDependencyAttribute : Attribute
    {
        /// <summary>
        /// Several instances may be placed on one class, one for each injected property.
        /// </summary>
        public ObjectRegDependencyAttribute(String propertyName, String @ref, TypeDependency type)
        {
            this.PropertyName = propertyName;
            this.Ref = @ref;            
            this.Type = type;
        }

        /// <summary>
        /// Nome da propriedade que receberá a injection.
        /// </summary>
        public String PropertyName { get; private set; }

        /// <summary>
        /// Ref que uma fez que o container irá definir a propriedade com o valor da Ref - ou 'Value'
        /// </summary>
        public String Ref { get; private set; }

        /// <summary>
        /// Tells whether Ref is the name of another container object or a literal value.
        /// </summary>
        public TypeDependency Type { get; private set; }
    }

    /// <summary>
    /// Representação interna das configurações do container
    /// </summary>
    public enum TypeDependency
    {
        /// <summary>
        /// Ref names another object defined in the container.
        /// </summary>
        PropertyRef,
        /// <summary>
        /// Ref is used as a literal value.
        /// </summary>
        PropertyValue
    }
}
