// Part of the plain stand-in for the Unity engine: WWW, an HTTP GET run on a background task.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		// The default handler follows the http_proxy environment variable.
		static readonly HttpClient client = CreateClient();

		static HttpClient CreateClient()
		{
			HttpClient c = new HttpClient();
			c.Timeout = TimeSpan.FromSeconds(30);
			return c;
		}

		readonly object stateLock = new object();
		bool done;
		string errorText;
		string bodyText = string.Empty;
		readonly Task fetch;

		public WWW(string url)
		{
			this.url = url;
			fetch = Task.Run(() => Fetch(url));
		}

		// Game time runs as fast as the machine goes: a coroutine waiting for a download waits for it in full.
		internal void Wait()
		{
			fetch.Wait();
		}

		public string url { get; private set; }

		public bool isDone
		{
			get
			{
				lock (stateLock)
					return done;
			}
		}

		// Null while running and on success.
		public string error
		{
			get
			{
				lock (stateLock)
					return errorText;
			}
		}

		// The body once done; "" until then and on failure.
		public string text
		{
			get
			{
				lock (stateLock)
					return done && errorText == null ? bodyText : string.Empty;
			}
		}

		async Task Fetch(string address)
		{
			string body = string.Empty;
			string failure = null;
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(address).ConfigureAwait(false))
				{
					if (response.IsSuccessStatusCode)
						body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					else
						failure = ((int)response.StatusCode) + " " + (response.ReasonPhrase ?? response.StatusCode.ToString());
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
				if (string.IsNullOrEmpty(failure))
					failure = e.GetType().Name;
			}
			lock (stateLock)
			{
				if (failure != null)
				{
					errorText = failure;
					bodyText = string.Empty;
				}
				else
					bodyText = body ?? string.Empty;
				done = true;
			}
		}

		// Percent-encodes a query value, with space as '+'.
		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}
	}
}
