// Stand-in for the game's servers (date, time event, coupon service, asset-bundle downloads): a plain HTTP/1.1 server on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Answers the requests the game's code makes to its hosts (*.example, pointed here by the engine stand-in's WWW).
/// Dispatch is on the path; the host is ignored. Query and form fields are read alike.
/// Test hooks: /stub/date?value=yyyy-MM-dd (empty value: the real date again), /stub/fail?value=true|false|N
/// (coupon requests answer 500: always, no more, or the next N), /stub/reset (date, failure and used coupons).
/// </summary>
public static class GameServer
{
	const string DefaultAddress = "127.0.0.1:5080";
	const string CouponPath = "/becomeCoupon/";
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

	/// <summary>Listens on address (a loopback host:port; port 0 picks a free one) in the background; disposing the handle stops it.</summary>
	public static IDisposable Start(string address)
	{
		int colon = address.LastIndexOf(':');
		string host = colon < 0 ? address : address.Substring(0, colon);
		int port = colon < 0 ? 80 : int.Parse(address.Substring(colon + 1), CultureInfo.InvariantCulture);
		IPAddress ip = host == "localhost" ? IPAddress.Loopback : IPAddress.Parse(host);
		if (!IPAddress.IsLoopback(ip)) throw new ArgumentException("the servers stand-in listens on loopback only: " + address);
		return new Running(new TcpListener(ip, port));
	}

	/// <summary>The handle Start returns; Address is the host:port it listens on.</summary>
	public sealed class Running : IDisposable
	{
		readonly TcpListener mListener;
		readonly Service mService = new Service();
		public string Address { get; private set; }

		internal Running(TcpListener listener)
		{
			mListener = listener;
			mListener.Start();
			var end = (IPEndPoint)mListener.LocalEndpoint;
			Address = end.Address + ":" + end.Port;
			Log("listening on http://" + Address + "/");
			Task.Run(Accept);
		}

		async Task Accept()
		{
			while (true)
			{
				TcpClient client;
				try { client = await mListener.AcceptTcpClientAsync(); }
				catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { return; }
				_ = Task.Run(() => Serve(client));
			}
		}

		void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					client.ReceiveTimeout = 10000;
					Stream stream = new BufferedStream(client.GetStream());
					Request request = Request.Read(stream);
					if (request == null) return;
					Answer answer;
					try { answer = mService.Handle(request); }
					catch (Exception e) { answer = Answer.Text(500, "stand-in error: " + e.Message); }
					string shown = Encoding.UTF8.GetString(answer.Body);
					if (shown.Length > 160) shown = shown.Substring(0, 160) + "...";
					Log(request.Method + " " + request.Target + (request.Body.Length > 0 ? " [" + request.Body + "]" : "") + " -> " + answer.Status + " " + shown.Replace("\n", " "));
					answer.Write(stream);
					stream.Flush();
				}
				catch (Exception e) when (e is IOException || e is SocketException || e is FormatException) { Log("connection dropped: " + e.Message); }
			}
		}

		public void Dispose() { mListener.Stop(); }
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

	/// <summary>One request: method, target, path, and its query and form fields.</summary>
	sealed class Request
	{
		public string Method, Target, Path, Body = "";
		readonly Dictionary<string, string> mFields = new Dictionary<string, string>();

		public string Field(string name)
		{
			string value;
			return mFields.TryGetValue(name, out value) ? value : "";
		}

		/// <summary>Reads the request line, the headers and a Content-Length body; null if the connection closed first.</summary>
		public static Request Read(Stream stream)
		{
			var head = new StringBuilder();
			while (head.Length < 4 || head[head.Length - 1] != '\n' || head[head.Length - 2] != '\r' || head[head.Length - 3] != '\n' || head[head.Length - 4] != '\r')
			{
				int b = stream.ReadByte();
				if (b < 0) return head.Length == 0 ? null : throw new FormatException("request cut short");
				head.Append((char)b);
				if (head.Length > 65536) throw new FormatException("request head too long");
			}
			string[] lines = head.ToString().Split("\r\n");
			string[] first = lines[0].Split(' ');
			if (first.Length < 2) throw new FormatException("bad request line: " + lines[0]);
			var r = new Request { Method = first[0], Target = first[1] };
			string target = r.Target.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? new Uri(r.Target).PathAndQuery : r.Target;
			int q = target.IndexOf('?');
			r.Path = q < 0 ? target : target.Substring(0, q);
			if (q >= 0) r.AddFields(target.Substring(q + 1));

			int length = 0;
			bool form = false;
			for (int i = 1; i < lines.Length; i++)
			{
				int colon = lines[i].IndexOf(':');
				if (colon < 0) continue;
				string name = lines[i].Substring(0, colon).Trim();
				string value = lines[i].Substring(colon + 1).Trim();
				if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) length = int.Parse(value, CultureInfo.InvariantCulture);
				if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) form = value.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase);
			}
			if (length > 0)
			{
				byte[] body = new byte[length];
				stream.ReadExactly(body, 0, length);
				r.Body = Encoding.UTF8.GetString(body);
				if (form) r.AddFields(r.Body);
			}
			return r;
		}

		void AddFields(string encoded)
		{
			foreach (string pair in encoded.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				mFields[name] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
		}
	}

	/// <summary>One answer: status, content type and body; the connection closes after it.</summary>
	sealed class Answer
	{
		public readonly int Status;
		public readonly string Type;
		public readonly byte[] Body;

		public Answer(int status, string type, byte[] body) { Status = status; Type = type; Body = body; }

		public static Answer Text(int status, string text) { return new Answer(status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text)); }
		public static Answer Json(JsonNode node) { return new Answer(200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(node.ToJsonString(sJson))); }

		public void Write(Stream stream)
		{
			string reason = Status == 200 ? "OK" : Status == 400 ? "Bad Request" : Status == 404 ? "Not Found" : "Internal Server Error";
			string head = "HTTP/1.1 " + Status + " " + reason + "\r\nContent-Type: " + Type + "\r\nContent-Length: " + Body.Length + "\r\nConnection: close\r\n\r\n";
			byte[] bytes = Encoding.ASCII.GetBytes(head);
			stream.Write(bytes, 0, bytes.Length);
			stream.Write(Body, 0, Body.Length);
		}
	}
}
