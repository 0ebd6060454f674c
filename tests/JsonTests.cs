/*
 * Exercises the Json library. JsonReader.Parse builds JsonData trees from text, and typed getters
 * with Create and From helpers convert between .NET values and JsonData. Equality and Clone work
 * on whole trees, and ToJsonString writes text that parses back to an equal tree. JsonFormat
 * pretty-prints text, XPathTraverser follows slash-separated paths, and serializer interfaces and
 * JsonEnum names map objects and enums. Parse errors come out as plain Exception, wrong-type reads
 * as InvalidCastException, and MultiKeyDictionary is checked alongside.
 */
using System;
using System.Collections.Generic;
using Json;
using Xunit;

public class JsonTests
{
	enum Mood
	{
		Calm,
		/// <summary>
		/// The attribute makes Angry read and write as very-angry, while Calm uses its own name.
		/// </summary>
		[JsonEnum(JsonName = "very-angry")]
		Angry
	}

	/// <summary>
	/// Maps Name and Level to the name and level keys in both directions, so FromObject followed by
	/// GetObject round-trips it.
	/// </summary>
	class Hero : IJsonSerializer, IJsonDeserializer
	{
		public string Name;
		public int Level;

		public void ToJsonData(JsonData json)
		{
			json.Object["name"] = JsonData.Create(Name);
			json.Object["level"] = JsonData.Create(Level);
		}

		public void FromJsonData(JsonData json)
		{
			Name = json.Object["name"].GetString();
			Level = json.Object["level"].GetInt32();
		}
	}

	static JsonData J(string json)
	{
		return JsonReader.Parse(json);
	}

	[Fact]
	public void Reads()
	{
		var d = J(" {\n\t\"s\" : \"a\\nb\\tc\\\"d\\u00e9\\\\\" ,\"n\":[ -3 , 2.5e1,7 ],\"e\":[ ],\"o\":{ },\"b\":[true ,false\r\n, null ] } ");
		Assert.Equal("a\nb\tc\"d\u00e9\\", d.Object["s"].GetString());
		var n = d.Object["n"].Array;
		Assert.True(n[0].IsInt);
		Assert.False(n[1].IsInt);
		Assert.Equal(25.0, n[1].GetDouble());
		Assert.Equal(JsonData.Create(-3), n[0]);
		Assert.Equal(JsonData.Create(7), n[2]);
		Assert.Empty(d.Object["e"].Array);
		Assert.Empty(d.Object["o"].Object);
		Assert.Equal(new List<JsonData> { JsonData.Create(true), JsonData.Create(false), JsonData.Null }, d.Object["b"].Array);
	}

	[Theory]
	[InlineData("[\"a\" \"b\"]", "Wrong array separator")]
	[InlineData("{\"a\" 1}", "Wrong key/value separator")]
	[InlineData("{\"a\":\"x\" \"b\":1}", "Wrong object separator")]
	[InlineData("{[1]:2}", "Property name should be a string")]
	[InlineData("[1,x]", "Unexpected character x")]
	[InlineData("[1, 2", "Unexpected ending")]
	[InlineData("{\"a\":\"b", "Unexpected ending")]
	public void ReadFails(string json, string message)
	{
		// xUnit's Assert.Throws matches the exact type, so parse errors must be thrown as
		// Exception itself rather than a subclass; only the start of the message is compared.
		Assert.StartsWith(message, Assert.Throws<Exception>(() => J(json)).Message);
	}

