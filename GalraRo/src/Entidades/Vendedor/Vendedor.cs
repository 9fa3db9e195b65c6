/*
 * Seller entity with a lazily loaded branch, a cached manager flag and password handling.
 * AlterarSenha validates a new password, sets it, appends an encrypted history entry and saves.
 * VerificarValidadeSenha throws AlterarSenhaVendedorException once a configured number of days has
 * passed since the last change. ObterPorSenha finds a seller by password.
 */
using System;
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Security.Cryptography;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Regras.Vendedor;
using GalraRo.Repositorios.Empresa;
using GalraRo.Repositorios.Vendedor;
using GalraRo.Spring.Data;
using GalraRo.Vendedor.Excecoes;
using Newtonsoft.Json;

// ReSharper disable VirtualMemberCallInConstructor

namespace GalraRo.Entidades.Vendedor
{
    public class Vendedor : DomainBase<Vendedor, IVendedorRepository, IVendedorRules>
    {
        private Filial _filial;
        private bool? _gerenciaOutrosVendedores;

        public virtual IList<global::GalraRo.Entidades.Cliente.Cliente> ClientesRelacionados { get; set; }

        public virtual string Codigo { get; set; }

        public virtual string CodigoFilial { get; set; }

        public virtual int CodigoPessoa { get; set; }

        [JsonProperty("codigovendedor")]
        public virtual string CodigoVendedor { get; set; }

        public virtual IList<Comunicacao> Comunicacoes { get; set; }

        public virtual Filial Filial
        {
            // Loaded from CodigoFilial on first read and then cached. A null result is not cached
            // and is fetched again on the next read. Once a branch is cached, later changes to
            // CodigoFilial are not reflected.
            get { return _filial ?? (_filial = Filial.Repository.ObterFilial(CodigoFilial)); }
        }

        public virtual string FilialUltimoPedido { get; set; }

        public virtual bool GerenciaOutrosVendedores
        {
            get
            {
                // Cached after the first repository call; the setter replaces the cached value
                // without a query.
                if (_gerenciaOutrosVendedores.HasValue)
                    return _gerenciaOutrosVendedores.Value;

                _gerenciaOutrosVendedores = Repository.Gerente(Codigo);
                return _gerenciaOutrosVendedores.Value;
            }
            set { _gerenciaOutrosVendedores = value; }
        }

        public virtual Vendedor Gerente { get; set; }

        public virtual IList<HistoricoSenhaVendedor> HistoricoSenha { get; set; }

        [JsonProperty("nome")]
        public virtual string Nome { get; set; }

        public virtual int Oid { get; set; }

        public virtual Pessoa Pessoa { get; set; }

        public virtual string SenhaVendedor { get; set; }

        public virtual int? UltimoPedido { get; set; }

        /// <summary>
        /// Records the current SenhaVendedor with the change time, so it must run after the new
        /// password is assigned. The history list is created if it is null.
        /// </summary>
        private void AdicionarHistorico()
        {
            var historicoSenhaVendedor = new HistoricoSenhaVendedor(this)
                                             {
                                                 DataTroca = DateTime.Now,
                                                 SenhaVendedor = MUCryptor.Crypt(SenhaVendedor, 11)
                                             };

            HistoricoSenha = HistoricoSenha ?? new List<HistoricoSenhaVendedor>();
            HistoricoSenha.Add(historicoSenhaVendedor);
        }

        /// <summary>
        /// Order matters: validation compares against the old password before it is replaced, the
        /// history entry then captures the new one, and the seller is saved last.
        /// </summary>
        public virtual void AlterarSenha(string novaSenha)
        {
            ValidarNovaSenha(novaSenha);

            SenhaVendedor = novaSenha;
            AdicionarHistorico();

            Repository.SaveOrUpdate(this);
        }

        public virtual bool GerenteVendedor(string codigoVendedor)
        {
            return Repository.GerenteVendedor(Codigo, codigoVendedor);
        }

        /// <summary>
        /// Throws DomainLayerException instead of returning null when no seller matches.
        /// </summary>
        public static Vendedor ObterPorSenha(string senha)
        {
            var vendedor = Repository.ObterPorSenha(senha);
            // ReSharper disable CompareNonConstrainedGenericWithNull
            if (vendedor == null)
                throw new DomainLayerException("Vendedor não encontrado");
            // ReSharper restore CompareNonConstrainedGenericWithNull

            return vendedor;
        }

        private bool SenhaJaUtilizada(string novaSenha)
        {
            return HistoricoSenhaVendedor.Repository.SenhaJaUtilizada(Codigo, novaSenha);
        }

        /// <summary>
        /// Runs three checks, each throwing DomainLayerException. The new password must differ from
        /// the current one, ignoring surrounding spaces. It must not be another seller's current
        /// password. SenhaJaUtilizada must not report it as used before.
        /// </summary>
        private void ValidarNovaSenha(string novaSenha)
        {
            if (novaSenha.Trim() == SenhaVendedor.Trim())
                throw new DomainLayerException("Senha deve ser diferente da atual");

            var vendedorComMesmaSenha = Repository.ObterPorSenha(novaSenha);
            if (vendedorComMesmaSenha != null)
                throw new DomainLayerException("Senha inválida, informe outra senha");

            if (SenhaJaUtilizada(novaSenha))
                throw new DomainLayerException("Senha informada deve ser diferente das senhas já utilizadas");
        }

        public virtual void VerificarValidadeSenha()
        {
            // A parameter of zero or less turns off the expiry check.
            var numeroDias = Parametro.Obter("NUMERO_DIAS_TROCA_SENHA_VENDEDOR").ToInt32();
            if (!(numeroDias > 0)) return;

            var alteracao = HistoricoSenhaVendedor.Repository.ObterUltimaAlteracao(Codigo);
            // A seller with no recorded change is forced to change the password.
            if (alteracao == null)
                throw new AlterarSenhaVendedorException();

            var diferenca = DateTime.Now.Subtract(alteracao.DataTroca);
            // Counts whole days. With a limit of 30, a change made 29 days and 23 hours ago still
            // passes, while 30 full days forces a change.
            if (diferenca.Days >= numeroDias)
                throw new AlterarSenhaVendedorException();
        }
    }
}
