/*
 * Checks JsonReader.LoadObject on SimpleJSON nodes and TranslationsData.LoadFromString. The reader
 * is expected to fill only DataName members, keep defaults for absent keys, refill an existing
 * object in place and reject member types it can't read. TranslationsData is expected to keep its
 * last good rows when a later load fails.
 */
using System;
using System.Collections.Generic;
using JsonIO;
using SimpleJSON;
using Xunit;

public class JsonTests
{
	[DataSerializable]
	public class Inner
	{
		[DataName("n")] public int n;
		[DataName("tags")] public List<string> tags;
	}

	[DataSerializable]
	public class Outer
	{
		/// <summary>
		/// Starts at -1 so a value the reader never wrote stays visible; the parsed text has no
		/// "count" key.
		/// </summary>
		[DataName("count")] public int count = -1;
		[DataName("rate")] public float rate;
		[DataName("on")] public bool on;
		[DataName("when")] public DateTime when;
		[DataName("inner")] public Inner inner;
		[DataName("list")] public List<Inner> list;
		[DataName("label")] public string Label { get; set; }
		/// <summary>
		/// Has no DataName, so the "unnamed": 9 in the text is expected to be ignored and 5 to
		/// remain.
		/// </summary>
		public int unnamed = 5;
		[DataName("odd")] public Dictionary<string, int> odd;
	}

	[Fact]
	public void JsonReaderFillsNamedMembersAndLeavesTheRest()
	{
		var node = JSON.Parse(@"{ ""rate"": 1.5, ""on"": true, ""when"": ""2017-03-04T05:06:07Z"", ""label"": ""x"",
			""inner"": { ""n"": 3, ""tags"": [""a"", ""b""] }, ""list"": [ { ""n"": 1 }, { ""n"": 2 } ], ""unnamed"": 9 }");
		var o = (Outer)JsonReader.LoadObject(node, null, typeof(Outer));
		Assert.Equal((-1, 1.5f, true, "x", 5), (o.count, o.rate, o.on, o.Label, o.unnamed));
		// Compared after ToUniversalTime so the check holds whatever DateTimeKind the reader
		// returns.
		Assert.Equal(new DateTime(2017, 3, 4, 5, 6, 7, DateTimeKind.Utc), o.when.ToUniversalTime());
		Assert.Equal(3, o.inner.n);
		Assert.Equal(new[] { "a", "b" }, o.inner.tags);
		Assert.Equal(new[] { 1, 2 }, o.list.ConvertAll(i => i.n));

		// An object that is there is filled in place; a struct comes back boxed.
		var keep = new Inner { n = 7, tags = new List<string> { "k" } };
		var target = new Outer { inner = keep };
		Assert.Same(target, JsonReader.LoadObject(JSON.Parse(@"{ ""inner"": { ""n"": 8 } }"), target, typeof(Outer)));
		Assert.Same(keep, target.inner);
		// n takes the new 8, while tags keeps "k" because the text has no "tags" key.
		Assert.Equal((8, "k"), (keep.n, keep.tags[0]));
		// The key "module version" holds a space, yet it is expected to land in moduleVersion.
		var meta = (TranslationsMetaData)JsonReader.LoadObject(JSON.Parse(@"{ ""module version"": 4, ""language"": ""English"" }"), null, typeof(TranslationsMetaData));
		Assert.Equal((4, "English"), (meta.moduleVersion, meta.language));

		// A type it can't read is an error, a missing node none.
		Assert.Throws<NotSupportedException>(() => JsonReader.LoadObject(JSON.Parse(@"{ ""odd"": {} }"), null, typeof(Outer)));
		Assert.Equal(-1, ((Outer)JsonReader.LoadObject(null, null, typeof(Outer))).count);
	}

	[Fact]
	public void TranslationsDataReadsRowsAndKeepsItsDataOnBrokenInput()
	{
		var data = new TranslationsData();
		// Rows are key, second column, third column: keys are looked up trimmed and lower-cased,
		// the third column wins, the second fills in when the third is empty, and a row with both
		// empty is dropped.
		Assert.True(data.LoadFromString(@"{ ""version"": 2, ""language"": ""English"", ""translations"": [
			[""Menu/Play "", ""플레이"", ""Play""], [""Only/Korean"", ""한국어"", """"], [""Empty"", """", """"] ] }"));
		Assert.Equal(2, data.metaData.version);
		Assert.Equal("Play", data.data["menu/play"]);
		Assert.Equal("한국어", data.data["only/korean"]);
		Assert.False(data.data.ContainsKey("empty"));
		Assert.Equal(1, data.loadCount);

		Assert.False(data.LoadFromString(""));
		try {
			// A truncated array may return false or throw; either way the earlier rows and a
			// loadCount of 1 must remain.
			Assert.False(data.LoadFromString("{ \"translations\": [ [\"a\", "));
		} catch (Exception) {
			// Broken text may throw; the caller catches it.
		}
		Assert.Equal("Play", data.data["menu/play"]);
		Assert.Equal(1, data.loadCount);

		// The shipped English texts, looked up in any case.
		var en = new TranslationsData();
		Assert.True(en.LoadFromString(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "translations", "English.json"))));
		Assert.Equal("English", en.metaData.language);
		Assert.Equal("Starts with a shield", en.data["ability.shield"]);
		Assert.True(en.data.Count > 60);
	}
}
