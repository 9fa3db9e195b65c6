/*
 * Branch service that implements two service interfaces with the same five operations. The public
 * methods work on GalraRo.Dominio branches and this module's ConfiguracaoFilial. The explicit
 * implementations work on GalraRo.Entidades.Empresa entities and return GalraRo.Empresa contracts.
 * Each read fetches an entity, returns null when nothing is found and otherwise maps the entity
 * with TransformHelper. Saving a configuration loads or creates the record for the branch code,
 * applies logo and color through chained calls and persists it inside a Spring transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Core;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Contratos.Orcamento;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Orcamento.Servicos.Spec;
using GalraRo.Spring;
using GalraRo.Spring.Data;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using Spring.Transaction.Interceptor;
using EmpresaContratos = GalraRo.Empresa.Contratos;
using FilialEmpresa = GalraRo.Entidades.Empresa.Filial;
using ConfiguracaoFilialEmpresa = GalraRo.Entidades.Empresa.ConfiguracaoFilial;

namespace GalraRo.Orcamento.Dominio.Servicos
{
   [Serializable]
    public class FilialService : IFilialService, GalraRo.Empresa.Servicos.IFilialService
    {
        /// <summary>
        /// Lookup by numeric object id. A missing branch gives null, not an empty contract.
        /// </summary>
        public FilialContract ObterFilial(int oidFilial)
        {
            var filial = DomainBase<GalraRo.Dominio.Entidades.Filial, GalraRo.Dominio.Repositorios.IFilialRepository, IFilialRules>.Repository.ObterFilial(oidFilial);

            if (filial == null)
                return null;

            return TransformHelper.Transform<FilialContract>(filial);
        }

        /// <summary>
        /// Same as the id overload, but keyed by the branch code string.
        /// </summary>
        public FilialContract ObterFilial(string codigoFilial)
        {
            var filial = DomainBase<GalraRo.Dominio.Entidades.Filial, GalraRo.Dominio.Repositorios.IFilialRepository, IFilialRules>.Repository.ObterFilial(codigoFilial);
            if (filial == null)
                return null;
            return TransformHelper.Transform<FilialContract>(filial);
        }

        public IList<FilialContract> ListarFiliais()
        {
            var filiais = DomainBase<GalraRo.Dominio.Entidades.Filial, GalraRo.Dominio.Repositorios.IFilialRepository, IFilialRules>.Repository.ListarFiliais();
            if (filiais == null) return null;
            // Sorted by Nome in memory before mapping, so callers get branches in alphabetical
            // order whatever order the repository uses. A null list passes through as null.
            return TransformHelper.TransformList<FilialContract>(filiais.OrderBy(f => f.Nome));
        }

        /// <summary>
        /// Marks the lookup as read-only for the Spring.NET transaction interceptor.
        /// </summary>
        [Transaction(ReadOnly = true)]
        public ConfiguracaoFilialContract ObterConfiguracao(string codigoFilial)
        {
            var configuracao = DomainBaseRepository<Entidades.ConfiguracaoFilial, IConfiguracaoFilialRepository>.Repository.Get(codigoFilial);

            if (configuracao == null) return null;

            return TransformHelper.Transform<ConfiguracaoFilialContract>(configuracao);
        }

        [Transaction]
        public ConfiguracaoFilialContract SalvarConfiguracao(ConfiguracaoFilialContract configuracaoFilial)
        {
            // Loads the stored configuration for the contract's branch code or starts a new one
            // for that code, so a single call covers both insert and update. A null contract
            // throws here.
            var config = DomainBaseRepository<Entidades.ConfiguracaoFilial, IConfiguracaoFilialRepository>.Repository.Get(configuracaoFilial.CodigoFilial) ??
                         new Entidades.ConfiguracaoFilial(configuracaoFilial.CodigoFilial);

            // Upload and SetCor each return the entity, which lets the calls chain into
            // SaveOrUpdate within this method's transaction.
            config.Upload(configuracaoFilial.ExtensaoLogo, configuracaoFilial.Logo)
                .SetCor(configuracaoFilial.Cor)
                .SaveOrUpdate();

            // The result is mapped from the saved entity, not echoed back from the input contract.
            return TransformHelper.Transform<ConfiguracaoFilialContract>(config);
        }

        #region GalraRo.Empresa.Servicos.IFilialService

        // Os mesmos cinco métodos para a camada de serviços (GalraRo.Empresa): as entidades de GalraRo.Entidades.Empresa,
        // os repositórios que o seu Spring nomeia (GalraRo.Empresa.Repositorios) e os contratos de GalraRo.Empresa.Contratos.

        EmpresaContratos.FilialContract GalraRo.Empresa.Servicos.IFilialService.ObterFilial(int oidFilial)
        {
            // Explicit implementation, reached only through a
            // GalraRo.Empresa.Servicos.IFilialService reference. A call made on the class type
            // runs the public overload above instead.
            var filial = FilialEmpresa.Repository.ObterFilial(oidFilial);
            return filial == null ? null : TransformHelper.Transform<EmpresaContratos.FilialContract>(filial);
        }

        EmpresaContratos.FilialContract GalraRo.Empresa.Servicos.IFilialService.ObterFilial(string codigoFilial)
        {
            var filial = FilialEmpresa.Repository.ObterFilial(codigoFilial);
            return filial == null ? null : TransformHelper.Transform<EmpresaContratos.FilialContract>(filial);
        }

        IList<EmpresaContratos.FilialContract> GalraRo.Empresa.Servicos.IFilialService.ListarFiliais()
        {
            // As in the public version, a null list stays null and the rest is sorted by Nome
            // before mapping.
            var filiais = FilialEmpresa.Repository.ListarFiliais();
            if (filiais == null) return null;
            return TransformHelper.TransformList<EmpresaContratos.FilialContract>(filiais.OrderBy(f => f.Nome));
        }

        /// <summary>
        /// Read-only transaction, as in the public version, but reading the Empresa configuration
        /// entity.
        /// </summary>
        [Transaction(ReadOnly = true)]
        EmpresaContratos.ConfiguracaoFilialContract GalraRo.Empresa.Servicos.IFilialService.ObterConfiguracao(string codigoFilial)
        {
            var configuracao = ConfiguracaoFilialEmpresa.Repository.Get(codigoFilial);
            return configuracao == null ? null : TransformHelper.Transform<EmpresaContratos.ConfiguracaoFilialContract>(configuracao);
        }

        [Transaction]
        EmpresaContratos.ConfiguracaoFilialContract GalraRo.Empresa.Servicos.IFilialService.SalvarConfiguracao(EmpresaContratos.ConfiguracaoFilialContract configuracaoFilial)
        {
            // Same load-or-create and chained save as the public version, on the Empresa
            // configuration entity.
            var config = ConfiguracaoFilialEmpresa.Repository.Get(configuracaoFilial.CodigoFilial) ??
                         new ConfiguracaoFilialEmpresa(configuracaoFilial.CodigoFilial);

            config.Upload(configuracaoFilial.ExtensaoLogo, configuracaoFilial.Logo)
                .SetCor(configuracaoFilial.Cor)
                .SaveOrUpdate();

            return TransformHelper.Transform<EmpresaContratos.ConfiguracaoFilialContract>(config);
        }

        #endregion
    }
}