	[Fact]
	public void Values()
	{
		// Each integer width from byte to ulong round-trips through Create or the constructor,
		// including 4000000000u and ulong.MaxValue, which lie beyond the int and long ranges.
		Assert.Equal(200, JsonData.Create((byte)200).GetByte());
		Assert.Equal(-5, new JsonData((sbyte)-5).GetSByte());
		Assert.Equal(-300, JsonData.Create((short)-300).GetInt16());
		Assert.Equal(60000, new JsonData((ushort)60000).GetUInt16());
		Assert.Equal(-70000, JsonData.Create(-70000).GetInt32());
		Assert.Equal(4000000000u, new JsonData(4000000000u).GetUInt32());
		Assert.Equal(-1L << 40, JsonData.Create(-1L << 40).GetInt64());
		Assert.Equal(ulong.MaxValue, new JsonData(ulong.MaxValue).GetUInt64());
		Assert.Equal(1.5f, JsonData.Create(1.5f).GetFloat());
		Assert.Equal(0.1, new JsonData(0.1).GetDouble());
		Assert.True(JsonData.Create(true).GetBoolean());
		Assert.Equal("s", new JsonData("s").GetString());
		Assert.Equal(new byte[] { 0, 1, 255 }, JsonData.FromBytes(new byte[] { 0, 1, 255 }).GetBytes());
		var list = JsonData.FromList(new List<int> { 1, 2 }, JsonData.Create);
		Assert.Equal(new List<int> { 1, 2 }, list.GetList(j => j.GetInt32()));
		var dict = JsonData.FromDict(new Dictionary<int, string> { { 4, "x" } }, JsonData.Create, JsonData.Create);
		Assert.Equal("x", dict.GetDict(k => k.GetInt32(), v => v.GetString())[4]);
		Assert.Null(JsonData.FromOptional<string>(null, JsonData.Create).GetOptional(j => j.GetString()));
		Assert.Equal("o", JsonData.FromOptional("o", JsonData.Create).GetOptional(j => j.GetString()));
		Assert.Null(JsonData.FromNullable<int>(null, JsonData.Create).GetNullable(j => j.GetInt32()));
		Assert.Equal(3, JsonData.FromNullable<int>(3, JsonData.Create).GetNullable(j => j.GetInt32()));
		// CheckField is true only for a present key whose value is not null: a is 1, n is null and
		// z is missing.
		var o = J("{\"a\":1,\"n\":null}");
		Assert.True(o.CheckField("a"));
		Assert.False(o.CheckField("n"));
		Assert.False(o.CheckField("z"));
	}

	[Fact]
	public void WrongGetThrows()
	{
		var d = J("{\"s\":\"x\",\"d\":1.5,\"b\":true,\"a\":[]}");
		Assert.Throws<InvalidCastException>(() => d.Object["s"].GetBoolean());
		Assert.Throws<InvalidCastException>(() => d.Object["s"].GetDouble());
		// GetInt32 on 1.5 throws instead of truncating, and GetList on an object throws just as
		// GetDict on an array does.
		Assert.Throws<InvalidCastException>(() => d.Object["d"].GetInt32());
		Assert.Throws<InvalidCastException>(() => d.Object["b"].GetString());
		Assert.Throws<InvalidCastException>(() => d.Object["d"].GetBytes());
		Assert.Throws<InvalidCastException>(() => d.Object["a"].GetDict(k => k, v => v));
		Assert.Throws<InvalidCastException>(() => d.GetList(j => j));
	}

	[Fact]
	public void EqualsAndCloneAreDeep()
	{
		// The array holds ulong.MaxValue and 1.50, so large unsigned and decimal values must
		// compare equal after Clone and after reparsing.
		var d = J("{\"a\":[1,{\"b\":\"c\"},18446744073709551615,1.50],\"t\":true}");
		var c = d.Clone();
		Assert.Equal(d, c);
		// Key order does not matter for equality: the same fields with t and a swapped still
		// compare equal.
		Assert.Equal(d, J("{\"t\":true,\"a\":[1,{\"b\":\"c\"},18446744073709551615,1.50]}"));
		// Changing a nested value in the clone leaves the original's c in place, so Clone copies
		// nested containers too.
		c.Object["a"].Array[1].Object["b"] = JsonData.Create("x");
		Assert.NotEqual(d, c);
		Assert.Equal("c", d.Object["a"].Array[1].Object["b"].GetString());
		// An array with one element fewer is unequal, and so is a number compared with the same
		// digits as a string.
		Assert.NotEqual(d, J("{\"a\":[1,{\"b\":\"c\"},18446744073709551615],\"t\":true}"));
		Assert.NotEqual(JsonData.Create(1), JsonData.Create("1"));
	}

