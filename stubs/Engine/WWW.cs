// Stands in for UnityEngine.WWW and WWWForm: the request runs over HttpClient in the background; a coroutine waits until isDone.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		readonly Task task;
		string m_Text = "", m_Error;

		public string url { get; }

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Run(form);
		}

		async Task Run(WWWForm form)
		{
			try
			{
				using HttpResponseMessage r = form == null
					? await client.GetAsync(url).ConfigureAwait(false)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
				m_Text = await r.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (TaskCanceledException) { m_Error = "Request timeout"; }
			catch (Exception e) { m_Error = e.GetBaseException().Message; }
		}

		public bool isDone => task.IsCompleted;
		/// <summary>Null on success; the failure's text otherwise (null too while running, as Unity's).</summary>
		public string error => isDone ? m_Error : null;
		public string text => isDone ? m_Text : "";
		/// <summary>
		/// Only 0 or 1 here; Unity's WWW reports the fraction downloaded.
		/// </summary>
		public float progress => isDone ? 1 : 0;
		public void Dispose() { }
	}
}
