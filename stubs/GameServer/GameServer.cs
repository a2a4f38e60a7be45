// Stand-in for the game's server: answers each client event from its store (JSON files in the data folder), written from the client's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

class Account
{
    public string uid, account, password, eid, device;
}

class Player
{
    public string pid, uid;
    public long created, closed, broadcastSeen = -1;
    public int arenaRank;
    public JsonObject doc = new JsonObject(), combat;
    public List<JsonObject> arenaLogs = new List<JsonObject>(), mails = new List<JsonObject>();
    public List<long[]> spent = new List<long[]>();
}

class Broadcast
{
    public long seq, time;
    public string content, type;
}

class BossState
{
    public long start;
    public int chp;
    public string killerPid = "", killerName = "";
    public bool rewarded;
    public Dictionary<string, long> damage = new Dictionary<string, long>(), last = new Dictionary<string, long>();
}

class RedeemKey
{
    public string gift, rewardList, count;
    public long expires;
    public bool once;
    public List<string> usedBy = new List<string>();
}

class Store
{
    public JsonObject server;
    public long releaseTime, arenaSettled, broadcastSeq;
    public List<Account> accounts = new List<Account>();
    public List<Broadcast> broadcasts = new List<Broadcast>();
    public Dictionary<string, List<JsonObject>> pass = new Dictionary<string, List<JsonObject>>();
    public BossState boss = new BossState();
    public Dictionary<string, RedeemKey> keys = new Dictionary<string, RedeemKey>();
}

class GameServer
{
    // The client shows players of this account as seeded arena opponents (name after "-").
    const string BotUid = "arenaplayer";
    static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    readonly string folder;
    readonly JsonObject world;
    readonly Store store;
    readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    readonly HashSet<Player> dirty = new HashSet<Player>();
    readonly Random random = new Random();
    bool storeDirty;

