// Stand-in for Unity's web requests (UnityEngine.Networking), written for this project: not Unity's code.
// Post sends a real HTTP form post, answered before SendWebRequest returns. Where the environment variable
// SHOP_SERVER is set (for instance http://127.0.0.1:8090), every request goes to that server, same path.
using System;
using System.Net.Http;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text = "";
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation { }

	public class UnityWebRequest : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url;
		public string error;
		public DownloadHandler downloadHandler = new DownloadHandler();
		WWWForm form;

		public static UnityWebRequest Post(string uri, WWWForm form) { return new UnityWebRequest { url = uri, form = form }; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			string target = url, server = Environment.GetEnvironmentVariable("SHOP_SERVER");
			if (!string.IsNullOrEmpty(server)) target = server.TrimEnd('/') + new Uri(url).PathAndQuery;
			try
			{
				HttpResponseMessage reply = client.PostAsync(target, new FormUrlEncodedContent(form.fields)).Result;
				downloadHandler.text = reply.Content.ReadAsStringAsync().Result;
				if (!reply.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)reply.StatusCode;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
			if (error != null) Debug.Log("Request to " + target + " failed: " + error);
			return new UnityWebRequestAsyncOperation { progress = 1, done = true };
		}

		public void Dispose() { }
	}
}
