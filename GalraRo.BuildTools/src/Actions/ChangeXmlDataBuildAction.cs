/*
 * Sets one XML attribute in place: the first attribute that XPath Arguments[2] matches in file
 * Arguments[1] is given the value Arguments[3], and the file is saved over itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace GalraRo.BuildTools.Actions
{
	public class ChangeXmlDataBuildAction : BuildAction
	{
		public ChangeXmlDataBuildAction(string[] arguments) : base(arguments)
		{
		}

		public override int Execute()
		{
			try
			{
				if (Arguments.Length < 4) return -1;
				string dataFile = Arguments[1];
				string xPath = Arguments[2];
				string output = Arguments[3];

				XDocument document = XDocument.Load(dataFile);
				var select = document.XPathEvaluate(xPath) as IEnumerable;
				var first = select != null ? select.Cast<XAttribute>().FirstOrDefault() : null;
				// If nothing matches, the file is left unsaved and FAIL is returned; any thrown
				// error also returns -1.
				if (first == null) return Constantes.FAIL;
				first.Value = output;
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
