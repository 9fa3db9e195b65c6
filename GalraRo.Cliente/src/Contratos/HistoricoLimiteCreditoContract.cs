/*
 * One entry in a client's credit-limit history, paged by ListarHistoricoLimiteCredito. Every
 * property is virtual, unlike in the sibling contracts. The release code and name come flat
 * through Map paths under SenhaLiberacao. The user name comes from Usuario.Nome.
 */
using System;
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Cliente.Contratos
{
    public class HistoricoLimiteCreditoContract : ContractBase
    {
        public virtual int Codigo { get; set; }

        [Map("SenhaLiberacao.Codigo")]
        public virtual string CodigoLiberacao { get; set; }

        public virtual DateTime Data { get; set; }

        public virtual string DescricaoTipo { get; set; }

        /// <summary>
        /// Both limits are doubles here, while LimiteCreditoContract holds LimiteMensal as a
        /// decimal.
        /// </summary>
        public virtual double Limite { get; set; }

        public virtual double LimiteMensal { get; set; }

        public virtual string Observacao { get; set; }

        [Map("SenhaLiberacao.Nome")]
        public virtual string SenhaLiberacao { get; set; }

        [Map("Usuario.Nome")]
        public virtual string Usuario { get; set; }
    }
}