	[Fact]
	public void WritesWhatParseReads()
	{
		var d = JsonData.CreateObject();
		// The key and value hold a quote, backslash, newline and tab; the writer escapes all four,
		// leaves the slash as it is, and the text parses back to an equal tree.
		d.Object["k\"\\\n\t"] = JsonData.Create("q\"\\\n\t/");
		d.Object["a"] = JsonData.FromList(new List<int> { 1, 2 }, JsonData.Create);
		d.Object["e"] = JsonData.CreateArray();
		d.Object["z"] = new JsonData(new List<JsonData> { JsonData.Create(false), JsonData.Null, JsonData.Create(-0.5) });
		Assert.Equal(d, J(d.ToJsonString()));
		Assert.Equal("\"q\\\"\\\\\\n\\t/\"", d.Object["k\"\\\n\t"].ToJsonString());
	}

	[Fact]
	public void Formats()
	{
		// The input hides commas, brackets, braces, a colon and an escaped quote inside strings;
		// the expected output copies them untouched while the structure gets four-space indents, a
		// space after each colon and Environment.NewLine breaks.
		var s = JsonFormat.Format("{\"a\":[1,{\"b\":\"x,[y]:{z}\\\"\"}],\"c\":\"\\\\\"}");
		var nl = Environment.NewLine;
		Assert.Equal("{" + nl + "    \"a\": [" + nl + "        1," + nl + "        {" + nl + "            \"b\": \"x,[y]:{z}\\\"\"" + nl + "        }" + nl + "    ]," + nl + "    \"c\": \"\\\\\"" + nl + "}", s);
	}

	[Fact]
	public void Traverses()
	{
		var d = J("{\"a\":{\"b\":{\"c\":5}},\"s\":\"x\"}");
		Assert.Equal(5, XPathTraverser.Traverse(d, "a/b/c").GetInt32());
		// An empty path and a lone slash both return the root instance itself.
		Assert.Same(d, XPathTraverser.Traverse(d, ""));
		Assert.Same(d, XPathTraverser.Traverse(d, "/"));
		Assert.Throws<ArgumentException>(() => XPathTraverser.Traverse(null, "a"));
		// Stepping into a string value throws a plain Exception, while a null root throws
		// ArgumentException.
		Assert.Throws<Exception>(() => XPathTraverser.Traverse(d, "s/t"));
	}

	[Fact]
	public void EnumsAndObjects()
	{
		Assert.Equal("\"Calm\"", JsonData.FromEnum(Mood.Calm).ToJsonString());
		Assert.Equal("\"very-angry\"", JsonData.FromEnum(Mood.Angry).ToJsonString());
		Assert.Equal(Mood.Angry, JsonData.Create("very-angry").GetEnum<Mood>());
		Assert.Equal(Mood.Calm, JsonData.Create("Calm").GetEnum<Mood>());
		var h = JsonData.FromObject(new Hero { Name = "Mel", Level = 3 });
		Assert.Equal(J("{\"name\":\"Mel\",\"level\":3}"), h);
		var back = J(h.ToJsonString()).GetObject<Hero>();
		Assert.Equal("Mel", back.Name);
		Assert.Equal(3, back.Level);
	}

	[Fact]
	public void MultiKeyDictionary()
	{
		var m = new MultiKeyDictionary<string, int, string>();
		Assert.False(m.ContainsKey("a", 1));
		m["a"][1] = "x";
		// Indexing by a first key yields an inner map, the same instance on every access, which
		// the second key then indexes into.
		Assert.Same(m["a"], m["a"]);
		Assert.True(m.ContainsKey("a", 1));
		// ContainsKey needs both keys: a with 1 is found after the write, but a with 2 is not.
		Assert.False(m.ContainsKey("a", 2));
		Assert.Equal("x", m["a"][1]);
		// After a write under a single first key, the dictionary enumerates exactly one entry.
		Assert.Single(m);
	}
}
