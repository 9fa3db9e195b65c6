/*
 * Prints to standard output, with no newline, the first attribute that XPath Arguments[2] matches
 * in file Arguments[1], so a build script can capture it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace GalraRo.BuildTools
{
	public class GetXmlDataBuildAction : BuildAction
	{
		public GetXmlDataBuildAction(string[] arguments) : base(arguments)
		{
		}

		public override int Execute()
		{
			if (Arguments.Length < 4) return -1;
			string dataFile = Arguments[1];
			string xPath = Arguments[2];
			string output = Arguments[3];

			XDocument document = XDocument.Load(dataFile);
			var select = document.XPathEvaluate(xPath) as IEnumerable;
			var first = select != null ? select.Cast<XAttribute>().FirstOrDefault() : null;
			var value = first != null ? first.Value : null;
			// When nothing matches, the value is null, so nothing is printed and 0 is still
			// returned.
			Console.Write(value);
			return 0;
		}
	}
}
