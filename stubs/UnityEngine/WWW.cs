// Stand-in for UnityEngine.WWW and WWWForm: a real request through the framework's HTTP client
// (file:// read from disk); with no network it ends with `error` set, as on a phone without one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : YieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task<byte[]> request;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			request = Fetch(url, form);
		}

		static async Task<byte[]> Fetch(string url, WWWForm form)
		{
			var uri = new Uri(url);
			if (uri.IsFile) return File.ReadAllBytes(uri.LocalPath);
			HttpResponseMessage response = form == null
				? await client.GetAsync(uri).ConfigureAwait(false)
				: await client.PostAsync(uri, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
			response.EnsureSuccessStatusCode();
			return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
		}

		public string url { get; }
		public bool isDone => request.IsCompleted;
		public string error => !request.IsCompleted ? null : request.IsFaulted ? request.Exception.GetBaseException().Message : request.IsCanceled ? "Request timeout" : null;
		public byte[] bytes => isDone && error == null ? request.Result : new byte[0];
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
		public int bytesDownloaded => bytes.Length;

		/// <summary>Waits for the request to end (the client's timeout bounds it): the loop runs frames faster
		/// than real time, so a coroutine that yields the request resumes once it has ended, whatever the machine's speed.</summary>
		internal bool Ended()
		{
			((IAsyncResult)request).AsyncWaitHandle.WaitOne();
			return true;
		}
		public void Dispose() { }
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}
}
