/*
 * One additional-data line from a client's credit file. Tipo, of type TipoDadoAdicional, sits
 * beside a nullable date, a nullable value and short and long text. ClienteContract holds a list
 * of these, and ListarFichaCrediario returns them.
 */
using System;
using GalraRo.Comum;
using GalraRo.Core;

namespace GalraRo.Cliente.Contratos
{
    public class FichaCrediarioContract : ContractBase
    {
        public int CodigoDadoAdicional { get; set; }

        public DateTime? Data { get; set; }

        public string Descricao { get; set; }

        public string Texto { get; set; }

        public string TextoLongo { get; set; }

        public TipoDadoAdicional Tipo { get; set; }

        public double? Valor { get; set; }
    }
}
