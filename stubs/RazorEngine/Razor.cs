// A small working replacement of RazorEngine written for GalraRo: Razor.Parse(template, model), as
// GalraRo.Orcamento.Web ComumController.EstiloLogo calls it over the branch settings. It renders the plain Razor
// forms a text template uses: @Model.Prop, @Model.Prop.Sub and @(Model.Prop) (public properties or
// fields read by reflection, HTML-encoded, null writes nothing) and @@ for a literal @. An @ right
// after a letter or digit (an e-mail address) stays text, unless it opens @( ). Code blocks, calls
// and helpers are not supported: a template that uses them fails with an InvalidOperationException.
using System;
using System.Net;
using System.Reflection;
using System.Text;

namespace RazorEngine
{
    public static class Razor
    {
        public static string Parse(string razorTemplate, object model)
        {
            var saida = new StringBuilder();
            int i = 0;
            while (i < razorTemplate.Length)
            {
                char c = razorTemplate[i];
                bool explicita = i + 1 < razorTemplate.Length && razorTemplate[i + 1] == '(';
                if (c != '@' || (!explicita && i > 0 && char.IsLetterOrDigit(razorTemplate[i - 1])))
                {
                    saida.Append(c);
                    i++;
                    continue;
                }
                if (i + 1 < razorTemplate.Length && razorTemplate[i + 1] == '@')
                {
                    saida.Append('@');
                    i += 2;
                    continue;
                }

                int inicio = explicita ? i + 2 : i + 1;
                int fim = inicio;
                while (fim < razorTemplate.Length && (char.IsLetterOrDigit(razorTemplate[fim]) || razorTemplate[fim] == '_'
                    || (razorTemplate[fim] == '.' && fim + 1 < razorTemplate.Length && (char.IsLetter(razorTemplate[fim + 1]) || razorTemplate[fim + 1] == '_'))))
                {
                    fim++;
                }
                string expressao = razorTemplate.Substring(inicio, fim - inicio);
                if (explicita)
                {
                    if (fim >= razorTemplate.Length || razorTemplate[fim] != ')')
                    {
                        throw ErroTemplate(razorTemplate, i);
                    }
                    fim++;
                }

                string[] partes = expressao.Split('.');
                if (partes[0] != "Model")
                {
                    throw ErroTemplate(razorTemplate, i);
                }
                object valor = model;
                for (int p = 1; p < partes.Length; p++)
                {
                    valor = LerMembro(valor, partes[p]);
                }
                if (valor != null)
                {
                    saida.Append(WebUtility.HtmlEncode(Convert.ToString(valor)));
                }
                i = fim;
            }
            return saida.ToString();
        }

        private static object LerMembro(object alvo, string nome)
        {
            if (alvo == null)
            {
                throw new NullReferenceException("Template: '" + nome + "' lido de um valor nulo.");
            }
            var tipo = alvo.GetType();
            var propriedade = tipo.GetProperty(nome, BindingFlags.Public | BindingFlags.Instance);
            if (propriedade != null)
            {
                return propriedade.GetValue(alvo, null);
            }
            var campo = tipo.GetField(nome, BindingFlags.Public | BindingFlags.Instance);
            if (campo != null)
            {
                return campo.GetValue(alvo);
            }
            throw new InvalidOperationException("Template: '" + tipo.Name + "' não tem o membro '" + nome + "'.");
        }

        private static InvalidOperationException ErroTemplate(string template, int posicao)
        {
            int fim = Math.Min(template.Length, posicao + 30);
            return new InvalidOperationException("Template: expressão não suportada em '" + template.Substring(posicao, fim - posicao) + "'.");
        }
    }
}
