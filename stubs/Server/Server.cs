// Stand-in for the game's server: answers on http://localhost:8110/ the routes the game's request code uses,
// computed from the state kept in its data folder (users.json, settings.json, versions.json, bundle and image files).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class Server
{
	const string SoundPath = "assets/dev/4.5/sound";
	const string BundleExt = ".android.unity3d";
	readonly string dir;
	readonly HttpListener listener = new HttpListener();

	class HttpError : Exception { public readonly int Code; public HttpError(int code) { Code = code; } }

	public Server(string dir)
	{
		this.dir = dir;
		listener.Prefixes.Add("http://localhost:8110/");
	}

	public static void Main(string[] args)
	{
		int i = Array.IndexOf(args, "--data");
		string dir = i >= 0 && i + 1 < args.Length ? args[i + 1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server-data");
		new Server(dir).Start();
		Console.WriteLine("server on http://localhost:8110/ data " + Path.GetFullPath(dir));
		Thread.Sleep(Timeout.Infinite);
	}

	public void Start()
	{
		Seed();
		listener.Start();
		new Thread(() => {
			while (listener.IsListening)
			{
				HttpListenerContext c;
				try { c = listener.GetContext(); } catch (Exception) { return; }
				Handle(c);
			}
		}) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Close();
	}

	void Seed()
	{
		Directory.CreateDirectory(dir);
		if (!File.Exists(Path.Combine(dir, "settings.json")))
			Save("settings.json", JObject.Parse(@"{'newUser': {'password': '0000', 'advanced': false, 'ruby': 10, 'functionNotes': {'EXPLORER': true},
				'presents': [{'id': 1, 'item': 'RUBY', 'count': 5, 'message': 'Welcome'}]},
				'catfood': [{'itemId': 33, 'count': 3}, {'itemId': 34, 'count': 100}], 'news': [{'title': 'Welcome', 'text': 'The shop is open.'}]}"));
		if (!File.Exists(Path.Combine(dir, "event_campaign.json")))
			Save("event_campaign.json", JObject.Parse(@"{'IS_CAMPAIGN': true, 'MIN_RATE': 0.1, 'MAX_RATE': 0.5, 'LEVEL_ENABLE_TO_PARTICIPATE_CAMPAIGN': 10, 'TIME_REMAINING': 3600,
				'IS_FISHING_CAMPAIGN': true, 'FISHING_EVENT_VERSION': 1, 'FISHING_EVENT_TIME_REMAINING': 3600,
				'IS_ORDER_REWARD_BONUS_EVENT': true, 'ORDER_REWARD_BONUS_EVENT_REMAINING': 3600, 'ORDER_REWARD_BONUS_TARGET_ITEMS': [{'id': 1300}],
				'SHOP_DECOPARTS': [{'id': 38, 'isSeason': false}, {'id': 45, 'isSeason': true}],
				'FLOWER_POINT_EVENT': {'key': 'flower1', 'e_remaining': 3600, 'b_remaining': 3600},
				'EXPLORER_POINT_EVENT': {'key': 'explorer1', 'e_remaining': 3600, 'b_remaining': 3600}}"));
		if (Directory.Exists(Path.Combine(dir, SoundPath)))
			return;
		JObject versions = new JObject();
		// The downloaded sounds: the music, the sound effects SE000_DL to SE132_DL and the jingles.
		foreach (string name in "BGM_Fishing_DL BGM_FishFight_DL BGM_FishDictionary_DL BGM_FriendIsland_DL BGM_Game_DL JIN000_DL JIN001_DL JIN002_DL".Split(' ')
			.Concat(Enumerable.Range(0, 133).Select(i => "SE" + i.ToString("D3") + "_DL")))
		{
			string kind = name.StartsWith("BGM") ? "bgm" : name.StartsWith("SE") ? "se" : "jingle";
			string file = Path.Combine(dir, SoundPath, kind, name + BundleExt);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, "AssetBundle 1\nclip " + name + (kind == "bgm" ? " 60" : kind == "se" ? " 1" : " 3") + "\n");
			versions[name] = 0;
		}
		Save("versions.json", versions);
	}

	JObject Load(string file)
	{
		string path = Path.Combine(dir, file);
		return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
	}

	void Save(string file, JObject data)
	{
		File.WriteAllText(Path.Combine(dir, file), data.ToString(Formatting.Indented));
	}

	void Handle(HttpListenerContext c)
	{
		HttpListenerRequest req = c.Request;
		HttpListenerResponse res = c.Response;
		byte[] body;
		try
		{
			object answer = Answer(req.Url.AbsolutePath, Form(req), req.Headers["Cookie"] ?? "", res);
			body = answer as byte[] ?? Encoding.UTF8.GetBytes(answer is JToken t ? t.ToString(Formatting.None) : (string)answer);
		}
		catch (Exception e)
		{
			res.StatusCode = e is HttpError ? ((HttpError)e).Code : 500;
			body = Encoding.UTF8.GetBytes(e is HttpError ? "" : e.Message);
		}
		Console.WriteLine(req.HttpMethod + " " + req.Url.PathAndQuery + " " + res.StatusCode);
		res.ContentLength64 = body.Length;
		res.OutputStream.Write(body, 0, body.Length);
		res.Close();
	}

	static Dictionary<string, string> Form(HttpListenerRequest req)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		string body = new StreamReader(req.InputStream).ReadToEnd();
		foreach (string pair in (req.Url.Query.TrimStart('?') + "&" + body).Split('&'))
		{
			string[] kv = pair.Split(new[] { '=' }, 2);
			if (kv[0].Length > 0)
				form[Unescape(kv[0])] = kv.Length > 1 ? Unescape(kv[1]) : "";
		}
		return form;
	}

	static string Unescape(string s)
	{
		return Uri.UnescapeDataString(s.Replace('+', ' '));
	}

	object Answer(string path, Dictionary<string, string> form, string cookie, HttpListenerResponse res)
	{
		JObject users = Load("users.json");
		Match m = Regex.Match(cookie, @"nyankouspt=([^;%]+)%3A([^;\s]+)");
		string id = m.Success ? m.Groups[1].Value : null;
		JObject user = id != null ? users[id] as JObject : null;
		if (user != null && (string)user["token"] != m.Groups[2].Value)
			user = null;
		Func<JObject> known = () => { if (user == null) throw new HttpError(403); return user; };

		switch (path)
		{
		case "/user/register":
			id = (users.Count + 1).ToString();
			string token = Guid.NewGuid().ToString("N");
			user = (JObject)Load("settings.json")["newUser"].DeepClone();
			user["token"] = token;
			user["uuid"] = form.ContainsKey("uuid") ? form["uuid"] : "";
			users[id] = user;
			Save("users.json", users);
			res.Headers.Add("Set-Cookie", "nyankouspt=" + id + "%3A" + token + "; domain=localhost; expires=" + DateTime.UtcNow.AddYears(1).ToString("R") + "; path=/");
			return new JObject { ["status"] = "OK", ["isRecommendedAdvancedUser"] = user["advanced"] };
		case "/user/checkadvanced":
			return new JObject { ["status"] = "OK", ["isRecommendedAdvancedUser"] = known()["advanced"] };
		case "/user/functionnote":
			JObject notes = (JObject)(user ?? Load("settings.json")["newUser"])["functionNotes"];
			return new JObject { ["status"] = "OK", ["elements"] = new JArray(notes.Properties().Select(p => new JObject { ["functionKey"] = p.Name, ["isEnable"] = p.Value })) };
		case "/user/assetlist":
			JObject versions = Load("versions.json");
			string sound = Path.Combine(dir, SoundPath);
			return new JObject { ["status"] = "OK", ["downloadSoundList"] = new JArray(Directory.GetFiles(sound, "*" + BundleExt, SearchOption.AllDirectories)
				.Select(f => Path.GetFileName(f).Replace(BundleExt, "")).OrderBy(n => n)
				.Select(n => new JObject { ["name"] = n, ["version"] = versions[n] ?? (JToken)0 })) };
		case "/usersetting/checkpassword":
			return new JObject { ["status"] = form.ContainsKey("nowpassword") && form["nowpassword"] == (string)known()["password"] ? "OK" : "NG" };
		case "/user/data":
			return new JObject { ["status"] = "OK", ["userId"] = id, ["ruby"] = known()["ruby"] };
		case "/user/useruby":
			known()["ruby"] = (int)user["ruby"] - int.Parse(form["ruby"]);
			Save("users.json", users);
			return new JObject { ["status"] = "OK", ["userId"] = id, ["ruby"] = user["ruby"] };
		case "/present/list":
			return new JObject { ["status"] = "OK", ["presents"] = known()["presents"] };
		case "/event/campaign":
			return File.ReadAllBytes(Existing("event_campaign.json"));
		case "/catfood/get":
			// The user's cans go round the list; a ruby (item 33) reward adds to the user's rubies.
			JArray cans = (JArray)Load("settings.json")["catfood"];
			int taken = (int?)known()["cans"] ?? 0;
			JToken can = cans[taken % cans.Count];
			user["cans"] = taken + 1;
			if ((int)can["itemId"] == 33)
				user["ruby"] = (int)user["ruby"] + (int)can["count"];
			Save("users.json", users);
			return new JObject { ["status"] = "OK", ["itemId"] = can["itemId"], ["count"] = can["count"] };
		case "/news":
			// The page is for a known user of a known app version (cookie X-Apv).
			known();
			if (!Regex.IsMatch(cookie, @"\bX-Apv=\d+"))
				throw new HttpError(400);
			res.ContentType = "text/html";
			return "<html><head><title>News</title></head><body>" + string.Concat(Load("settings.json")["news"].Select(n =>
				"<h2>" + WebUtility.HtmlEncode((string)n["title"]) + "</h2><p>" + WebUtility.HtmlEncode((string)n["text"]) + "</p>")) + "</body></html>";
		}
		if (path.StartsWith("/log/"))
		{
			File.AppendAllText(Path.Combine(dir, "logs.txt"), path + " " + id + " " + JsonConvert.SerializeObject(form) + "\n");
			return new JObject { ["status"] = "OK" };
		}
		if (path.StartsWith("/assets/") || path.StartsWith("/images/"))
			return File.ReadAllBytes(Existing(path.Substring(1)));
		throw new HttpError(404);
	}

	string Existing(string file)
	{
		string full = Path.GetFullPath(Path.Combine(dir, file));
		if (!full.StartsWith(Path.GetFullPath(dir)) || !File.Exists(full))
			throw new HttpError(404);
		return full;
	}
}