    public GameServer(string dataFolder)
    {
        folder = Path.GetFullPath(dataFolder);
        Directory.CreateDirectory(Path.Combine(folder, "players"));
        string worldFile = Path.Combine(folder, "world.json");
        if (!File.Exists(worldFile)) worldFile = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "world.json");
        world = JsonNode.Parse(File.ReadAllText(worldFile)).AsObject();
        foreach (string file in Directory.GetFiles(Path.Combine(folder, "players"), "*.json"))
        {
            var p = JsonSerializer.Deserialize<Player>(File.ReadAllText(file), Options);
            players[p.pid] = p;
        }
        string storeFile = Path.Combine(folder, "server.json");
        if (File.Exists(storeFile))
        {
            store = JsonSerializer.Deserialize<Store>(File.ReadAllText(storeFile), Options);
            return;
        }
        long now = Now();
        store = new Store { server = (JsonObject)world["server"].DeepClone(), releaseTime = DayStart(now) };
        if (world["keys"] != null) store.keys = JsonSerializer.Deserialize<Dictionary<string, RedeemKey>>(world["keys"].ToJsonString(), Options);
        int rank = 0;
        foreach (JsonObject seed in world["opponents"].AsArray())
        {
            var p = new Player { pid = NewId(), uid = BotUid, created = now, arenaRank = ++rank, doc = (JsonObject)seed.DeepClone() };
            p.combat = (JsonObject)p.doc["svr_combat"];
            p.doc.Remove("svr_combat");
            p.combat["pid"] = p.pid;
            p.doc["pid"] = p.pid;
            players[p.pid] = p;
            dirty.Add(p);
        }
        storeDirty = true;
        Tick(now);
        Save();
    }

    public static string Dump(JsonNode node) { return node.ToJsonString(Options); }

    public JsonNode Handle(string cmd, JsonObject a, string uid, string pid)
    {
        lock (this)
        {
            long now = Now();
            Tick(now);
            Account acc = store.accounts.Find(x => x.uid == uid && !string.IsNullOrEmpty(uid));
            Player me;
            if (pid == null || !players.TryGetValue(pid, out me) || me.uid != uid) me = null;
            JsonNode answer = Answer(cmd, a, acc, me, now);
            Save();
            return answer;
        }
    }

    JsonNode Answer(string cmd, JsonObject a, Account acc, Player me, long now)
    {
        switch (cmd)
        {
            case "currVersion":
                return Ev("onCurrVersion", world["version"].DeepClone());
            case "login":
                {
                    string account = S(a["account"]) ?? "", password = S(a["password"]) ?? "", eid = S(a["eid"]) ?? "";
                    Account found = null;
                    if (account != "")
                        found = store.accounts.Find(x => x.account == account && x.password == password);
                    else if (eid != "")
                    {
                        found = store.accounts.Find(x => x.account == null && x.eid == eid);
                        if (found == null) store.accounts.Add(found = new Account { uid = NewId(), eid = eid });
                    }
                    if (found == null) return Ev("onLoginFail", new JsonObject { ["code"] = 1, ["msg"] = "用户名或密码错误" });
                    storeDirty = true;
                    return Ev("onLoginSuccess", LoginArgs(found, now));
                }
            case "register":
                {
                    string account = S(a["account"]) ?? "", password = S(a["password"]) ?? "";
                    if (account == "" || password == "" || store.accounts.Exists(x => x.account == account))
                        return Ev("onRegisterFail", new JsonObject { ["code"] = 1, ["msg"] = "帐号已存在" });
                    var created = new Account { uid = NewId(), account = account, password = password };
                    store.accounts.Add(created);
                    storeDirty = true;
                    return Ev("onRegisterSuccess", LoginArgs(created, now));
                }
            case "lumiSign":
                {
                    Account sdk = SdkAccount(S(a["userid"]));
                    if (sdk == null) return Ev("onLumiSignFail", new JsonObject { ["code"] = 1 });
                    return Ev("onLumiSignSuccess", LoginArgs(sdk, now));
                }
            case "asdkLogin":
                return Ev("onAsdkLogin", SdkAccount(S(a["accountid"])) == null ? Code("1", "登录失败") : Code("0", ""));
            case "esdkLogin":
                return Ev("onEsdkLogin", SdkAccount(S(a["uins"])) == null ? Code("1", "登录失败") : Code("0", ""));
            case "updatePass":
                {
                    bool known = store.accounts.Exists(x => x.account == S(a["mail"]));
                    // No mail transport here: a known address cannot be sent its reset link either.
                    return Ev("onUpdatePass", new JsonObject { ["code"] = known ? 2 : 1, ["msg"] = known ? "暂时无法发送重置邮件，请联系客服" : "该邮箱未注册" });
                }
            case "svrList":
                return Ev("onSvrList", new JsonArray(ServerData()));
            case "notice":
                return Ev("onNotice", new JsonObject { ["notice"] = S(world["notice"]) });
            case "svrStatus":
                return Ev("onSvrStatus", new JsonObject { ["svrName"] = S(store.server["svrName"]), ["status"] = L(store.server["status"]) });
            case "timestamp":
                return Ev("onTimestamp", new JsonObject { ["timestamp"] = now });
            case "signConfig":
                {
                    // the month's sign-in rewards, a day each: [item id, count] in world.json
                    var days = world["signRewards"].AsArray();
                    return Ev("onSignConfig", new JsonArray(days.Select((d, i) => (JsonNode)new JsonObject { ["_id"] = i + 1, ["Prop"] = L(d[0]), ["Number"] = L(d[1]) }).ToArray()));
                }
            case "reqAvatarList":
                {
                    var list = new JsonArray();
                    if (acc != null)
                        foreach (Player p in players.Values.Where(x => x.uid == acc.uid && Complete(x)).OrderBy(x => x.created)) list.Add(FullDoc(p));
                    return Ev(acc == null ? "onReqAvatarListFail" : "onReqAvatarListSuccess", new JsonObject { ["list"] = list });
                }
            case "createAvatar":
                {
                    string name = (S(a["nickName"]) ?? "").Trim();
                    if (acc == null || name == "") return Ev("onCreateAvatarFail", Code(1, "无法创建角色"));
                    Player own = players.Values.FirstOrDefault(x => x.uid == acc.uid);
                    if (own != null && Complete(own)) return Ev("onCreateAvatarFail", Code(3, "该帐号已有角色"));
                    if (players.Values.Any(x => x != own && S(x.doc["nickName"]) == name)) return Ev("onCreateAvatarFail", Code(2, "此昵称已被注册"));
                    if (own == null) players.Add((own = new Player { pid = NewId(), uid = acc.uid }).pid, own);
                    own.created = now;
                    own.broadcastSeen = store.broadcastSeq;
                    own.doc = new JsonObject { ["pid"] = own.pid, ["nickName"] = name };
                    dirty.Add(own);
                    return Ev("onCreateAvatarSuccsess", new JsonObject { ["player"] = new JsonObject { ["_id"] = own.pid } });
                }
            case "bindEquipment":
                if (acc == null) return Ev("bindFail", new JsonObject());
                acc.device = S(a["eid"]);
                storeDirty = true;
                return Ev("bindSuccess", new JsonObject());
            case "repeatEquipment":
                return Ev(acc != null && acc.device != null && acc.device != S(a["eid"]) ? "onRepeat" : "onUnique", new JsonObject());
            case "onWorldMap":
            case "reflogs":
            case "propsOut":
                return Ev(cmd, new JsonObject());
            case "sendBroadcast":
                {
                    string content = S(a["content"]);
                    if (!string.IsNullOrEmpty(content))
                    {
                        store.broadcasts.Add(new Broadcast { seq = ++store.broadcastSeq, time = now, content = content, type = "1" });
                        int keep = (int)L(world["broadcastKeep"]);
                        if (store.broadcasts.Count > keep) store.broadcasts.RemoveRange(0, store.broadcasts.Count - keep);
                        storeDirty = true;
                    }
                    return Ev("onSendBroadcast", new JsonObject());
                }
            case "broadcast":
                {
                    var events = new JsonArray();
                    if (me != null)
                    {
                        if (me.broadcastSeen >= 0)
                            foreach (Broadcast b in store.broadcasts.Where(x => x.seq > me.broadcastSeen))
                                events.Add(Ev("onBroadcast", new JsonObject { ["content"] = b.content, ["type"] = b.type }));
                        me.broadcastSeen = store.broadcastSeq;
                        if (me.mails.Count > 0)
                            events.Add(Ev("onNewMails", new JsonArray(me.mails.Select(x => (JsonNode)x.DeepClone()).ToArray())));
                        me.mails.Clear();
                        dirty.Add(me);
                    }
                    return new JsonObject { ["eventList"] = events };
                }
            case "iapVerify":
                // Nothing here can check a receipt with the store: every purchase stays unverified.
                return Ev("onIapVerify", new JsonObject { ["transaction_id"] = S(a["transaction_id"]), ["status"] = 21005, ["msg"] = "receipt server unavailable" });
        }

        if (me == null) return Ev("onNoPlayer", Code(401, "未登录"));
        switch (cmd)
        {
            case "savePlayer":
                {
                    if (a["player"] is JsonObject part)
                        foreach (var kv in part.ToList()) me.doc[kv.Key] = kv.Value?.DeepClone();
                    me.doc["pid"] = me.pid;
                    dirty.Add(me);
                    return Ev("onSavePlayer", Code(0, ""));
                }
            case "propsUse":
                if (S(a["propsId"]) == S(world["diamondItemId"]))
                {
                    me.spent.Add(new[] { now, L(a["count"]) });
                    dirty.Add(me);
                }
                return Ev(cmd, new JsonObject());
            case "aggregateConsumption":
                {
                    long from = L(a["startTime"]), to = L(a["endingTime"]);
                    return Ev("onAggregateConsumption", new JsonObject { ["useCount"] = me.spent.Where(x => x[0] >= from && x[0] <= to).Sum(x => x[1]) });
                }
            case "useKey":
                return Ev("onUseKey", new JsonObject { ["code"] = UseKey(me, (S(a["key"]) ?? "").Trim(), now) });
            case "surefr":
                // "1": has recharged. No purchase is ever confirmed here, so no player has.
                return Ev("onSurefr", new JsonObject { ["isFirst"] = "0" });
            case "uplv":
                {
                    if (!(me.doc["role"] is JsonObject role)) return Ev("onUpLvFail", Code(1, "无角色"));
                    long lv = L(role["lv"]) + 1;
                    role["lv"] = lv;
                    dirty.Add(me);
                    return Ev("onUpLv", new JsonObject { ["timestamp"] = now, ["lv"] = lv });
                }
            case "combatPval":
                me.combat = (JsonObject)a.DeepClone();
                me.combat["pid"] = me.pid;
                dirty.Add(me);
                return Ev("onCombatPval", new JsonObject());
            case "upPass":
                {
                    string level = S(a["level"]);
                    if (!store.pass.TryGetValue(level, out var records)) store.pass[level] = records = new List<JsonObject>();
                    JsonObject mine = records.Find(x => S(x["_id"]) == me.pid);
                    if (mine == null || L(mine["usetime"]) > L(a["usetime"]))
                    {
                        records.Remove(mine);
                        records.Add(new JsonObject { ["_id"] = me.pid, ["icon"] = S(a["icon"]), ["nickName"] = S(a["nickName"]) ?? S(me.doc["nickName"]), ["timestamp"] = now, ["usetime"] = L(a["usetime"]) });
                        records.Sort((x, y) => L(x["usetime"]) != L(y["usetime"]) ? L(x["usetime"]).CompareTo(L(y["usetime"])) : L(x["timestamp"]).CompareTo(L(y["timestamp"])));
                        storeDirty = true;
                    }
                    return Ev("onUpPass", new JsonObject());
                }
            case "passRank":
                {
                    store.pass.TryGetValue(S(a["level"]), out var records);
                    records = records ?? new List<JsonObject>();
                    return Ev("onPassRank", new JsonObject
                    {
                        ["currNum"] = records.FindIndex(x => S(x["_id"]) == me.pid) + 1,
                        ["rankList"] = new JsonArray(records.Take((int)L(world["passRankSize"])).Select(x => x.DeepClone()).ToArray())
                    });
                }
            case "EctypeConfig":
                {
                    var open = new JsonArray();
                    bool all = Active(world["events"]["ectypeAll"], now);
                    foreach (var kv in world["ectypes"].AsObject())
                        if (all || kv.Value.AsArray().Any(d => L(d) == Weekday(now))) open.Add(int.Parse(kv.Key));
                    return Ev("onEctypeConfig", open);
                }
            case "combatPvalRank":
                {
                    long cpv = L(a["cpval"]);
                    var ranked = players.Values.Where(x => x.combat != null && Complete(x)).OrderByDescending(x => L(x.combat["combatPowerVal"])).ToList();
                    return Ev("onCombatPvalRank", new JsonObject
                    {
                        ["crank"] = 1 + ranked.Count(x => x != me && L(x.combat["combatPowerVal"]) > cpv),
                        ["rankList"] = RankList(ranked.Take(RankSize()), x => "0")
                    });
                }
            case "playerRank":
                {
                    long lv = L(a["lv"]);
                    return Ev("onPlayerRank", new JsonObject { ["rank"] = 1 + players.Values.Count(x => x != me && Complete(x) && L(x.doc["role"]["lv"]) > lv) });
                }
            case "bossRank":
                {
                    var table = store.boss.damage.Count > 0 ? store.boss.damage : store.boss.last;
                    var ranked = BossOrder(table);
                    long mine;
                    table.TryGetValue(me.pid, out mine);
                    return Ev("onBossRank", new JsonObject
                    {
                        ["attack"] = mine.ToString(),
                        ["crank"] = ranked.IndexOf(me) + 1,
                        ["rankList"] = RankList(ranked.Take(RankSize()), x => table[x.pid].ToString())
                    });
                }
            case "reqBossInfo":
                return Ev("onBossInfo", BossInfo(now));
            case "bossRewardList":
                return Ev("onBossRewardList", new JsonArray(world["boss"]["rewards"].AsArray().Select(x => (JsonNode)Reward(x)).ToArray()));
            case "attackBoss":
                {
                    JsonObject boss = world["boss"].AsObject();
                    long attack = Math.Min(L(a["attack"]), store.boss.chp);
                    if (L(a["eid"]) == L(boss["id"]) && now >= store.boss.start && attack > 0)
                    {
                        store.boss.chp -= (int)attack;
                        store.boss.damage.TryGetValue(me.pid, out long sum);
                        store.boss.damage[me.pid] = sum + attack;
                        if (store.boss.chp == 0)
                        {
                            store.boss.killerPid = me.pid;
                            store.boss.killerName = S(a["nickName"]) ?? S(me.doc["nickName"]);
                            RewardBoss(now);
                        }
                        storeDirty = true;
                    }
                    return Ev("onAttackBoss", BossInfo(now));
                }
            case "bossScore":
                {
                    var ranked = BossOrder(store.boss.damage);
                    int rank = ranked.IndexOf(me) + 1;
                    store.boss.damage.TryGetValue(me.pid, out long mine);
                    var px = new JsonArray();
                    for (int i = 0; i < Math.Min(ranked.Count, (int)L(world["boss"]["scoreTop"])); i++)
                        px.Add(new JsonObject { ["nickName"] = S(ranked[i].doc["nickName"]), ["attack"] = store.boss.damage[ranked[i].pid].ToString(), ["num"] = i + 1 });
                    return Ev("onBossScore", new JsonObject { ["px"] = px, ["cNum"] = rank, ["attack"] = mine.ToString(), ["reward"] = Reward(Tier(world["boss"]["rewards"], rank)) });
                }
            case "arenaPlayerRank":
                EnterArena(me);
                return Ev("onArenaPlayerRank", new JsonObject { ["svr_arenaRank"] = me.arenaRank, ["_id"] = me.pid });
            case "arenaListPlayer":
                {
                    EnterArena(me);
                    JsonObject arena = world["arena"].AsObject();
                    int choices = (int)L(arena["choices"]);
                    var others = players.Values.Where(x => x != me && x.arenaRank > 0 && Complete(x)).ToList();
                    var pick = others.Where(x => x.arenaRank < me.arenaRank).OrderByDescending(x => x.arenaRank).Take((int)L(arena["window"]))
                        .OrderBy(x => random.Next()).Take(choices).ToList();
                    pick.AddRange(others.Where(x => x.arenaRank > me.arenaRank).OrderBy(x => x.arenaRank).Take(choices - pick.Count));
                    return Ev("onArenaListPlayer", RankList(pick.OrderBy(x => x.arenaRank), x => "0"));
                }
            case "arenaRank":
                {
                    long start = L(a["start"]), end = L(a["end"]);
                    var list = players.Values.Where(x => x.arenaRank >= start && x.arenaRank <= end && x.arenaRank > 0 && Complete(x)).OrderBy(x => x.arenaRank);
                    return Ev("onArenaRank", new JsonObject { ["currRank"] = me.arenaRank.ToString(), ["rankList"] = RankList(list, x => "0") });
                }
            case "araneLogs":
                return Ev("onAraneLogs", new JsonArray(me.arenaLogs.Select(x => (JsonNode)x.DeepClone()).ToArray()));
            case "arenaScore":
                {
                    Player vs;
                    if (!players.TryGetValue(S(a["vsPid"]) ?? "", out vs) || vs == me) return Ev("onArenaScoreFail", Code(1, "对手不存在"));
                    EnterArena(me);
                    EnterArena(vs);
                    bool win = S(a["score"]) == "win";
                    int swop = win && vs.arenaRank < me.arenaRank ? 1 : 0;
                    if (swop == 1) (me.arenaRank, vs.arenaRank) = (vs.arenaRank, me.arenaRank);
                    var log = new JsonObject { ["attacker"] = RankInfo(me, "0"), ["defense"] = RankInfo(vs, "0"), ["winer"] = win ? "attacker" : "defense", ["timestmp"] = now, ["swop"] = swop };
                    int keep = (int)L(world["arena"]["logSize"]);
                    foreach (Player p in new[] { me, vs })
                    {
                        p.arenaLogs.Add((JsonObject)log.DeepClone());
                        if (p.arenaLogs.Count > keep) p.arenaLogs.RemoveRange(0, p.arenaLogs.Count - keep);
                        dirty.Add(p);
                    }
                    return Ev("onArenaScore", log);
                }
            case "usePidLoadPlayer":
                {
                    Player p;
                    players.TryGetValue(S(a["playerId"]) ?? "", out p);
                    return Ev("onUsePidLoadPlayer", p == null || !Complete(p) ? null : FullDoc(p));
                }
            case "randomPlayer":
                {
                    var list = players.Values.Where(x => x != me && Complete(x)).OrderBy(x => random.Next()).Take((int)L(world["randomPlayers"]));
                    return Ev("onRandomPlayer", new JsonObject { ["list"] = new JsonArray(list.Select(x => (JsonNode)FullDoc(x)).ToArray()) });
                }
        }
        return Ev("onUnknownEvent", Code(404, cmd ?? ""));
    }

    // Redeem codes: 200 ok (gift mailed), 1 used up, 2 expired, 3 invalid, 4 this gift already taken by the player.
    int UseKey(Player me, string code, long now)
    {
        RedeemKey key;
        if (!store.keys.TryGetValue(code, out key)) return 3;
        if (key.expires > 0 && now > key.expires) return 2;
        if (key.once && key.usedBy.Count > 0) return 1;
        if (store.keys.Any(k => (k.Value.gift ?? k.Key) == (key.gift ?? code) && k.Value.usedBy.Contains(me.pid))) return 4;
        key.usedBy.Add(me.pid);
        storeDirty = true;
        JsonObject text = world["keyMail"].AsObject();
        Mail(me, S(text["theme"]), string.Format(S(text["content"]), code), key.rewardList, key.count, now);
        return 200;
    }

    // Boss occurrences and the arena's daily settlement happen on the clock; they are brought up to date before each event.
    void Tick(long now)
    {
        long start = BossStart(now);
        if (store.boss.start != start)
        {
            if (!store.boss.rewarded && store.boss.damage.Count > 0) RewardBoss(now);
            store.boss = new BossState { start = start, chp = (int)L(world["boss"]["hp"]), last = store.boss.damage.Count > 0 ? store.boss.damage : store.boss.last };
            storeDirty = true;
        }
        JsonObject arena = world["arena"].AsObject();
        long settle = DayStart(now) + L(arena["settleHour"]) * 3600;
        if (settle > now) settle -= 86400;
        if (store.arenaSettled < settle)
        {
            if (store.arenaSettled > 0)
                foreach (Player p in players.Values.Where(x => x.arenaRank > 0 && x.uid != BotUid))
                    RankMail(p, arena, p.arenaRank, now);
            store.arenaSettled = settle;
            storeDirty = true;
        }
    }

    // The latest start whose fight is still on, else the next start (world boss days and hour, in the server's time zone).
    long BossStart(long now)
    {
        JsonObject boss = world["boss"].AsObject();
        long at = L(boss["hour"]) * 3600 + L(boss["minute"]) * 60, day = DayStart(now);
        var days = boss["days"].AsArray().Select(d => L(d)).ToList();
        for (int i = 0; i <= 7; i++)
        {
            long s = day - i * 86400L + at;
            if (s > now || !days.Contains(Weekday(s))) continue;
            if (now < s + L(boss["durationSeconds"])) return s;
            break;
        }
        for (int i = 0; i <= 8; i++)
        {
            long s = day + i * 86400L + at;
            if (s > now && days.Contains(Weekday(s))) return s;
        }
        return 0;
    }

    JsonObject BossInfo(long now)
    {
        JsonObject boss = world["boss"].AsObject();
        return new JsonObject
        {
            ["id"] = L(boss["id"]),
            ["startTime"] = store.boss.start.ToString(),
            ["lv"] = L(boss["lv"]),
            ["hp"] = L(boss["hp"]),
            ["chp"] = store.boss.chp,
            ["Countdown"] = Math.Max(0, store.boss.start + L(boss["durationSeconds"]) - Math.Max(now, store.boss.start)),
            ["killer"] = new JsonObject { ["pid"] = store.boss.killerPid, ["nickName"] = store.boss.killerName }
        };
    }

    void RewardBoss(long now)
    {
        var ranked = BossOrder(store.boss.damage);
        for (int i = 0; i < ranked.Count; i++) RankMail(ranked[i], world["boss"].AsObject(), i + 1, now);
        store.boss.rewarded = true;
    }

    List<Player> BossOrder(Dictionary<string, long> table)
    {
        return table.Where(kv => players.ContainsKey(kv.Key)).OrderByDescending(kv => kv.Value).Select(kv => players[kv.Key]).ToList();
    }

    void RankMail(Player p, JsonObject source, int rank, long now)
    {
        JsonNode tier = Tier(source["rewards"], rank);
        JsonObject text = source["mail"].AsObject();
        Mail(p, S(text["theme"]), string.Format(S(text["content"]), rank, S(tier["Name"])), S(tier["rewardList"]), S(tier["count"]), now);
    }

    void Mail(Player p, string theme, string content, string rewardList, string count, long now)
    {
        p.mails.Add(new JsonObject
        {
            ["content"] = content, ["type"] = "111", ["theme"] = theme, ["from"] = S(world["mailFrom"]),
            ["rewardList"] = rewardList ?? "", ["timestamp"] = now, ["count"] = count ?? ""
        });
        dirty.Add(p);
    }

    static JsonNode Tier(JsonNode tiers, int rank)
    {
        return tiers.AsArray().First(t => L(t["maxRank"]) == 0 || (rank > 0 && rank <= L(t["maxRank"])));
    }

    static JsonObject Reward(JsonNode tier)
    {
        return new JsonObject { ["Name"] = S(tier["Name"]), ["rewardList"] = S(tier["rewardList"]), ["count"] = S(tier["count"]) };
    }

    void EnterArena(Player p)
    {
        if (p.arenaRank > 0) return;
        p.arenaRank = players.Values.Count(x => x.arenaRank > 0) + 1;
        dirty.Add(p);
    }

    JsonObject ServerData()
    {
        var data = new JsonObject
        {
            ["_id"] = S(store.server["_id"]),
            ["svrName"] = S(store.server["svrName"]),
            ["releaseTime"] = store.releaseTime,
            ["status"] = L(store.server["status"]),
            ["chatRoomId"] = S(store.server["chatRoomId"])
        };
        // Events run for [first day, last day) counted from the server's opening day; none -> a window that never opens.
        foreach (var kv in world["events"].AsObject())
            data[kv.Key] = new JsonObject
            {
                ["startTime"] = kv.Value == null ? 0 : store.releaseTime + L(kv.Value[0]) * 86400,
                ["endingTime"] = kv.Value == null ? 0 : store.releaseTime + L(kv.Value[1]) * 86400,
                ["useCount"] = 0
            };
        return data;
    }

    bool Active(JsonNode days, long now)
    {
        return days != null && now >= store.releaseTime + L(days[0]) * 86400 && now < store.releaseTime + L(days[1]) * 86400;
    }

    JsonObject LoginArgs(Account acc, long now)
    {
        return new JsonObject { ["code"] = 0, ["id"] = acc.uid, ["uid"] = acc.uid, ["timestamp"] = now };
    }

    // An SDK has already checked its user: the account is the SDK's user id, made on first sight.
    Account SdkAccount(string id)
    {
        if (string.IsNullOrEmpty(id)) return null;
        Account acc = store.accounts.Find(x => x.uid == id);
        if (acc == null)
        {
            store.accounts.Add(acc = new Account { uid = id });
            storeDirty = true;
        }
        return acc;
    }

    static bool Complete(Player p) { return p.doc["role"] is JsonObject; }

    JsonObject FullDoc(Player p)
    {
        var doc = (JsonObject)p.doc.DeepClone();
        doc["pid"] = p.pid;
        doc["svr_arenaRank"] = p.arenaRank;
        doc["svr_closeTimestamp"] = p.closed;
        doc["svr_createtimestamp"] = p.created;
        return doc;
    }

    JsonArray RankList(IEnumerable<Player> list, Func<Player, string> attack)
    {
        return new JsonArray(list.Select(x => (JsonNode)RankInfo(x, attack(x))).ToArray());
    }

    JsonObject RankInfo(Player p, string attack)
    {
        JsonObject d = p.doc;
        return new JsonObject
        {
            ["_id"] = p.pid, ["uid"] = p.uid, ["nickName"] = S(d["nickName"]), ["attack"] = attack, ["svr_arenaRank"] = p.arenaRank,
            ["role"] = new JsonObject { ["id"] = L(d["role"]?["id"]), ["lv"] = L(d["role"]?["lv"]) },
            ["nMercanarList"] = d["nMercanarList"]?.DeepClone(),
            ["currentMercanar"] = d["currentMercanar"]?.DeepClone(),
            ["arenaCurrentMercanar"] = d["arenaCurrentMercanar"]?.DeepClone(),
            ["currentEquips"] = d["currentEquips"]?.DeepClone(),
            ["currentEquips2"] = d["currentEquips2"]?.DeepClone(),
            ["currentFashion"] = d["currentFashion"]?.DeepClone(),
            ["isFashion"] = d["isFashion"]?.DeepClone(),
            ["isEquip2"] = d["isEquip2"]?.DeepClone(),
            ["svr_combat"] = p.combat?.DeepClone()
        };
    }

    int RankSize() { return (int)L(world["rankListSize"]); }

    void Save()
    {
        foreach (Player p in dirty) Write(Path.Combine(folder, "players", p.pid + ".json"), JsonSerializer.Serialize(p, Options));
        dirty.Clear();
        if (storeDirty) Write(Path.Combine(folder, "server.json"), JsonSerializer.Serialize(store, Options));
        storeDirty = false;
    }

    static void Write(string path, string text)
    {
        File.WriteAllText(path + ".tmp", text);
        File.Move(path + ".tmp", path, true);
    }

    static JsonObject Ev(string name, JsonNode args) { return new JsonObject { ["eventname"] = name, ["args"] = args }; }
    static JsonObject Code(long code, string msg) { return new JsonObject { ["code"] = code, ["msg"] = msg }; }
    static JsonObject Code(string code, string msg) { return new JsonObject { ["code"] = code, ["msg"] = msg }; }

    static string NewId() { return Guid.NewGuid().ToString("N").Substring(0, 24); }
    // GAME_SERVER_TIME (a date and time) sets the clock at the stand-in's start; it runs on from there.
    static readonly long clockShift = Environment.GetEnvironmentVariable("GAME_SERVER_TIME") is string t
        ? DateTimeOffset.Parse(t, CultureInfo.InvariantCulture).ToUnixTimeSeconds() - DateTimeOffset.UtcNow.ToUnixTimeSeconds() : 0;
    static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + clockShift; }
    long Offset() { return L(world["utcOffsetHours"]) * 3600; }
    long DayStart(long t) { return t - (((t + Offset()) % 86400) + 86400) % 86400; }
    long Weekday(long t) { return (long)DateTimeOffset.FromUnixTimeSeconds(t + Offset()).DayOfWeek; }

    static string S(JsonNode n)
    {
        if (n == null) return null;
        if (n is JsonValue v && v.GetValueKind() == JsonValueKind.String) return v.GetValue<string>();
        return n.ToJsonString();
    }

    static long L(JsonNode n)
    {
        string s = S(n);
        long l;
        if (s == null) return 0;
        if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
        double d;
        return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (long)d : 0;
    }
}
