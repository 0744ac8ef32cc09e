// Stand-in for the game's servers (server clock, user-ID, coupon, time-event, billing and asset-bundle hosts): a small HTTP server on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

/// <summary>
/// Answers the game's HTTP calls from a background thread on a free loopback port, using
/// coupons.json, events.json and products.json under StandInServerData. Start finds a port with a
/// TcpListener probe and tries the HttpListener up to six times, and Stop closes it, which ends the
/// serving loop. Query and form fields merge into one map, with form values winning. Paths
/// containing /bundle/ return files from the bundles folder, while Route picks a JSON reply by the
/// last path segment and gives 404 for anything unknown. Issued user numbers, used coupons,
/// confirmed events, verified order ids and each user's bought products live in State, written to
/// stateFile after every request when one was given, and any exception becomes a 500 carrying its
/// message.
/// </summary>
public class StandInServer {
    static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly string DataDir = Path.Combine(AppContext.BaseDirectory, "StandInServerData");

    HttpListener listener;
    JsonArray coupons, events, products;
    State state = new State();
    string stateFile;

    public string BaseUrl { get; private set; }

    // Per-server state, kept in stateFile when one is given, so a restarted server remembers its users as the real ones do:
    // "user|code" used coupons, "user|evtId" confirmed events, verified order ids, user -> bought product ids.
    class State {
        public int lastUser { get; set; }
        public HashSet<string> usedCoupons { get; set; } = new HashSet<string>();
        public HashSet<string> confirmedEvents { get; set; } = new HashSet<string>();
        public HashSet<string> orders { get; set; } = new HashSet<string>();
        public Dictionary<string, List<string>> bills { get; set; } = new Dictionary<string, List<string>>();
    }

    public static StandInServer Start(string stateFile = null) {
        StandInServer s = new StandInServer();
        s.stateFile = stateFile;
        if (stateFile != null && File.Exists(stateFile)) s.state = JsonSerializer.Deserialize<State>(File.ReadAllText(stateFile));
        s.coupons = Load("coupons.json");
        s.events = Load("events.json");
        s.products = Load("products.json");
        for (int tries = 0; ; tries++) {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            s.BaseUrl = "http://127.0.0.1:" + port;
            s.listener = new HttpListener();
            s.listener.Prefixes.Add(s.BaseUrl + "/");
            try { s.listener.Start(); break; }
            catch (HttpListenerException) { if (tries == 5) throw; }
        }
        new Thread(s.Serve) { IsBackground = true }.Start();
        return s;
    }

    public void Stop() {
        listener.Close();
    }

    static JsonArray Load(string file) {
        return JsonNode.Parse(File.ReadAllText(Path.Combine(DataDir, file))).AsArray();
    }

    // One request at a time, so the state needs no lock.
    void Serve() {
        while (true) {
            HttpListenerContext c;
            try { c = listener.GetContext(); } catch (Exception) { return; }
            int status = 200;
            byte[] body;
            try { body = Answer(c.Request, ref status); }
            catch (Exception e) { status = 500; body = Encoding.UTF8.GetBytes(e.Message); }
            if (stateFile != null) File.WriteAllText(stateFile, JsonSerializer.Serialize(state));
            try {
                c.Response.StatusCode = status;
                c.Response.ContentLength64 = body.Length;
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            } catch (Exception) { }
        }
    }

