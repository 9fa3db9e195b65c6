using System;

namespace GalraRo.Integracao.Fenix
{
    /// <summary>
    /// Marks a rule method that works on the Fenix object of the entity (GalraRo.Orcamento.Dominio.Regras.Fenix OrcamentoRules).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class RegraFenixAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a Fenix rule method whose changes spread to other parts of the quote (PropagarAlteracoes).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class RegraFenixSignalAttribute : Attribute
    {
        public bool PropagarAlteracoes { get; set; }
    }
}
