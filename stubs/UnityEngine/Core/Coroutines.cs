// Stand-in for the Unity engine: coroutine handles and yield instructions, and WWW (a real HTTP GET).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal int frame;
		internal float resumeTime;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class WWW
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
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}
}
