/*
 * Stamps a version into an XML attribute: the first attribute that XPath Arguments[2] matches in
 * file Arguments[1] is used as a format template, filled with Arguments[3], and saved back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace GalraRo.BuildTools.Actions
{
	public class VersionNumberBuildAction : BuildAction
	{
		public VersionNumberBuildAction(string[] arguments) : base(arguments)
		{
		}

		public override int Execute()
		{
			try
			{
				if (Arguments.Length < 4) return -1;
				string dataFile = Arguments[1];
				string xPath = Arguments[2];
				string version = Arguments[3];

				XDocument document = XDocument.Load(dataFile);
				var select = document.XPathEvaluate(xPath) as IEnumerable;
				var first = select != null ? select.Cast<XAttribute>().FirstOrDefault() : null;
				if (first == null) return Constantes.FAIL;
				// Example: the value "1.2.{0}" with version "57" becomes "1.2.57".
				first.Value = string.Format(first.Value, version);
				document.Save(dataFile);

				return Constantes.SUCCESS;
			}
			catch
			{
				return -1;
			}
		}
	}
}
