/*
 * Read-side view of one atendimento, returned by Listar and Obter in IAtendimentoService. Related
 * entities arrive as flat strings, each tied by a Map attribute to a dotted path such as
 * Vendedor.Nome. Unlike its sibling contracts, it does not derive from ContractBase.
 */
using System;
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Cliente.Contratos.Atendimento
{
    public class AtendimentoContract
    {
        [Map("Atividade.Descricao")]
        public string Atividade { get; set; }

        [Map("Cliente.Nome")]
        public string Cliente { get; set; }

        public int Codigo { get; set; }

        public string Contato { get; set; }

        public DateTime Data { get; set; }

        /// <summary>
        /// Null when no next contact is scheduled.
        /// </summary>
        public DateTime? DataProximoContato { get; set; }

        /// <summary>
        /// Changed through DefinirLeitura, not through Salvar.
        /// </summary>
        public bool Lido { get; set; }

        [Map("Motivo.Nome")]
        public string Motivo { get; set; }

        public string Telefone { get; set; }

        [Map("Vendedor.Nome")]
        public string Vendedor { get; set; }

        public string Texto { get; set; }
    }
}
