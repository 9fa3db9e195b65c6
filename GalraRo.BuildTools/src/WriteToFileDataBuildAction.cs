/*
 * Writes one line built from an XML value: the first attribute that XPath Arguments[2] matches in
 * file Arguments[1] fills the format template Arguments[3], and the result goes to file
 * Arguments[4].
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace GalraRo.BuildTools
{
	public class WriteToFileDataBuildAction : BuildAction
	{
		public WriteToFileDataBuildAction(string[] arguments) : base(arguments)
		{
		}

		public override int Execute()
		{
			try
			{
				if (Arguments.Length < 4) return -1;
				string dataFile = Arguments[1];
				string xPath = Arguments[2];

				string textContent = Arguments[3];
				string outputFile = Arguments[4];

				XDocument document = XDocument.Load(dataFile);
				var select = document.XPathEvaluate(xPath) as IEnumerable;
				var first = select != null ? select.Cast<XAttribute>().FirstOrDefault() : null;
				var value = first != null ? first.Value : null;
				// FileMode.Create replaces any existing output file.
				using (var fileStream = new FileStream(outputFile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
				{
					using (var streamWriter = new StreamWriter(fileStream))
					{
						// Example: the template "ver={0}" with the value "3.1" writes "ver=3.1"
						// and a newline, and when nothing matches, {0} becomes empty.
						streamWriter.WriteLine(textContent, value);
					}
				}
				return 0;
			}
			catch
			{
				return Constantes.FAIL;
			}
		}
	}
}
