// A plain stand-in for ReportViewer's LocalReport (the report renderer) written
// for GalraRo. It does not read the .rdlc layout at ReportPath: Render("PDF", ...) writes a plain
// PDF 1.4 (Helvetica, A4) with the report's name, then each data source's name and one text line
// per row, "Campo: valor" for each column of a DataTable row or public property of a list item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Reporting.WebForms
{
    public class LocalReport
    {
        private const int LinhasPorPagina = 70;
        private const int CaracteresPorLinha = 100;

        public string ReportPath { get; set; }

        public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();

        /// <summary>
        /// deviceInfo is never read in this stub, so page size, margins and other device settings
        /// passed in it change nothing, unlike ReportViewer's LocalReport, which applies them to
        /// the rendered output.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            // Any format but PDF throws NotSupportedException here, whereas ReportViewer's
            // LocalReport also renders formats such as Excel, Word and Image.
            if (!string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("O renderizador substituto só gera PDF, não '" + format + "'.");
            }
            mimeType = "application/pdf";
            encoding = null;
            fileNameExtension = "pdf";
            streams = new string[0];
            // Warnings always comes back empty in this stub, while ReportViewer's LocalReport
            // fills it with the warnings met while processing and rendering the report.
            warnings = new Warning[0];
            return EscreverPdf(MontarLinhas());
        }

        #region Conteúdo

        private List<string> MontarLinhas()
        {
            var linhas = new List<string> { Path.GetFileNameWithoutExtension(ReportPath ?? "Relatório"), "" };
            foreach (var fonte in DataSources)
            {
                linhas.Add("[" + fonte.Name + "]");
                foreach (var linha in Linhas(fonte.Value))
                {
                    for (int i = 0; i < linha.Length; i += CaracteresPorLinha)
                    {
                        linhas.Add(linha.Substring(i, Math.Min(CaracteresPorLinha, linha.Length - i)));
                    }
                }
                linhas.Add("");
            }
            return linhas;
        }

        private static IEnumerable<string> Linhas(object valor)
        {
            if (valor is DataTable tabela)
            {
                foreach (DataRow linha in tabela.Rows)
                {
                    yield return string.Join("; ", tabela.Columns.Cast<DataColumn>().Select(c => c.ColumnName + ": " + Convert.ToString(linha[c], CultureInfo.CurrentCulture)));
                }
                yield break;
            }
            var itens = valor as IEnumerable ?? new[] { valor };
            foreach (var item in itens)
            {
                if (item == null)
                {
                    continue;
                }
                yield return string.Join("; ", item.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0)
                    .Select(p => p.Name + ": " + Convert.ToString(p.GetValue(item, null), CultureInfo.CurrentCulture)));
            }
        }

        #endregion

        #region PDF

        private static byte[] EscreverPdf(List<string> linhas)
        {
            var latin1 = Encoding.GetEncoding("iso-8859-1");
            var paginas = new List<List<string>>();
            for (int i = 0; i < linhas.Count || paginas.Count == 0; i += LinhasPorPagina)
            {
                paginas.Add(linhas.Skip(i).Take(LinhasPorPagina).ToList());
            }

            // Objetos: 1 catálogo, 2 páginas, 3 fonte, depois página e conteúdo de cada página.
            var objetos = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", paginas.Select((p, n) => (4 + 2 * n) + " 0 R")) + "] /Count " + paginas.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            for (int n = 0; n < paginas.Count; n++)
            {
                var texto = new StringBuilder("BT /F1 9 Tf 11 TL 40 800 Td\n");
                foreach (var linha in paginas[n])
                {
                    texto.Append('(').Append(linha.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                }
                texto.Append("ET");
                objetos.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * n) + " 0 R >>");
                objetos.Add("<< /Length " + latin1.GetByteCount(texto.ToString()) + " >>\nstream\n" + texto + "\nendstream");
            }

            using (var pdf = new MemoryStream())
            {
                Action<string> escrever = s => { var b = latin1.GetBytes(s); pdf.Write(b, 0, b.Length); };
                escrever("%PDF-1.4\n");
                var posicoes = new List<long>();
                for (int i = 0; i < objetos.Count; i++)
                {
                    posicoes.Add(pdf.Position);
                    escrever((i + 1) + " 0 obj\n" + objetos[i] + "\nendobj\n");
                }
                long xref = pdf.Position;
                escrever("xref\n0 " + (objetos.Count + 1) + "\n0000000000 65535 f \n");
                foreach (var posicao in posicoes)
                {
                    escrever(posicao.ToString("D10") + " 00000 n \n");
                }
                escrever("trailer\n<< /Size " + (objetos.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                return pdf.ToArray();
            }
        }

        #endregion
    }
}
