using System;

namespace GalraRo.Data.NHibernate
{
    /// <summary>
    /// Marks a repository class whose data comes through NHibernate.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NHibernateRepositoryAttribute : Attribute
    {
    }
}
