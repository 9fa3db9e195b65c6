/*
 * Checks an XML value: reads the first attribute that XPath Arguments[2] matches in file
 * Arguments[1], and returns SUCCESS when it equals Arguments[3] and FAIL otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace GalraRo.BuildTools.Actions
{
	public class XmlDataBuildAction : BuildAction
	{

		public XmlDataBuildAction(params string[] arguments) : base(arguments)
		{
		}

		public override int Execute()
		{
			if (Arguments.Length < 4) return -1;
			string dataFile = Arguments[1];
			string xPath = Arguments[2];
			string value = Arguments[3];

			XDocument document = XDocument.Load(dataFile);
			var select = document.XPathEvaluate(xPath) as IEnumerable;
			var first = select != null ? select.Cast<XAttribute>().FirstOrDefault() : null;
			var val = first != null ? first.Value : null;
			// String == compares ordinally and is case-sensitive, and a missing attribute compares
			// as null.
			return val == value ? Constantes.SUCCESS : Constantes.FAIL;
		}
	}
}
