/*
 * Maps the Cliente and HistoricoLimiteCredito entities to their tables with FluentNHibernate.
 * Cliente is keyed by OID in CLIENTE_R and reaches its related sellers through link rows in
 * ADITIVO. HistoricoLimiteCredito comes from FICHADECREDITO and references its client, user and
 * release password through foreign-key columns. The RPESSOA reference is what the repository's
 * client-code filter follows.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Comum;

namespace GalraRo.Cliente.Repositorios.Mapeamentos
{
    #region Cliente

    public class ClienteMap : ClassMap<Entidades.Cliente.Cliente>
    {
        public ClienteMap()
        {
            this.Table("CLIENTE_R");
            this.Id(m => m.Codigo, "OID");
            this.Map(m => m.Nome, "NOME");
            this.Map(m => m.RazaoSocial, "RAZAOSOCIAL");
            this.Map(m => m.CpfCnpj, "IDENTIFICADOR");
            this.Map(m => m.CodigoTipoPessoa, "CID");
            // RITEM holds the client's OID, while NVALOR matches the seller's CodigoPessoa, not
            // its id. The interpolated Where emits RDEFINICAO = 20202 and keeps only NVALOR above
            // 7. Saves and updates cascade to the sellers.
            this.HasManyToMany(m => m.VendedoresRelacionados)
            .Table("ADITIVO")
            .ParentKeyColumn("RITEM")
            .ChildKeyColumn("NVALOR")
            .ChildPropertyRef("CodigoPessoa")
            .Where($"RDEFINICAO  = {20202} AND NVALOR > 7")
            .LazyLoad()
            .Fetch.Select()
            .Cascade.SaveUpdate();
        }
    }

    #endregion

    #region HistoricoLimiteCredito

    public class HistoricoLimiteCreditoMap : ClassMap<HistoricoLimiteCredito>
    {
        public HistoricoLimiteCreditoMap()
        {
            this.Table("FICHADECREDITO");

            this.Id(m => m.Codigo, "OID");
            this.Map(m => m.Data, "LIMITEDATA");
            this.Map(m => m.Limite, "LIMITEDECREDITO");
            this.Map(m => m.LimiteMensal, "LIMITEMENSAL");
            // Tipo is converted through the custom TypeUserType for TipoCredito instead of
            // NHibernate's default enum handling.
            this.Map(m => m.Tipo, "TIPODECREDITO").CustomType<Data.NHibernate.Mapping.EnumMapper.TypeUserType<TipoCredito>>();
            this.Map(m => m.Observacao, "OBSERVACAO");
            // Each reference loads lazily with its own select when accessed, unless a query joins
            // it as Listar does.
            this.References(m => m.Usuario, "RUSUARIO").LazyLoad().Fetch.Select();
            this.References(m => m.SenhaLiberacao, "USULIB").LazyLoad().Fetch.Select();
            this.References(m => m.Cliente, "RPESSOA").LazyLoad().Fetch.Select();
        }
    }
    #endregion
}
