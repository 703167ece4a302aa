// Stand-in for the game's servers (date, time event, coupon service, asset-bundle downloads): System.Net.HttpListener on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

/// <summary>
/// Answers the requests the game's code makes to its hosts (*.example, pointed here by the engine stand-in's WWW).
/// Dispatch is on the path; the host is ignored. Query and form fields are read alike.
/// Test hooks: /stub/date?value=yyyy-MM-dd (empty value: the real date again), /stub/fail?value=true|false|N
/// (coupon requests answer 500: always, no more, or the next N), /stub/reset (date, failure and used coupons).
/// </summary>
public static class GameServer
{
	const string DefaultAddress = "127.0.0.1:5080";
	const string BundlePath = "/Game/Android/";

	static readonly JsonSerializerOptions sJson = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	/// <summary>`--address host:port`, else the setting GAME_SERVER, else 127.0.0.1:5080. Runs until the process is killed.</summary>
	static void Main(string[] args)
	{
		string address = Environment.GetEnvironmentVariable("GAME_SERVER");
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--address") address = args[i + 1];
		if (string.IsNullOrEmpty(address)) address = DefaultAddress;
		using (Start(address))
			Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Listens on address (a loopback host:port; HttpListener takes no port 0) in the background; disposing the handle stops it.</summary>
	public static IDisposable Start(string address)
	{
		var prefix = new Uri("http://" + address + "/");
		if (!prefix.IsLoopback) throw new ArgumentException("the servers stand-in listens on loopback only: " + address);
		var service = new Service();
		var listener = new HttpListener();
		listener.Prefixes.Add(prefix.AbsoluteUri);
		listener.Start();
		Log("listening on " + prefix.AbsoluteUri);
		Task.Run(() => Accept(listener, service));
		return listener;
	}

	static async Task Accept(HttpListener listener, Service service)
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) when (!listener.IsListening) { return; }
			_ = Task.Run(() => Serve(context, service));
		}
	}

	static void Serve(HttpListenerContext context, Service service)
	{
		try
		{
			var request = new Request(context.Request);
			Answer answer;
			try { answer = service.Handle(request); }
			catch (Exception e) { answer = Answer.Text(500, "stand-in error: " + e.Message); }
			string shown = Encoding.UTF8.GetString(answer.Body);
			if (shown.Length > 160) shown = shown.Substring(0, 160) + "...";
			Log(request.Method + " " + request.Target + (request.Body.Length > 0 ? " [" + request.Body + "]" : "") + " -> " + answer.Status + " " + shown.Replace("\n", " "));
			context.Response.StatusCode = answer.Status;
			context.Response.ContentType = answer.Type;
			context.Response.Close(answer.Body, false);
		}
		catch (Exception e) when (e is IOException || e is HttpListenerException) { Log("connection dropped: " + e.Message); }
	}

	static void Log(string line) { Console.WriteLine("[GameServer] " + line); }

	/// <summary>The servers' state for one running instance: the tables beside the program, the coupons used, the test hooks.</summary>
	sealed class Service
	{
		readonly object mLock = new object();
		readonly JsonArray mEvents = LoadTable("events.json");
		readonly Dictionary<string, JsonObject> mCoupons = new Dictionary<string, JsonObject>();
		readonly Dictionary<string, HashSet<string>> mUsedBy = new Dictionary<string, HashSet<string>>();
		DateTime? mDate;
		int mFailLeft;	// 0 off, N the next N coupon requests, -1 all of them

		public Service()
		{
			foreach (JsonNode coupon in LoadTable("coupons.json"))
				mCoupons[(string)coupon["couponNum"]] = coupon.AsObject();
		}

		DateTime Now { get { DateTime now = DateTime.Now; return mDate.HasValue ? mDate.Value.Date + now.TimeOfDay : now; } }

		public Answer Handle(Request r)
		{
			lock (mLock)
			{
				switch (r.Path)
				{
					case "/GetServerTimeToDate":
						return Answer.Json(new JsonObject { ["Item"] = new JsonArray(new JsonObject { ["servertime"] = Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) }) });
					case "/timeEvent/getEventList":
						return Events();
					case "/becomeCoupon/init/excuteGenerateUser.ctv":
					case "/becomeCoupon/couponUs/excuteChkCoupon.ctv":
					case "/becomeCoupon/couponUs/excuteUseCoupon.ctv":
					case "/becomeCoupon/couponUs/excuteUseCouponConf.ctv":
						if (mFailLeft != 0)
						{
							if (mFailLeft > 0) mFailLeft--;
							return Answer.Text(500, "failing on purpose (/stub/fail)");
						}
						return Coupon(r.Path.Substring(r.Path.LastIndexOf('/') + 1), r);
					case "/stub/date":
						return SetDate(r.Field("value"));
					case "/stub/fail":
						return SetFail(r.Field("value"));
					case "/stub/reset":
						mDate = null;
						mFailLeft = 0;
						mUsedBy.Clear();
						return Answer.Text(200, "reset");
				}
				if (r.Path.StartsWith(BundlePath, StringComparison.Ordinal))
				{
					string file = r.Path.Substring(BundlePath.Length);
					if (file.EndsWith(".assetBundle", StringComparison.Ordinal) && file.Length > ".assetBundle".Length && file.IndexOf('/') < 0)
						return new Answer(200, "application/octet-stream", Encoding.UTF8.GetBytes(file));
				}
				return Answer.Text(404, "not found: " + r.Path);
			}
		}

		/// <summary>{"code":"Y","data":[events]}: the table's events whose start/end window holds the current time (the overridden date, if set).</summary>
		Answer Events()
		{
			var data = new JsonArray();
			DateTime now = Now;
			foreach (JsonNode evt in mEvents)
			{
				DateTime start, end;
				if (DateTime.TryParse((string)evt["evtStartTime"], CultureInfo.InvariantCulture, DateTimeStyles.None, out start)
					&& DateTime.TryParse((string)evt["evtEndTime"], CultureInfo.InvariantCulture, DateTimeStyles.None, out end)
					&& start <= now && now <= end)
					data.Add(evt.DeepClone());
			}
			return Answer.Json(new JsonObject { ["code"] = "Y", ["data"] = data });
		}

		/// <summary>
		/// The coupon service. Any userId and packageNm are taken (the table is the same for every package).
		/// Check answers NUC (a one-use number) or CTBU (a number each user may use once) with the rewards in data;
		/// IC for an unknown number; CUA for a number this user already used, or a one-use number someone used;
		/// CUBU when this user already used another number of the same group. Use marks it used and answers Y;
		/// UseConf answers Y once this user has used it.
		/// </summary>
		Answer Coupon(string call, Request r)
		{
			if (call == "excuteGenerateUser.ctv")
				return Reply("Y", Guid.NewGuid().ToString("N"), null);
			string user = r.Field("userId");
			string number = r.Field("couponNum");
			if (user.Length == 0) return Reply("N", "userId 가 없습니다.", null);
			JsonObject coupon;
			if (!mCoupons.TryGetValue(number, out coupon)) return Reply("IC", "존재하지 않는 쿠폰 번호입니다.", null);
			bool usedByUser = UsedBy(number).Contains(user);
			if (call == "excuteUseCouponConf.ctv")
				return usedByUser ? Reply("Y", "지급이 확인되었습니다.", null) : Reply("N", "사용하지 않은 쿠폰입니다.", null);

			bool shared = (bool?)coupon["shared"] ?? false;
			if (usedByUser) return Reply("CUA", "이미 사용한 쿠폰입니다.", null);
			if (!shared && UsedBy(number).Count > 0) return Reply("CUA", "이미 사용된 쿠폰입니다.", null);
			string group = (string)coupon["group"] ?? "";
			if (group.Length > 0)
				foreach (KeyValuePair<string, JsonObject> other in mCoupons)
					if (other.Key != number && (string)other.Value["group"] == group && UsedBy(other.Key).Contains(user))
						return Reply("CUBU", "이미 보상을 지급받았습니다.", null);

			if (call == "excuteChkCoupon.ctv")
				return Reply(shared ? "CTBU" : "NUC", "사용 가능한 쿠폰입니다.", coupon["data"].DeepClone());
			UsedBy(number).Add(user);
			return Reply("Y", "쿠폰이 사용되었습니다.", coupon["data"].DeepClone());
		}

		HashSet<string> UsedBy(string number)
		{
			HashSet<string> users;
			if (!mUsedBy.TryGetValue(number, out users)) mUsedBy[number] = users = new HashSet<string>();
			return users;
		}

		static Answer Reply(string code, string desc, JsonNode data)
		{
			var reply = new JsonObject { ["code"] = code, ["desc"] = desc };
			if (data != null) reply["data"] = data;
			return Answer.Json(reply);
		}

		Answer SetDate(string value)
		{
			DateTime date;
			if (value.Length == 0 || value == "now") mDate = null;
			else if (DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) mDate = date;
			else return Answer.Text(400, "value must be yyyy-MM-dd (or empty for the real date)");
			return Answer.Text(200, "date " + Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
		}

		Answer SetFail(string value)
		{
			int count;
			if (value == "true") mFailLeft = -1;
			else if (value == "false" || value.Length == 0) mFailLeft = 0;
			else if (int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out count)) mFailLeft = count;
			else return Answer.Text(400, "value must be true, false or a count");
			return Answer.Text(200, "fail " + (mFailLeft < 0 ? "true" : mFailLeft == 0 ? "false" : mFailLeft.ToString(CultureInfo.InvariantCulture)));
		}

		/// <summary>A JSON array beside the program (comments allowed); none if the file is missing.</summary>
		static JsonArray LoadTable(string name)
		{
			string folder = Path.GetDirectoryName(typeof(GameServer).Assembly.Location);
			string path = Path.Combine(string.IsNullOrEmpty(folder) ? AppContext.BaseDirectory : folder, name);
			if (!File.Exists(path))
			{
				Log("no table " + path);
				return new JsonArray();
			}
			var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			return JsonNode.Parse(File.ReadAllText(path), null, options).AsArray();
		}
	}

	/// <summary>One request: method, target, path, body, and its query and form fields (a form field over a query field of the same name).</summary>
	sealed class Request
	{
		public readonly string Method, Target, Path, Body;
		readonly NameValueCollection mQuery, mForm = new NameValueCollection();

		public Request(HttpListenerRequest r)
		{
			Method = r.HttpMethod;
			Target = r.RawUrl;
			Path = r.Url.AbsolutePath;
			mQuery = r.QueryString;
			using (var reader = new StreamReader(r.InputStream, Encoding.UTF8))
				Body = reader.ReadToEnd();
			if ((r.ContentType ?? "").StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
				mForm = HttpUtility.ParseQueryString(Body);
		}

		public string Field(string name) { return mForm[name] ?? mQuery[name] ?? ""; }
	}

	/// <summary>One answer: status, content type and body.</summary>
	sealed class Answer
	{
		public readonly int Status;
		public readonly string Type;
		public readonly byte[] Body;

		public Answer(int status, string type, byte[] body) { Status = status; Type = type; Body = body; }

		public static Answer Text(int status, string text) { return new Answer(status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text)); }
		public static Answer Json(JsonNode node) { return new Answer(200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(node.ToJsonString(sJson))); }
	}
}
