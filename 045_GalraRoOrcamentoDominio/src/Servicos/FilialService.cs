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

namespace GalraRo.Orcamento.Dominio.Servicos
{
   /// <summary>
   /// Holds no instance state; every call goes through the static repositories on DomainBase.
   /// </summary>
   [Serializable]
    public class FilialService : IFilialService
    {
        /// <summary>
        /// Returns null when no branch has this id, so callers must check before use.
        /// </summary>
        public FilialContract ObterFilial(int oidFilial)
        {
            var filial = DomainBase<GalraRo.Dominio.Entidades.Filial, GalraRo.Dominio.Repositorios.IFilialRepository, IFilialRules>.Repository.ObterFilial(oidFilial);

            if (filial == null)
                return null;

            return TransformHelper.Transform<FilialContract>(filial);
        }

        public FilialContract ObterFilial(string codigoFilial)
        {
            var filial = DomainBase<GalraRo.Dominio.Entidades.Filial, GalraRo.Dominio.Repositorios.IFilialRepository, IFilialRules>.Repository.ObterFilial(codigoFilial);
            if (filial == null)
                return null;
            return TransformHelper.Transform<FilialContract>(filial);
        }

        /// <summary>
        /// Branches come back sorted by name. A null from the repository is passed on as null, not
        /// as an empty list.
        /// </summary>
        public IList<FilialContract> ListarFiliais()
        {
            var filiais = DomainBase<GalraRo.Dominio.Entidades.Filial, GalraRo.Dominio.Repositorios.IFilialRepository, IFilialRules>.Repository.ListarFiliais();
            if (filiais == null) return null;
            return TransformHelper.TransformList<FilialContract>(filiais.OrderBy(f => f.Nome));
        }

        /// <summary>
        /// Read-only transaction: the lookup by branch code never writes.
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
            // Upsert keyed by branch code. It reuses the stored configuration or starts a new one
            // for that code. The argument must not be null.
            var config = DomainBaseRepository<Entidades.ConfiguracaoFilial, IConfiguracaoFilialRepository>.Repository.Get(configuracaoFilial.CodigoFilial) ??
                         new Entidades.ConfiguracaoFilial(configuracaoFilial.CodigoFilial);

            // Logo and color are set on the entity before SaveOrUpdate persists it. The returned
            // contract reflects the saved state.
            config.Upload(configuracaoFilial.ExtensaoLogo, configuracaoFilial.Logo)
                .SetCor(configuracaoFilial.Cor)
                .SaveOrUpdate();

            return TransformHelper.Transform<ConfiguracaoFilialContract>(config);
        }
    }
}
