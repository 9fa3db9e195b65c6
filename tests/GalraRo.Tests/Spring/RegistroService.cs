/*
 * Defines a minimal entity with its NHibernate mapping, repository and service, all wired by the
 * test container, so the Spring tests can check transactions and caching. RegistroService writes
 * through the repository inside a transaction and counts rows inside a read-only one. It caches
 * Descrever's text under a key built from the code, and Renomear evicts that key for the
 * registro's Id.
 */
using System;
using FluentNHibernate.Mapping;
using GalraRo.Data;
using GalraRo.Spring.Data.NHibernate;
using Spring.Caching;
using Spring.Transaction;
using Spring.Transaction.Interceptor;

namespace GalraRo.Tests.Spring
{
    // A service and repository as the program writes them, wired by App.config.
    public class Registro
    {
        /// <summary>
        /// The members are virtual so NHibernate can build proxies for the entity.
        /// </summary>
        public virtual int Id { get; set; }
        public virtual string Nome { get; set; }
    }

    public class RegistroMap : ClassMap<Registro>
    {
        public RegistroMap()
        {
            Table("registro_spring");
            // The database assigns the id on insert.
            Id(x => x.Id).Column("id").GeneratedBy.Identity();
            Map(x => x.Nome).Column("nome");
        }
    }

    public interface IRegistroRepository : IRepositoryBase<Registro>
    {
        void GravarSeparado(Registro registro);
    }

    public class RegistroRepository : RepositoryBase<Registro>, IRegistroRepository
    {
        /// <summary>
        /// RequiresNew commits this write in its own transaction, so it survives when the caller's
        /// transaction rolls back.
        /// </summary>
        [Transaction(TransactionPropagation.RequiresNew)]
        public void GravarSeparado(Registro registro)
        {
            SaveOrUpdate(registro);
        }
    }

    public interface IRegistroService
    {
        void Gravar(string nome, string separado, bool falhar);
        int Contar(string nome);
        string Descrever(int codigo);
        void Renomear(Registro registro);
    }

    public class RegistroService : IRegistroService
    {
        /// <summary>
        /// Counts calls over the singleton's life, so each uncached Descrever returns different
        /// text.
        /// </summary>
        private int _chamadas;

        public IRegistroRepository Repositorio { get; set; }

        [Transaction]
        public void Gravar(string nome, string separado, bool falhar)
        {
            Repositorio.SaveOrUpdate(new Registro { Nome = nome });
            if (separado != null)
                Repositorio.GravarSeparado(new Registro { Nome = separado });
            // Flush sends the inserts before the exception, so the rollback, not a pending write,
            // is what discards them.
            Repositorio.Flush();
            if (falhar)
                throw new InvalidOperationException("falha depois de gravar");
        }

        [Transaction(ReadOnly = true)]
        public int Contar(string nome)
        {
            return Repositorio.List("Nome", nome).Count;
        }

        [CacheResult("ObterRegistroCache", "'Registro' + #codigo")]
        public string Descrever(int codigo)
        {
            return "registro " + codigo + " chamada " + ++_chamadas;
        }

        [InvalidateCache("ObterRegistroCache", Keys = "'Registro' + #registro.Id")]
        public void Renomear(Registro registro)
        {
        }
    }
}
