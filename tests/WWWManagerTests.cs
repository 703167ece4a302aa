/*
 * Tests WWWManager's get and post against an HttpListener on a free loopback port, with
 * Host.ServerAddress redirected so requests to server.example reach it. A background task answers
 * exactly two requests, echoing the method, path with query, and body, and OnHttpRequest collects
 * each reply text under its request id.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

public class WWWManagerTests : GameTest
{
	[Fact]
	public void GetAndPostReachALoopbackServerAndHandBackIdAndText()
	{
		string saved = Host.ServerAddress;
		var listener = new HttpListener();
		int port = FreePort();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(() =>
		{
			// Serves exactly two requests and then the task ends.
			for (int i = 0; i < 2; i++)
			{
				var ctx = listener.GetContext();
				string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
				byte[] answer = System.Text.Encoding.UTF8.GetBytes(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " " + body);
				ctx.Response.OutputStream.Write(answer, 0, answer.Length);
				ctx.Response.Close();
			}
		});
		Host.ServerAddress = "127.0.0.1:" + port;
		try
		{
			var answers = new Dictionary<int, string>();
			WWWManager.Instance.OnHttpRequest += (id, www) => answers[id] = www.text;
			WWWManager.Instance.get(1, "http://server.example/GetServerTimeToDate");
			WWWManager.Instance.post(2, "http://server.example/post", new Dictionary<string, string> { { "a", "b" } });
			Host.Run(0.1f);
			// A GET has an empty body, so its echo ends in a space; the post's form fields arrive
			// as a=b.
			Assert.Equal("GET /GetServerTimeToDate ", answers[1]);
			Assert.Equal("POST /post a=b", answers[2]);
		}
		finally
		{
			// Restored and stopped even if an assert fails, so later tests reach the usual server.
			Host.ServerAddress = saved;
			listener.Stop();
		}
	}
}
