using System;

namespace GalraRo.Spring.AutoConfig
{
    /// <summary>
    /// Initialize is called by ObjectFactory when the engine is first created; it registers nothing
    /// here.
    /// </summary>
    public class ConfigFactory
    {
        #region Local TypeInfo

        /// <summary>
        /// Classe auxiliar de representação da anotação e informações do tipo atual.
        /// </summary>
        private class TypeInfo
        {
            public ObjectRegDependencyAttribute[] Dependencies { get; set; }

            public ObjectRegAttribute Object { get; set; }

            public bool Register { get; set; }

            public Type Type { get; set; }
        }

        #endregion

        #region Métodos Públicos

        public void Initialize()
        {
        }

        #endregion
    }
}
