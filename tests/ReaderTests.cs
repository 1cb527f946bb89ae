/*
 * Checks the JSON parser's Hashtable and ArrayList output, XMLNode path lookups with > between
 * steps and numbers as list indexes, the UnescapeXML string extension, and the language code
 * lookup.
 */
using System.Collections;
using System.Linq;
using Xunit;

namespace Facemania.Tests
{
	/// <summary>
	/// The JSON and XML readers, XML unescaping and language codes.
	/// </summary>
	public class ReaderTests
	{
		[Fact]
		public void JsonNestedObjectsAndArrays()
		{
			// Numbers come back as strings, objects as Hashtable and arrays as ArrayList, nested
			// to any depth.
			Hashtable root = JSON.ParseJSON("{\"a\":\"1\",\"b\":{\"c\":\"x y\",\"d\":[\"p\",\"q\"]},\"e\":[{\"f\":\"3\"},[\"4\",\"5\"]],\"g\":7}");

			Assert.Equal(4, root.Count);
			Assert.Equal("1", root["a"]);
			Assert.Equal("7", root["g"]);
			Hashtable b = Assert.IsType<Hashtable>(root["b"]);
			Assert.Equal("x y", b["c"]);
			Assert.Equal(new ArrayList { "p", "q" }, Assert.IsType<ArrayList>(b["d"]));
			ArrayList e = Assert.IsType<ArrayList>(root["e"]);
			Assert.Equal("3", Assert.IsType<Hashtable>(e[0])["f"]);
			Assert.Equal(2, e.Count);
			Assert.Equal(new ArrayList { "4", "5" }, Assert.IsType<ArrayList>(e[1]));

			// Blanks between tokens are not part of keys or values; an empty array stays empty.
			root = JSON.ParseJSON("{ \"k\" : \"v\",\n \"n\": 2 , \"l\" : [ ] }");
			Assert.Equal(new[] { "k", "l", "n" }, root.Keys.Cast<string>().OrderBy(k => k));
			Assert.Equal("v", root["k"]);
			Assert.Empty(Assert.IsType<ArrayList>(root["l"]));
			Assert.Equal("2", root["n"]);
		}

		[Fact]
		public void XmlPaths()
		{
			XMLNode second = new XMLNode { { "name", "Bo" } };
			XMLNodeList people = new XMLNodeList { new XMLNode { { "name", "Al" } }, second };
			XMLNode root = new XMLNode { { "people", people }, { "title", "Faces" } };

			Assert.Same(people, root.GetNodeList("people"));
			// A numeric step picks an item of a node list by zero-based index, so 1 is the second.
			Assert.Same(second, root.GetNode("people>1"));
			Assert.Equal("Bo", root.GetValue("people>1>name"));
			// A missing key gives null rather than throwing.
			Assert.Null(root.GetValue("people>1>age"));
			// A path running past a value stops at that value.
			Assert.Equal("Faces", root.GetValue("title>text>more"));
		}

		[Fact]
		public void UnescapeXmlAndLanguageCodes()
		{
			// Each entity is replaced only once, so &amp;amp; becomes &amp; and not &.
			Assert.Equal("<a href=\"x\">Tom's &amp; co</a>", "&lt;a href=&quot;x&quot;&gt;Tom&apos;s &amp;amp; co&lt;/a&gt;".UnescapeXML());
			Assert.Null(((string)null).UnescapeXML());

			Assert.Equal(LanguageCode.DE, LocalizationSettings.GetLanguageEnum("de"));
			// An unknown code falls back to English.
			Assert.Equal(LanguageCode.EN, LocalizationSettings.GetLanguageEnum("xx"));
		}
	}
}
