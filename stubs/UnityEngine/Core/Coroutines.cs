// Stand-in for the Unity engine: coroutine handles and yield instructions, and WWW (a real HTTP GET).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Coroutine handles carry the stepping state Runtime works on. WWW runs its GET on a pool
	/// thread. Its Dispose only drops the bytes and leaves the request running, unlike Unity, which
	/// aborts it.
	/// </summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal int frame;
		internal float resumeTime;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool m_Done;
		byte[] m_Bytes;
		string m_Error;

		public WWW(string url)
		{
			Task.Run(async () => {
				try {
					using (HttpResponseMessage r = await client.GetAsync(url)) {
						m_Bytes = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e) {
					m_Error = e.Message;
				}
				m_Done = true;
			});
		}

		public bool isDone { get { return m_Done; } }
		public string text { get { return m_Done && m_Bytes != null ? System.Text.Encoding.UTF8.GetString(m_Bytes) : ""; } }
		// Null while loading and after a good answer.
		public string error { get { return m_Done ? m_Error : null; } }

		public void Dispose() { m_Bytes = null; }
	}
}
