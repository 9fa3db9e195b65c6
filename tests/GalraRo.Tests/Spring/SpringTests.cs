/*
 * Checks the container and the aspects the program relies on. These are singletons and property
 * injection, including on objects built outside the container, and prototypes with configured or
 * passed constructor arguments. It also checks transaction commit, rollback and RequiresNew
 * through a service context, and result caching with invalidation. The database test creates its
 * own table before using the service.
 */
using System;
using GalraRo.Core.Exceptions;
using GalraRo.Spring;
using GalraRo.Spring.Caching;
using GalraRo.Spring.Services;
using NHibernate;
using Xunit;

namespace GalraRo.Tests.Spring
{
    // Through GalraRo.Spring ObjectFactory / ServiceContext over the objects of App.config; the database
    // tests need the PostgreSQL that .ci/run starts.
    public class SpringTests
    {
        [Fact]
        public void ContainerMontaSingletonsPrototiposEReferencias()
        {
            var servico = ObjectFactory.GetObject<IRegistroService>();
            Assert.Same(servico, ObjectFactory.GetObject<IRegistroService>());
            // GetTarget unwraps the proxy so the injected repository can be compared with the
            // container's.
            Assert.Same(ObjectFactory.GetObject("RegistroRepository"), ObjectFactory.GetTarget<RegistroService>(servico).Repositorio);
            var avulso = new RegistroService();
            ObjectFactory.ResolveDependencies(avulso);
            Assert.Same(ObjectFactory.GetObject("RegistroRepository"), avulso.Repositorio);

            var valor = ObjectFactory.GetObject<ExpirationCacheValue>("ValorCache");
            // A prototype: each request builds a new value.
            Assert.NotSame(valor, ObjectFactory.GetObject<ExpirationCacheValue>("ValorCache"));
            Assert.Equal("abc", valor.Value);
            Assert.Equal(TimeSpan.FromMinutes(1), valor.TimeToLive);
            // Arguments passed to GetObject replace the configured constructor value.
            Assert.Equal("x", ObjectFactory.GetObject<ExpirationCacheValue>("ValorCache", new object[] { "x" }).Value);
        }

        [Fact]
        public void TransacaoGravaNoRetornoDesfazNaExcecaoERequiresNewGravaASua()
        {
            using (var sessao = ObjectFactory.GetObject<ISessionFactory>("SessionFactory").OpenSession())
                sessao.CreateSQLQuery("create table if not exists registro_spring (id serial primary key, nome varchar(100))").ExecuteUpdate();
            var servico = new ServiceContext<IRegistroService>().Service;
            string gravado = Guid.NewGuid().ToString(), desfeito = Guid.NewGuid().ToString(), separado = Guid.NewGuid().ToString();

            servico.Gravar(gravado, null, false);
            // The service's InvalidOperationException reaches the caller as GenericException
            // through the service context.
            Assert.Throws<GenericException>(() => servico.Gravar(desfeito, separado, true));

            Assert.Equal(1, servico.Contar(gravado));
            Assert.Equal(0, servico.Contar(desfeito));
            // The RequiresNew row from the failed call is kept, while its caller's row is gone.
            Assert.Equal(1, servico.Contar(separado));
        }

        [Fact]
        public void CacheResultRespondeDoCacheEInvalidateCacheDescarta()
        {
            var servico = ObjectFactory.GetObject<IRegistroService>();
            var cache = ObjectFactory.GetObject<ExpirationCache>("ObterRegistroCache");

            var primeira = servico.Descrever(7);
            Assert.Equal(primeira, servico.Descrever(7));
            // The key is 'Registro' followed by the code, as the CacheResult expression builds it.
            Assert.Equal(primeira, cache.Get("Registro7"));

            servico.Renomear(new Registro { Id = 7 });
            Assert.Null(cache.Get("Registro7"));
            Assert.NotEqual(primeira, servico.Descrever(7));
        }
    }
}