    byte[] Answer(HttpListenerRequest req, ref int status) {
        string path = req.Url.AbsolutePath;
        Dictionary<string, string> p = Params(req.Url.Query.TrimStart('?'));
        if (req.HasEntityBody) {
            using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8)) {
                foreach (KeyValuePair<string, string> kv in Params(r.ReadToEnd())) p[kv.Key] = kv.Value;
            }
        }
        int bundleAt = path.IndexOf("/bundle/", StringComparison.Ordinal);
        if (bundleAt >= 0) {
            string file = Path.Combine(DataDir, "bundles", Path.GetFileName(path.Substring(bundleAt + 8)));
            if (File.Exists(file)) return File.ReadAllBytes(file);
            status = 404;
            return Encoding.UTF8.GetBytes("no bundle " + path);
        }
        JsonNode reply = Route(path, p);
        if (reply == null) {
            status = 404;
            return Encoding.UTF8.GetBytes("unknown path " + path);
        }
        return Encoding.UTF8.GetBytes(reply.ToJsonString(Json));
    }

    static Dictionary<string, string> Params(string text) {
        Dictionary<string, string> p = new Dictionary<string, string>();
        foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
            int eq = pair.IndexOf('=');
            string key = eq < 0 ? pair : pair.Substring(0, eq);
            p[WebUtility.UrlDecode(key)] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return p;
    }

    static string Get(Dictionary<string, string> p, string key) {
        string v;
        return p.TryGetValue(key, out v) ? v : "";
    }

    static string Now() {
        return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }

    static bool Before(JsonNode node, string field) {
        return DateTime.Now < DateTime.Parse((string)node[field], CultureInfo.InvariantCulture);
    }

    static JsonObject Code(string code, string desc) {
        return new JsonObject { ["code"] = code, ["desc"] = desc };
    }

    static JsonObject Item(string msgcode, string msg, JsonObject fields) {
        fields["msgcode"] = msgcode;
        fields["msg"] = msg;
        return new JsonObject { ["Item"] = new JsonArray(fields) };
    }

    JsonNode Route(string path, Dictionary<string, string> p) {
        string ok = Day7SDK.DataServerCommon.NORMAL_CONNECTION_CODE;
        string user = Get(p, "userId"), seg = path.Substring(path.LastIndexOf('/') + 1);
        if (path == "/") {
            // user-ID host (CouponID: "http://pk?AppPackage=...")
            state.lastUser++;
            return new JsonObject { ["code"] = ok, ["userId"] = "U" + state.lastUser.ToString("D6") };
        }
        if (path.EndsWith("/v3/PurchaseVerification", StringComparison.Ordinal)) return Verify(p);
        switch (seg) {
        case "GetServerTimer":
            return Item("10000", "ok", new JsonObject { ["servertime"] = Now() });
        case "coupon.ctv":
        case "confEvtComp.ctv":
        case "confCoupon.ctv": {
            string code = Get(p, "cpCode"), key = user + "|" + code.ToUpperInvariant();
            JsonNode cp = coupons.FirstOrDefault(c => string.Equals((string)c["code"], code, StringComparison.OrdinalIgnoreCase));
            if (seg == "confCoupon.ctv") {
                if (state.usedCoupons.Contains(key)) return Code(ok, "coupon use confirmed");
                return cp == null ? Code("IC", "invalid coupon number") : Code("NUC", "coupon not used by this user");
            }
            if (cp == null) return Code("IC", "invalid coupon number");
            if (!Before(cp, "endDate")) return Code("CUBU", "coupon period is over");
            if (state.usedCoupons.Contains(key)) return Code("CEA", "coupon already used");
            if (seg == "confEvtComp.ctv") {
                state.usedCoupons.Add(key);
                return Code(ok, "coupon used");
            }
            JsonObject reply = Code(ok, (string)cp["desc"]);
            reply["data"] = cp["rewards"].DeepClone();
            return reply;
        }
        case "excuteGetEvt.ctv": {
            JsonArray list = new JsonArray();
            foreach (JsonNode e in events) {
                if (Running(e) && !state.confirmedEvents.Contains(user + "|" + (string)e["evtId"])) list.Add(e.DeepClone());
            }
            JsonObject reply = Code(ok, "events");
            reply["data"] = list;
            return reply;
        }
        case "excuteConfEvtOne.ctv": {
            string id = Get(p, "evtId"), app = Get(p, "appId");
            JsonNode ev = events.FirstOrDefault(e => (string)e["evtId"] == id && (app == "" || (string)e["appId"] == app));
            if (ev == null || !Running(ev)) return Code("NE", "no such running event");
            if (!state.confirmedEvents.Add(user + "|" + id)) return Code("EAC", "event already confirmed");
            return Code(ok, "event confirmed");
        }
        case "ProductList":
            return Item("10000", "ok", new JsonObject { ["productlist"] = products.DeepClone() });
        case "UserBillLogList": {
            JsonArray list = new JsonArray();
            List<string> bought;
            if (state.bills.TryGetValue(Get(p, "user_id"), out bought)) {
                foreach (string id in bought) list.Add(new JsonObject { ["product_id"] = id });
            }
            return Item("10000", "ok", new JsonObject { ["billLogList"] = list });
        }
        }
        return null;
    }

    static bool Running(JsonNode e) {
        return !Before(e, "evtStartTime") && Before(e, "evtEndTime");
    }

    // Receipt = the store purchase's OriginalJson in form field "json"; 40019 (FAIL_BE_ORDER_ID) for a bad or repeated order.
    JsonNode Verify(Dictionary<string, string> p) {
        string order = null, sku = null;
        try {
            JsonNode receipt = JsonNode.Parse(Get(p, "json"));
            order = (string)receipt["orderId"];
            sku = (string)receipt["productId"];
        } catch (Exception) { }
        if (string.IsNullOrEmpty(order) || !products.Any(x => (string)x["product_id"] == sku))
            return Item("40019", "unknown order or product", new JsonObject());
        if (!state.orders.Add(order)) return Item("40019", "order already verified", new JsonObject());
        string user = Get(p, "user_id");
        if (!state.bills.ContainsKey(user)) state.bills[user] = new List<string>();
        state.bills[user].Add(sku);
        return Item("10000", "ok", new JsonObject { ["product_id"] = sku, ["order_id"] = order });
    }
}
