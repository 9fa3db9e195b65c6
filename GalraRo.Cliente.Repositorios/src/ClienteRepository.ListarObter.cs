/*
 * Reads client data from two sources: NHibernate queries on the repository's Session, and calls
 * through an InvokeContext opened on the current FenixSession. ListarItensFichaCrediario and Obter
 * query the Session directly. ListarSegmentos and ObterCliente each open their own context, make
 * their calls inside it, and dispose it when the using block ends.
 */
using GalraRo.Comum;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Dominio;
using GalraRo.Entidades;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Cliente;
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data.NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using NHibernate.Type;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Cliente.Repositorios
{
    public partial class ClienteRepository : RepositoryBase<Entidades.Cliente.Cliente>, IClienteRepository
    {

        public IList<FichaCrediario> ListarItensFichaCrediario(int codigoCliente, TipoPessoa tipoPessoa)
        {
            // These alias variables stay null; QueryOver only reads them inside lambdas to name
            // joins and projection targets.
            FichaCrediario fichaCrediario = null;
            Aditivo aditivo = null;
            DadoAdicional dado = null;
            Categoria categoria = null;

            // Fisica selects 45 and any other TipoPessoa selects 46; the chosen value joins 2121
            // in the IsIn filter on dado.Item.Codigo below.
            int codigoDadoTipoPessoa = tipoPessoa == TipoPessoa.Fisica ? 45 : 46;

            // All Where clauses are ANDed together. Each WithAlias name must match a
            // FichaCrediario property, because AliasToBeanResultTransformer sets properties by
            // alias. When no rows match, the result is an empty list.
            IList<FichaCrediario> result = Session.QueryOver<Aditivo>(() => aditivo)
                .JoinAlias(() => aditivo.DadoAdicional, () => dado)
                .JoinAlias(() => dado.Tipo, () => categoria)
                .Where(() => aditivo.Item.Codigo == codigoCliente)
                .Where(() => dado.Codigo > 100000)
                .WhereRestrictionOn(() => categoria.Codigo)
                    .Not.IsIn(new[] { 1022, 25001 })
                .WhereRestrictionOn(() => dado.Item.Codigo)
                    .IsIn(new[] { 2121, codigoDadoTipoPessoa })
                .SelectList(s =>
                                s.Select(Projections.Property(() => dado.Codigo)).WithAlias(() => fichaCrediario.CodigoDadoAdicional)
                                 .Select(Projections.Property(() => dado.Valor)).WithAlias(() => fichaCrediario.Descricao)
                                 .Select(Projections.Property(() => dado.Tipo.Codigo)).WithAlias(() => fichaCrediario.Tipo)
                                 .Select(Projections.Property(() => aditivo.ValorNumerico)).WithAlias(() => fichaCrediario.Valor)
                                 .Select(Projections.Property(() => aditivo.ValorDataHora)).WithAlias(() => fichaCrediario.Data)
                                 .Select(Projections.Property(() => aditivo.ValorTexto)).WithAlias(() => fichaCrediario.Texto)
                                 .Select(Projections.Property(() => aditivo.ValorTextoLongo)).WithAlias(() => fichaCrediario.TextoLongo))
                .TransformUsing(new AliasToBeanResultTransformer(typeof(FichaCrediario)))
                .List<FichaCrediario>();
            return result;
        }

        public IList<Segmento> ListarSegmentos()
        {
            using (InvokeContext chamada = new InvokeContext(FenixSession.GetCurrent(), SegmentoClasse))
            {
                // BuscarLista runs inside this context, which is disposed when the using block
                // exits, including after the return.
                PageMessage<Segmento> msg = chamada.List<Segmento>((o, c) => o.BuscarLista(), SegmentoClasse);

                // Yields null rather than an empty list when either the message or its Entities is
                // null.
                return msg?.Entities?.ToList();
            }
        }

        public Entidades.Cliente.Cliente Obter(int codigo)
        {
            // Returns null when no Cliente has this Codigo.
            return Session.QueryOver<Entidades.Cliente.Cliente>().Where(q => q.Codigo == codigo).SingleOrDefault();
        }

        public Entidades.Cliente.Cliente ObterCliente(int codigoCliente)
        {
            // A code of zero returns null without opening a Fenix context.
            if (codigoCliente == 0)
            {
                return null;
            }

            using (InvokeContext chamada = new InvokeContext(FenixSession.GetCurrent(), ClienteClasse))
            {
                // The code goes through DefinirValor before the same context's DynamicInstance is
                // passed to CarregarCliente.
                chamada.Call(o => o.DefinirValor(codigoCliente));

                Entidades.Cliente.Cliente cliente = CarregarCliente(chamada.DynamicInstance);

                return cliente;
            }
        }
    }
}
