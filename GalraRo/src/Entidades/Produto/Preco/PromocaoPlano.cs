/*
 * Ties a payment form and a document type to a promotion. Each setter resolves a code to an
 * entity: codes above 100000 go through an Aditivo mapping to an item code, and smaller ones are
 * looked up directly. The document type is resolved only once a payment form exists, so
 * DefinirFormaPagamento must be called first. Failed mappings are logged and leave the property
 * null.
 */
namespace GalraRo.Entidades.Produto.Preco
{
    using System;

    using GalraRo.Comum;
    using GalraRo.Core;
    using GalraRo.Entidades.Comum;
    using GalraRo.Entidades.Financeiro;
    using GalraRo.Entidades.Financeiro.Parcelamento;
    using GalraRo.Repositorios.Comum;
    using GalraRo.Repositorios.Financeiro;
    using GalraRo.Spring.Data;

    using Common.Logging;

    public class PromocaoPlano
    {
        #region Fields

        private ILog _logger;

        #endregion

        #region Constructors

        protected PromocaoPlano()
        {
        }

        public PromocaoPlano(Promocao promocao)
        {
            Promocao = promocao;
            Codigo = DomainBaseRepository<ControlaOID, IControlaOIDRepository>.Repository.ObterNovoOID();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public virtual ILog Logger => _logger ?? (_logger = LogManager.GetLogger<PromocaoPlano>());

        public virtual int Codigo { get; set; }

        public virtual FormaPagamento FormaPagamento { get; set; }

        public virtual Promocao Promocao { get; set; }

        public virtual Item TipoDocumento { get; set; }

        #endregion

        #region Methods

        public virtual void DefinirFormaPagamento(int codigoFormaPagamento)
        {
            FormaPagamento formaPagamento = null;

            // Example: 100000 is fetched directly, while 100001 is first translated through the
            // FormaPagamentoParcelamento mapping.
            if (codigoFormaPagamento > 100000)
            {
                var codigoItem = Aditivo.Repository.ObterCodigoItemPorTipo(codigoFormaPagamento, CodigosAditivo.FormaPagamentoParcelamento.ToInt32());
                if (codigoItem > 0)
                {
                    formaPagamento = FormaPagamento.Repository.Obter(codigoItem);
                }
                else
                {
                    Logger.Info($"Data/hora:{DateTime.Now} Não foi encontrado relacionamento para a Forma de Pagamento código {codigoFormaPagamento}");
                }
            }
            else
            {
                formaPagamento = FormaPagamento.Repository.Obter(codigoFormaPagamento);
            }

            // Always overwrites the property, so a failed lookup clears any earlier payment form.
            FormaPagamento = formaPagamento;
        }

        public virtual void DefinirTipoDocumento(int codigoTipoDocumento)
        {
            // Without a payment form the document type is left unchanged.
            if (FormaPagamento == null)
                return;

            Item tipoDocumento = null;

            if (codigoTipoDocumento > 100000)
            {
                // Tries the TipoDocumentoPedV mapping first and falls back to
                // TipoDocumentoPedFaturar. The miss is logged only when neither returns a positive
                // code.
                var codigoItem = Aditivo.Repository.ObterCodigoItemPorTipo(codigoTipoDocumento, CodigosAditivo.TipoDocumentoPedV.ToInt32());
                if (codigoItem > 0)
                {
                    // Fully qualified because inside this class the name TipoDocumento refers to
                    // the Item property.
                    tipoDocumento = Entidades.Financeiro.TipoDocumento.Repository.Obter(codigoItem);
                }
                else
                {
                    codigoItem = Aditivo.Repository.ObterCodigoItemPorTipo(codigoTipoDocumento, CodigosAditivo.TipoDocumentoPedFaturar.ToInt32());
                    if (codigoItem > 0)
                    {
                        tipoDocumento = Entidades.Financeiro.TipoDocumento.Repository.Obter(codigoItem);
                    }
                    else
                    {
                        Logger.Info($"Data/hora:{DateTime.Now} Não foi encontrado relacionamento para a Tipo de Documento código {codigoTipoDocumento}");
                    }
                }
            }
            else
            {
                tipoDocumento = Entidades.Financeiro.TipoDocumento.Repository.Obter(codigoTipoDocumento);
            }

            // Reached for every code once a payment form exists, so an unmapped code clears an
            // earlier document type.
            TipoDocumento = tipoDocumento;
        }
        
        #endregion
    }
}
