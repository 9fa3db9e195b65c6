namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    using IntegracaoFenix = global::GalraRo.Integracao.Fenix;

    using GalraRo.Orcamento.Dominio.MotorRegras;

    /// <summary>
    /// O componente de regras de negócio da classe do domínio de <see cref="GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento">Orcamento</see>
    /// </summary>
    /// <remarks>
    /// A classe de <see cref="OrcamentoRules">OrcamentoRules</see> implementa as regras específicas relacionadas à manipulação do objeto de <see cref="GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento">Orcamento</see>. Estas regras garantem que estes processos realizados sobre os objetos de <see cref="GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento">Orcamento</see> sejam realizados em conformidade com necessidades do negócio.<br /><br />
    /// Todas as classes de provedor de regras de negócios encontram-se no namespace de <b>GalraRo.Orcamento.Dominio.Regras de seu componente</b>, ou seja, <b>GalraRo.Orcamento.Dominio.Regras.Fenix</b>.
    /// </remarks>
    public partial class OrcamentoRules : IOrcamentoRules
    {
        /// <summary>
        /// Método para liberar pendências de bloqueio para salvamento do orçamento
        /// </summary>
        /// <param name="orcamento">Objeto do tipo <see cref="GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento">Orcamento</see>.</param>
        /// <param name="senhaLiberacaoPendencia">Tipo string.</param>
        /// <param name="motivoLiberacaoPendencia">Tipo string.</param>
        /// <returns>Tipo Boolean retorna true se o processo ocorrer com êxito, caso contrário, retorna false.</returns>
        /// <remarks>
        /// Solicita a liberação das pendências com a senha e o motivo informados e, em seguida, valida novamente o orçamento.
        /// </remarks>
        [IntegracaoFenix::Operation("Liberar pendências do orçamento")]
        [IntegracaoFenix::Call(typeof(GalraRo.Orcamento.Comum.Contratos.LiberarPendenciasOrcamentoContract))]
        public bool LiberarPendencias(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, string senhaLiberacaoPendencia, string motivoLiberacaoPendencia)
        {
            using (IntegracaoFenix::InvokeContext invoke = new IntegracaoFenix::InvokeContext(orcamento))
            {
                dynamic libera = invoke.Call<object>(i => i.LiberarPendencias(senhaLiberacaoPendencia, motivoLiberacaoPendencia));
                // Validation runs after the release call but before the Throw calls, so the quote
                // is revalidated even when the release produced a user message or error; that
                // message surfaces only afterwards.
                this.Validar(orcamento, false);
                invoke.ThrowUserMessageIfExists<GalraRo.Orcamento.Comum.Contratos.LiberarPendenciasOrcamentoContract>(orcamento);
                invoke.ThrowErrorsIfExists();
                // The dynamic result is converted to bool on return; a result that is not a
                // boolean fails at run time with a binder exception instead of returning false.
                return libera;
            }
        }

        /// <summary>
        /// Método para definir qual item deverá ser entregue posteriormente
        /// </summary>
        /// <param name="orcamento">Objeto do tipo <see cref="GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento">Orcamento</see>.</param>
        /// <param name="itemOrcamento">Objeto do tipo <see cref="GalraRo.Orcamento.Dominio.Entidades.Orcamento.ItemOrcamento">ItemOrcamento</see>.</param>
        /// <param name="entregaPosterior">Campo Boolean indicando se item sera deixado para entrega posterior</param>
        /// <remarks>
        /// Após a definição da entrega posterior do item, os totais do orçamento são recalculados.
        /// </remarks>
        [IntegracaoFenix::Operation("Definir como entrega posterior o item do orçamento")]
        [IntegracaoFenix::Call(typeof(GalraRo.Orcamento.Comum.Contratos.ItensTotaisOrcamentoContract))]
        public void DefinirEntregaPosteriorItemOrcamento(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, GalraRo.Orcamento.Dominio.Entidades.Orcamento.ItemOrcamento itemOrcamento, bool entregaPosterior)
        {
            using (IntegracaoFenix::InvokeContext invoke = new IntegracaoFenix::InvokeContext(orcamento))
            {
                object proxyItemOrcamento = new object();
                // The item proxy is looked up by the entity's Index inside the oItens collection,
                // so Index must match the item's position in the integration layer; the
                // placeholder object assigned above is always replaced here.
                proxyItemOrcamento = invoke.Read<object>(
                    i => i.Obter(itemOrcamento.Index),
                    i => i.oItens);

                // The integration layer takes integer flags, so the boolean is sent as 1 or 0.
                invoke.Call<dynamic>(i => i.DefinirEntregaPosterior((int)(entregaPosterior ? 1 : 0)), i => proxyItemOrcamento);

                // Totals are recalculated inside the same context so they reflect the new delivery
                // setting before any message or error is raised.
                this.AtualizarTotaisOrcamento(orcamento);

                invoke.ThrowUserMessageIfExists<GalraRo.Orcamento.Comum.Contratos.ItensTotaisOrcamentoContract>(orcamento);
                // User messages are raised before generic errors; keep this order so the
                // user-facing message wins when both exist.
                invoke.ThrowErrorsIfExists();
            }
        }

        /// <summary>
        /// Método para definir qual será o item vendido sob encomenda.
        /// </summary>
        /// <param name="orcamento">Objeto do tipo <see cref="GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento">Orcamento</see>.</param>
        /// <param name="itemOrcamento">Objeto do tipo <see cref="GalraRo.Orcamento.Dominio.Entidades.Orcamento.ItemOrcamento">ItemOrcamento</see>.</param>
        /// <param name="vendaSobEncomenda">Campo Boolean indicando se o item é sob encomenda.</param>
        /// <remarks>
        /// Após a definição, a indicação de venda sob encomenda do item é lida novamente e os totais do orçamento são recalculados.
        /// </remarks>
        [IntegracaoFenix::Operation("Definir venda sob encomenda do item do orçamento")]
        [IntegracaoFenix::Call(typeof(GalraRo.Orcamento.Comum.Contratos.ItensTotaisOrcamentoContract))]
        public void DefinirVendaSobEncomendaItemOrcamento(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, GalraRo.Orcamento.Dominio.Entidades.Orcamento.ItemOrcamento itemOrcamento, bool vendaSobEncomenda)
        {
            using (IntegracaoFenix::InvokeContext invoke = new IntegracaoFenix::InvokeContext(orcamento))
            {
                object proxyItemOrcamento = new object();
                proxyItemOrcamento = invoke.Read<object>(
                    i => i.Obter(itemOrcamento.Index),
                    i => i.oItens);

                invoke.Call<dynamic>(i => i.DefinirEncomenda((int)(vendaSobEncomenda ? 1 : 0)), i => proxyItemOrcamento);

                // The flag is read back rather than copied from vendaSobEncomenda, so the entity
                // holds whatever the integration layer accepted; if it refused the change, the
                // item keeps the integration value, not the requested one.
                itemOrcamento.VendaSobEncomenda = (bool)invoke.Call<dynamic>(i => i.ObterEncomenda() == 1, i => proxyItemOrcamento);

                this.AtualizarTotaisOrcamento(orcamento);

                invoke.ThrowUserMessageIfExists<GalraRo.Orcamento.Comum.Contratos.ItensTotaisOrcamentoContract>(orcamento);
                invoke.ThrowErrorsIfExists();
            }
        }

        /// <summary>
        /// Método para definir se o item deverá ser total ou parcial.
        /// </summary>
        /// <param name="orcamento">Objeto do tipo <see cref="GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento">Orcamento</see>.</param>
        /// <param name="itemOrcamento">Objeto do tipo <see cref="GalraRo.Orcamento.Dominio.Entidades.Orcamento.ItemOrcamento">ItemOrcamento</see>.</param>
        /// <param name="adquirirQuantidadeTotal">Campo Boolean indicando se o item é vendido total.</param>
        /// <remarks>
        /// Quando o parâmetro TRATAR_VENDAS_SOB_ENCOMENDA não for "1", a encomenda do item também é definida. Em seguida, os totais do orçamento são recalculados.
        /// </remarks>
        [IntegracaoFenix::Operation("Definir venda total ou parcial do item do orçamento.")]
        [IntegracaoFenix::Call(typeof(GalraRo.Orcamento.Comum.Contratos.ItensTotaisOrcamentoContract))]
        public void DefinirAdquirirQuantidadeTotalItemOrcamento(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento, GalraRo.Orcamento.Dominio.Entidades.Orcamento.ItemOrcamento itemOrcamento, bool adquirirQuantidadeTotal)
        {
            using (IntegracaoFenix::InvokeContext invoke = new IntegracaoFenix::InvokeContext(orcamento))
            {
                object proxyItemOrcamento = new object();
                proxyItemOrcamento = invoke.Read<object>(
                    i => i.Obter(itemOrcamento.Index),
                    i => i.oItens);

                // nComprarTotal is assigned directly on the item proxy as 1 or 0 rather than
                // through a method call.
                invoke.Call<dynamic>(
                    i => i.nComprarTotal = (int)(adquirirQuantidadeTotal ? 1 : 0),
                    i => proxyItemOrcamento);

                // When TRATAR_VENDAS_SOB_ENCOMENDA is anything other than "1", including a missing
                // or empty parameter, the item is always marked as a special order with 1,
                // whatever adquirirQuantidadeTotal is.
                if (GalraRo.Spring.Data.DomainBase<GalraRo.Dominio.Entidades.Parametro, GalraRo.Dominio.Repositorios.IParametroRepository, GalraRo.Dominio.Regras.IParametroRules>.Repository.ObterParametro("TRATAR_VENDAS_SOB_ENCOMENDA", true) != "1")
                {
                    invoke.Call<dynamic>(i => i.DefinirEncomenda(1), i => proxyItemOrcamento);
                }  

                this.AtualizarTotaisOrcamento(orcamento);

                invoke.ThrowUserMessageIfExists<GalraRo.Orcamento.Comum.Contratos.ItensTotaisOrcamentoContract>(orcamento);
                invoke.ThrowErrorsIfExists();

                // The entity is updated only after both Throw calls return, so when the
                // integration reports a user message or error the item keeps its previous
                // AdquirirQuantidadeTotal value.
                itemOrcamento.AdquirirQuantidadeTotal = adquirirQuantidadeTotal;
            }
        }
        
        /// <summary>
        /// Remove a forma de pagamento do orçamento.
        /// </summary>
        /// <param name="orcamento">Objeto do tipo <see cref="GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento">Orcamento</see>.</param>
        [IntegracaoFenix::Operation("Remove forma de pagamento do orçamento")]
        [IntegracaoFenix::Call(typeof(GalraRo.Orcamento.Comum.Contratos.TotaisOrcamentoContract))]
        public void RemoverFormaPagamento(GalraRo.Orcamento.Dominio.Entidades.Orcamento.Orcamento orcamento)
        {
            using (IntegracaoFenix::InvokeContext invoke = new IntegracaoFenix::InvokeContext(orcamento))
            {
                // Only the payment method and document type of the instalment data are cleared;
                // nothing else on the quote is changed and totals are not recalculated here.
                invoke.Call<dynamic>(i => i.LimparPropriedades(), i => i.oParcelamento.oFormaDePagamento);

                invoke.Call<dynamic>(i => i.LimparPropriedades(), i => i.oParcelamento.oTipoDeDocumento);

                // Messages are checked against TotaisOrcamentoContract, matching this method's
                // Call attribute, while the item methods use ItensTotaisOrcamentoContract.
                invoke.ThrowUserMessageIfExists<GalraRo.Orcamento.Comum.Contratos.TotaisOrcamentoContract>(orcamento);
                invoke.ThrowErrorsIfExists();
            }
        }
    }
}
