/*
 * Holds one additional-data item of a credit form. Cliente.ListarFichaCrediario matches saved
 * items to template items by CodigoDadoAdicional, then copies Data, Valor, Texto and TextoLongo
 * across.
 */
using System;
using GalraRo.Comum;
using GalraRo.Spring.Data;
using GalraRo.Repositorios.Cliente;
using GalraRo.Regras.Cliente;

namespace GalraRo.Entidades.Cliente
{
	public class FichaCrediario : DomainBase<FichaCrediario, IClienteRepository, IClienteRules>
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
