/*
 * Extends Spring's NHibernate session factory setup so that, after the base post-processing,
 * Fluent NHibernate mappings from a configurable list of assemblies are added onto the same
 * Configuration. Each assembly is loaded by name and its fluent mappings registered, and when an
 * export directory is set the mappings are also exported there. With no assembly list, the
 * configuration is left as the base produced it.
 */
using GalraRo.Core;
using NHibernate.Cfg;
using NHibernate.Hql.Ast.ANTLR.Tree;
using NHibernate.Type;
using Spring.Data.NHibernate;
using System.Reflection;
using NHibernate.Proxy;
using NHibernate.Tuple.Entity;
using FluentNHibernate.Cfg;
using FluentNHibernate.Automapping;

namespace GalraRo.Spring.Data.NHibernate
{
    public class FluentNHibernateLocalSessionFactoryObject : LocalSessionFactoryObject
    {
        public string FluentNHibernateExportDirectory { get; set; }
        public string[] FluentNHibernateMappingAssemblies { get; set; }

        protected override void PostProcessConfiguration(Configuration config)
        {
            base.PostProcessConfiguration(config);

            if (FluentNHibernateMappingAssemblies != null)
                Fluently.Configure(config)
                    .Mappings(m =>
                    {
                        foreach (string assemblyName in FluentNHibernateMappingAssemblies)
                        {
                            // Load Assembly using only the name to avoid double assembly load "Strong Name"                            
                            m.FluentMappings.AddFromAssembly(Assembly.Load(assemblyName));
                            if (!string.IsNullOrEmpty(FluentNHibernateExportDirectory))
                                m.FluentMappings.ExportTo(FluentNHibernateExportDirectory);
                        }
                    })
                    .BuildConfiguration();
        }
    }
}
