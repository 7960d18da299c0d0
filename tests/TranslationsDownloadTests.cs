/*
 * Serves translations from a local HttpListener and checks Translations.LoadData with download on
 * and off. Each test sets body and status; Download starts a load and advances frames until it
 * ends. The served text, the request paths Serve records and the cache file read back through
 * DataFileManager are then compared. The cache is deleted before and after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Translations.LoadData(language, url, true) against a local server, and the encrypted file that a
/// later load without download reads.
/// </summary>
public class TranslationsDownloadTests : GameTest, IDisposable
{
	const SystemLanguage Lang = SystemLanguage.Icelandic;
	const string CacheName = "TranslationsData_Icelandic";
	readonly HttpListener server = new HttpListener();
	readonly string url;
	readonly List<string> requests = new List<string>();
	/// <summary>
	/// Set on the test thread and read by Serve's continuation on another thread, hence volatile.
	/// </summary>
	volatile string body;
	volatile int status = 200;

	public TranslationsDownloadTests()
	{
		// Binding to port 0 lets the OS pick a free port, which is released and then claimed by
		// the HttpListener.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		Serve();
		url = "http://127.0.0.1:" + port + "/translations?app=1";
		File.Delete(CachePath);
	}

	public void Dispose()
	{
		server.Close();
		File.Delete(CachePath);
	}

	static string CachePath { get { return Path.Combine(Application.persistentDataPath, CacheName + ".dat"); } }

	/// <summary>
	/// Answers each request with the current body and status while listening; Close makes
	/// GetContextAsync throw, which ends the loop.
	/// </summary>
	async void Serve()
	{
		while (server.IsListening) {
			HttpListenerContext ctx;
			try {
				ctx = await server.GetContextAsync();
			} catch (Exception) {
				return;
			}
			// Locked because this runs off the test thread while the assertions read requests.
			lock (requests) requests.Add(ctx.Request.Url.PathAndQuery);
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			ctx.Response.StatusCode = status;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}
	}

	static string Json(string hello)
	{
		return "{ \"version\": 3, \"language\": \"Icelandic\", \"translations\": [ [\"Test/Hello\", \"\", \"" + hello + "\"] ] }";
	}

	Translations Download()
	{
		var tr = Translations.Instance;
		tr.LoadData(Lang, url, true);
		Assert.True(tr.isLoading);
		// Ends on success or on any error text, so a failing download doesn't wait for isLoading
		// to clear.
		FramesUntil(() => !tr.isLoading || tr.loadingError != "");
		return tr;
	}

	[Fact]
	public void ADownloadIsUsedAndKeptEncryptedForALaterLoad()
	{
		body = Json("Hello from the server");
		int updates = 0;
		Translations.Instance.onUpdated += () => updates++;
		var tr = Download();
		// The key is given in another case and still matches.
		Assert.Equal("Hello from the server", tr.GetTextValue("test/HELLO"));
		Assert.Equal((3, "Icelandic", Lang), (tr.metaData.version, tr.metaData.language, tr.CurrentLanguage));
		Assert.Equal(1, updates);
		// LoadData is expected to append lang with the lower-case language name to the given
		// query.
		Assert.Equal(new[] { "/translations?app=1&lang=icelandic" }, requests);

		// Kept encrypted, readable back.
		byte[] raw = File.ReadAllBytes(CachePath);
		Assert.DoesNotContain("Hello", Encoding.UTF8.GetString(raw));
		Assert.Equal(body, DataFileManager.Instance.ReadFile(CacheName));

		// The next start reads the file and asks the server nothing.
		Restart();
		body = Json("Changed");
		Translations.Instance.LoadData(Lang, url, false);
		Assert.Equal("Hello from the server", Translations.Instance.GetTextValue("Test/Hello"));
		Assert.False(Translations.Instance.isLoading);
		Frames(0.5f);
		Assert.Single(requests);

		// A new download replaces both.
		Assert.Equal("Changed", Download().GetTextValue("Test/Hello"));
		Assert.Equal(body, DataFileManager.Instance.ReadFile(CacheName));
		AssertNoExceptions();
	}

	[Fact]
	public void ABrokenDownloadLeavesWhatWasGood()
	{
		DataFileManager.Instance.WriteFile(CacheName, Json("Cached"));
		body = "{ \"translations\": [ [";
		var tr = Download();
		Assert.NotEqual("", tr.loadingError);
		// A key with no loaded text is expected back as itself, and the cached file must stay as
		// written.
		Assert.Equal("Test/Hello", tr.GetTextValue("Test/Hello"));
		Assert.Equal(Json("Cached"), DataFileManager.Instance.ReadFile(CacheName));

		// An empty answer and a server error end the loading with an error too.
		body = "";
		Assert.NotEqual("", Download().loadingError);
		body = Json("Not found");
		status = 404;
		tr = Download();
		Assert.False(tr.isLoading);
		Assert.NotEqual("", tr.loadingError);
		Assert.Equal("Test/Hello", tr.GetTextValue("Test/Hello"));
		Assert.Equal(Json("Cached"), DataFileManager.Instance.ReadFile(CacheName));
	}
}
