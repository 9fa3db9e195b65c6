// A small working replacement of Spring.NET's application context, written for GalraRo: the
// members GalraRo.Spring ObjectFactory calls, over the container read from the `spring` config section.
using System;
using System.Collections.Generic;

namespace Spring.Context
{
    /// <summary>
    /// O container de objetos da aplicação.
    /// </summary>
    public interface IApplicationContext : IDisposable
    {
        object GetObject(string name);

        object GetObject(string name, object[] arguments);

        bool ContainsObject(string name);

        Type GetType(string name);

        IList<string> GetObjectDefinitionNames();

        string GetMessage(string name);
    }
}
