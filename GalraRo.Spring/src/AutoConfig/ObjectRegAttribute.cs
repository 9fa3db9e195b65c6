using System;

namespace GalraRo.Spring.AutoConfig
{
    /// <summary>
    /// Idêntico como está no GalraRo.Core.ObjectMap, foi duplicado
    /// em Spring para que Core não tenha referência de uma camada em cima deste projeto.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ObjectRegAttribute : Attribute
    {
        public ObjectRegAttribute()
        {
            // AutoName defaults to true only in the parameterless form; ID stays null.
            this.AutoName = true;
        }

        /// <summary>
        /// This overload leaves AutoName false, so the given ID is used.
        /// </summary>
        public ObjectRegAttribute(String id, bool isSingleton)            
        {            
            ID = id;
            IsSingleton = isSingleton;
        }

        /// <summary>
        /// Nomea automaticamente sem precisar preencher a propriedade ID?
        /// </summary>
        public bool AutoName { get; set; }

        /// <summary>
        /// Define o container ID, default(null).
        /// </summary>
        public String ID { get; set; }

        /// <summary>
        /// Define como singleton? default(false).        
        /// </summary>
        public bool IsSingleton { get; set; }
    }
}
