/*
 * Reads authorized-client data from the ERP through an InvokeContext that is opened for the given
 * budget and disposed when each method returns. Listar asks the oClienteAutorizado object for a
 * list filtered by name. Obter reads the name first and the observation second, both in one
 * context.
 */
namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    using GalraRo.Data.Pagging;
    using GalraRo.Integracao.Fenix;
    using GalraRo.Orcamento.Comum.Contratos;
    using GalraRo.Orcamento.Dominio.Entidades;
    using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
    using GalraRo.Orcamento.Dominio.Repositorios;

    public class AutorizadoRepository : RepositoryBase, IAutorizadoRepository
    {
        private const string ClienteAutorizadoClasse = "ClienteAutorizado";

        /// <summary>
        /// Faz a listagem de autorizados no ERP.
        /// </summary>
        /// <param name="orcamento">Objeto orçamento.</param>
        /// <param name="filtros">Objeto filtro de busca.</param>
        /// <returns>Retonar lista de autorizados.</returns>
        public PageMessage<Autorizado> Listar(Entidades.Orcamento.Orcamento orcamento, FiltrosListarAutorizadosContract filtros)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // Only filtros.Nome is taken from the filters and passed on to the ERP lookup.
                return context.List<Autorizado>(
                (o, c) =>
                    o.oClienteAutorizado.ObterLista(filtros.Nome),
                0, 0, true);
            }
        }

        /// <summary>
        /// Faz a busca do autorizados no ERP.
        /// </summary>
        /// <param name="orcamento">Objeto orcamento.</param>
        /// <returns>Retorna um autorizado.</returns>
        public Autorizado Obter(Entidades.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {                
                // The second lambda picks oClienteAutorizado as the target, and the first one
                // calls ObterNome on it.
                string nomeAutorizado = context.Call(
                    (i) =>
                        i.ObterNome(),
                    (i) =>
                        i.oClienteAutorizado,
                    true, false, null
                    );

                // A null or empty name means there is no authorized client, so callers of Obter
                // must handle a null result. The observation is then never read.
                if (string.IsNullOrEmpty(nomeAutorizado))
                        return null;

                var autorizado = new GalraRo.Orcamento.Dominio.Entidades.Autorizado()
                 {
                     Nome = nomeAutorizado,
                 };

                // The observation is read through the same context, only after a name has been
                // found.
                autorizado.Observacao = context.Read(
                    (i) =>
                        i.ObterObservacao(),
                    (i) =>
                        i.oClienteAutorizado
                        );

                return autorizado;
            }   
        }      
    }
}
