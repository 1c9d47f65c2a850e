/*
 * Loads an XML property-list asset from the Android asset store into nested dictionaries keyed by
 * string. The root dict's children are read as alternating key and value elements, and values
 * become strings, ints, floats, bools or nested PList instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SpriteReader
{
	public class PList : System.Collections.Generic.Dictionary<string, object>
	{
		public PList()
		{

		}

		public PList(string file)
		{
			this.Load(file);
		}

		/// <summary>
		/// Clears existing entries first, so loading again replaces rather than merges.
		/// </summary>
		public void Load(string file)
		{
			this.Clear();
			using (StreamReader reader = new StreamReader(Shared.Activity1._instance.Assets.Open(file)))
			{
				XDocument doc = XDocument.Load(reader);

				IEnumerable<XElement> elements = doc.Element("plist").Element("dict").Elements();
				Parse(this, elements);

			}
		}

		void Parse(PList dict, IEnumerable<XElement> elements)
		{
			// Pairs index i with i+1; a repeated key keeps the later value.
			for (int i = 0; i < elements.Count(); i += 2)
			{
				XElement key = elements.ElementAt(i);
				XElement value = elements.ElementAt(i + 1);

				dict[key.Value] = ParseValue(value);
			}
		}

		List<object> ParseArray(IEnumerable<XElement> elements)
		{
			List<object> items = new List<object>();
			foreach (XElement e in elements)
			{
				items.Add(ParseValue(e));
			}
			return items;
		}

		object ParseValue(XElement val)
		{
			String elementName = val.Name.ToString();

			switch (elementName)
			{
				case "string":
					return val.Value;
				case "integer":
					return Int32.Parse(val.Value);
				case "real":
					// Invariant culture so "0.5" parses the same on any device locale.
					return Single.Parse(val.Value, CultureInfo.InvariantCulture);
				case "true":
					return true;
				case "false":
					return false;
				case "dict":
					PList nested = new PList();
					Parse(nested, val.Elements());
					return nested;
				// Any other element name yields an empty string.
				default:
					return "";
			}
		}

	}
}
