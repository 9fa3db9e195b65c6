using System;

namespace GalraRo.Integracao.Fenix
{
    /// <summary>
    /// Names the Fenix operation a rule method performs (GalraRo.Orcamento.Dominio.Regras.Fenix OrcamentoRules).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class OperationAttribute : Attribute
    {
        public OperationAttribute(string descricao)
        {
            Descricao = descricao;
        }

        public string Descricao { get; }
    }

    /// <summary>
    /// The contract a rule method's Fenix call answers with (the type its messages carry).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CallAttribute : Attribute
    {
        public CallAttribute(Type contrato)
        {
            Contrato = contrato;
        }

        public Type Contrato { get; }
    }
}
