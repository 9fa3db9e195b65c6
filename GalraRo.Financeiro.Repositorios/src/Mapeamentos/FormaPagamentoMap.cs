/*
 * Maps FormaPagamento to the FORMADEPAGAR_R table, reading only its OID key and its NOME column.
 */
using FluentNHibernate;
using FluentNHibernate.Conventions;
using FluentNHibernate.Mapping;
using GalraRo.Entidades;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Venda;

namespace GalraRo.Financeiro.Repositorios.Mapeamentos
{
    public class FormaPagamentoMap : ClassMap<FormaPagamento>
    {
        public FormaPagamentoMap()
        {
            Table("FORMADEPAGAR_R");
            Id(m => m.Codigo).Column("OID");
            Map(m => m.Nome).Column("NOME");
        }
    }
}
