// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix". ConstrutorFenix
// makes a business object by its Fenix class name: the class of this assembly with that name (any
// case) that derives from ObjetoNegocio, not nested in another (those are sub-objects, such as the
// quote's oItens). A new Fenix class is one more such class.
using System;
using System.Collections.Generic;
using System.Linq;

namespace fenix
{
    public class ConstrutorFenix
    {
        private static readonly Dictionary<string, Type> _classes = typeof(ConstrutorFenix).Assembly.GetTypes()
            .Where(t => typeof(ObjetoNegocio).IsAssignableFrom(t) && !t.IsAbstract && !t.IsNested)
            .ToDictionary(t => t.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>Connection string given to every object made here.</summary>
        public string cStringConexao { get; set; }

        public void Cstr(ref object instancia, string classe)
        {
            Type tipo;
            if (classe == null || !_classes.TryGetValue(classe, out tipo))
                throw new ArgumentException(string.Format("Classe {0} não encontrada no Fenix.", classe), "classe");

            var objeto = (ObjetoNegocio)Activator.CreateInstance(tipo);
            objeto.DefinirStringConexao(cStringConexao);
            instancia = objeto;
        }
    }
}
