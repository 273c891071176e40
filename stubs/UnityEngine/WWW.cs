// Part of the plain stand-in for the Unity engine: WWW, an HTTP GET run on a background task.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		// The default handler follows the http_proxy environment variable.
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		// The body, or "" on failure (with failure set before the task completes).
		readonly Task<string> fetch;
		string failure;

		public WWW(string url)
		{
			this.url = url;
			fetch = Task.Run(async () =>
			{
				try
				{
					return await client.GetStringAsync(url);
				}
				catch (Exception e)
				{
					failure = e.Message;
					return "";
				}
			});
		}

		// Game time runs as fast as the machine goes: a coroutine waiting for a download waits for it in full.
		internal void Wait()
		{
			fetch.Wait();
		}

		public string url { get; private set; }

		public bool isDone => fetch.IsCompleted;

		// Null while running and on success.
		public string error => fetch.IsCompleted ? failure : null;

		// The body once done; "" until then and on failure.
		public string text => fetch.IsCompleted ? fetch.Result : "";

		// Percent-encodes a query value, with space as '+'.
		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}
	}
}
