// A small working replacement of NVelocity's VelocityEngine, written for GalraRo.
// It evaluates references only: $nome and ${nome} from the context, $obj.Propriedade (and
// ${obj.Propriedade}) by reflection or by key of a dictionary (an ExpandoObject, for one).
// A reference that does not resolve is written as it stands, as Velocity does. No directives.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Commons.Collections;

namespace NVelocity.App
{
    public class VelocityEngine
    {
        private ExtendedProperties _propriedades;

        public void Init(ExtendedProperties p)
        {
            _propriedades = p;
        }

        public bool Evaluate(VelocityContext context, TextWriter writer, string logTag, TextReader reader)
        {
            var t = reader.ReadToEnd();
            var i = 0;
            while (i < t.Length)
            {
                List<string> nomes = null;
                var fim = t[i] == '$' ? LerReferencia(t, i, out nomes) : -1;
                if (fim < 0)
                {
                    writer.Write(t[i++]);
                    continue;
                }
                var valor = Resolver(context, nomes);
                writer.Write(valor != null ? valor.ToString() : t.Substring(i, fim - i));
                i = fim;
            }
            return true;
        }

        /// <summary>Reads $a.b.c or ${a.b.c} from position i; returns where it ends, or -1.</summary>
        private static int LerReferencia(string t, int i, out List<string> nomes)
        {
            nomes = new List<string>();
            var formal = i + 1 < t.Length && t[i + 1] == '{';
            var p = formal ? i + 2 : i + 1;
            if (p >= t.Length || !char.IsLetter(t[p])) return -1;
            while (true)
            {
                var inicio = p;
                while (p < t.Length && (char.IsLetterOrDigit(t[p]) || t[p] == '_' || t[p] == '-')) p++;
                nomes.Add(t.Substring(inicio, p - inicio));
                if (p + 1 < t.Length && t[p] == '.' && char.IsLetter(t[p + 1])) p++;
                else break;
            }
            if (!formal) return p;
            return p < t.Length && t[p] == '}' ? p + 1 : -1;
        }

        private static object Resolver(VelocityContext context, List<string> nomes)
        {
            context.Valores.TryGetValue(nomes[0], out var valor);
            for (var n = 1; n < nomes.Count && valor != null; n++)
            {
                if (valor is IDictionary<string, object> d)
                    valor = d.TryGetValue(nomes[n], out var v) ? v : null;
                else if (valor is IDictionary h)
                    valor = h.Contains(nomes[n]) ? h[nomes[n]] : null;
                else
                    valor = valor.GetType().GetProperty(nomes[n])?.GetValue(valor, null);
            }
            return valor;
        }
    }
}
