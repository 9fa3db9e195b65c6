/*
 * Maps the supplier entity to the FORNECEDOR_R table with Fluent NHibernate, using a read-write
 * second-level cache and the OID column as key.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Fornecedor;

namespace GalraRo.Fornecedor.Repositorios.Mapeamentos
{
    public class FornecedorMap : ClassMap<Entidades.Fornecedor.Fornecedor>
    {
        public FornecedorMap()
        {
            Table("FORNECEDOR_R");
			Cache.ReadWrite();
			Id(m => m.Codigo, "OID");

            Map(m => m.Nome, "NOME");
			// CnpjCpf is stored in the IDENTIFICADOR column.
			Map(m => m.CnpjCpf,"IDENTIFICADOR");
            Map(m => m.RazaoSocial, "RAZAOSOCIAL");
        }
    }
}
