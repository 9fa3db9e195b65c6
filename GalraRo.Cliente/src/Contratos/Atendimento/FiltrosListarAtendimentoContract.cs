/*
 * Paged filter for listing atendimentos. Each nullable field can be left unset. The four dates
 * form two ranges: one over the record date and one over the next-contact date.
 */
using System;
using GalraRo.Comum.Contratos;

namespace GalraRo.Cliente.Contratos.Atendimento
{
    public class FiltrosListarAtendimentoContract : PesquisaPadraoContract
    {
        public int? CodigoCliente { get; set; }

        public string CodigoVendedor { get; set; }

        public DateTime? DataFinal { get; set; }

        public DateTime? DataFinalProximoContato { get; set; }

        public DateTime? DataInicial { get; set; }

        public DateTime? DataInicialProximoContato { get; set; }

        /// <summary>
        /// Takes a value from OrdenacaoAtendimento and may stay null.
        /// </summary>
        public OrdenacaoAtendimento? Ordenacao { get; set; }

        /// <summary>
        /// Defaults to false, so read entries are included unless this is set.
        /// </summary>
        public bool SomenteNaoLidos { get; set; }
    }
}
