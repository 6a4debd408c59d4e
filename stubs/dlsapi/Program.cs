// Stand-in for the dlsapi service (the downtime REST service the program talks to): an ASP.NET
// Core minimal API on http://localhost:5080 (or --urls / ASPNETCORE_URLS), holding its data in
// memory, loaded at start from seed.json beside it. It answers the routes of inventory/api.md
// (E1-E20) and those of the new forms, and no others.
//   cd stubs/dlsapi && dotnet run --urls http://localhost:5080
using dlsapi;
using dlsapi.Models;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
    builder.WebHost.UseUrls("http://localhost:5080");
builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
var app = builder.Build();

var db = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));

// One request at a time: the store is plain lists.
var gate = new SemaphoreSlim(1, 1);
app.Use(async (context, next) =>
{
    await gate.WaitAsync();
    try { await next(); }
    finally { gate.Release(); }
});

// First value of a query key (the program may repeat a key, e.g. branch), or null.
static string Q(HttpRequest r, string key) => r.Query[key].FirstOrDefault();

static string[] Departments(HttpRequest r) =>
    r.Query["department"].Select(d => (d ?? "").Trim()).Where(d => d.Length > 0).ToArray();

// ---- Login and sessions ----

app.MapPost("login", (Login m) =>
{
    var u = db.Users.FirstOrDefault(x => string.Equals(x.Username, m.Username, StringComparison.OrdinalIgnoreCase) && x.Password == m.Password);
    if (u == null) return Results.NotFound();
    var right = db.AccessRights.FirstOrDefault(a => a.Name == u.AccessRight);
    return Results.Ok(new Dictionary<string, object>
    {
        ["id"] = u.Id,
        ["name"] = u.Name,
        ["username"] = u.Username,
        ["branch"] = u.Branch,
        ["accessright"] = u.AccessRight,
        ["accessmodule"] = Store.Csv(right?.Modules),
        ["access_dept"] = Store.Csv(u.AccessDept),
    });
});

app.MapPost("login/history", (LoginHistory m) =>
{
    var s = new Session { Id = db.Next("session"), Username = m.Username, Branch = m.Branch, LoginTime = DateTime.Now };
    db.Sessions.Add(s);
    return Results.Ok(new { id = s.Id });
});

app.MapPut("login/history", (LoginHistory m) =>
{
    var s = db.Sessions.FirstOrDefault(x => x.Id == m.Id);
    if (s == null) return Results.NotFound();
    s.LogoutTime = DateTime.Now;
    return Results.Ok(new { id = s.Id });
});

// ---- Maintenance: user, department, logdetails, accessright ----

void Crud<T>(string route, List<T> list, Func<T, int> key, Action<T, int> setKey, Func<T, object> row, Action<T, T> put,
    Func<HttpRequest, T, bool> where = null)
{
    app.MapGet(route, (HttpRequest r) => Results.Ok(list.Where(x => where == null || where(r, x)).Select(row)));
    app.MapPost(route, (T m) =>
    {
        setKey(m, db.Next(route));
        list.Add(m);
        return Results.Ok(new { id = key(m) });
    });
    app.MapPut(route, (T m) =>
    {
        var x = list.FirstOrDefault(e => key(e) == key(m));
        if (x == null) return Results.NotFound();
        put(x, m);
        return Results.Ok(new { id = key(x) });
    });
    app.MapDelete(route, (int id) => list.RemoveAll(e => key(e) == id) > 0 ? Results.Ok(new { id }) : Results.NotFound());
}

Crud("user", db.Users, x => x.Id, (x, id) => x.Id = id,
    x => new Dictionary<string, object>
    {
        ["id"] = x.Id,
        ["name"] = x.Name,
        ["username"] = x.Username,
        ["password"] = x.Password,
        ["branch"] = x.Branch,
        ["accessright"] = x.AccessRight,
        ["access_dept"] = Store.Csv(x.AccessDept),
    },
    (x, m) =>
    {
        x.Name = m.Name;
        x.Username = m.Username;
        x.Branch = m.Branch;
        x.AccessRight = m.AccessRight;
        x.AccessDept = m.AccessDept;
        // An empty password keeps the stored one.
        if (!string.IsNullOrEmpty(m.Password)) x.Password = m.Password;
    });

Crud("department", db.Departments, x => x.Id, (x, id) => x.Id = id,
    x => new { id = x.Id, name = x.Name },
    (x, m) => x.Name = m.Name);

Crud("logdetails", db.LogDetails, x => x.Id, (x, id) => x.Id = id,
    x => new { id = x.Id, location = x.Location, details = x.Details, std_ref_hrs = x.StdRefHrs, std_ref_mins = x.StdRefMins },
    (x, m) =>
    {
        x.Location = m.Location;
        x.Details = m.Details;
        x.StdRefHrs = m.StdRefHrs;
        x.StdRefMins = m.StdRefMins;
    },
    (r, x) => string.IsNullOrEmpty(Q(r, "location")) || x.Location == Q(r, "location"));

Crud("accessright", db.AccessRights, x => x.Id, (x, id) => x.Id = id,
    x => new { id = x.Id, name = x.Name, modules = Store.Csv(x.Modules) },
    (x, m) =>
    {
        x.Name = m.Name;
        x.Modules = m.Modules;
    });

app.MapGet("user/shiftmiller", (HttpRequest r) =>
    Results.Ok(db.Users.Where(u => u.AccessRight == "Shift Miller" && (string.IsNullOrEmpty(Q(r, "branch")) || u.Branch == Q(r, "branch")))
        .Select(u => new { name = u.Name })));

// ---- Records: stage lists, one record, open-record test ----

IResult StageList(HttpRequest r)
{
    var rows = db.Stage(Q(r, "stat"), Q(r, "location"), Q(r, "branch"), Departments(r));
    return rows == null ? Results.BadRequest("unknown stat: " + Q(r, "stat")) : Results.Ok(rows);
}

app.MapGet("downtime", StageList);
app.MapGet("downtime/notif", StageList);

app.MapGet("downtime/filter1", (int id) =>
{
    var h = db.Headers.FirstOrDefault(x => x.Id == id);
    return h == null ? Results.NotFound() : Results.Ok(Store.HeaderRow(h));
});

// 200 while a record of that shift, branch and location is not yet DT Approved, else 404.
app.MapGet("downtime/filter2", (HttpRequest r) =>
{
    var open = db.Headers.Where(h => Store.At(h, Q(r, "location"), Q(r, "branch")) && (h.Shift ?? "") == (Q(r, "shift") ?? "") && h.Status != "DT Approved")
        .Select(Store.HeaderRow).ToList();
    return open.Count > 0 ? Results.Ok(open) : Results.NotFound();
});

// ---- Submit (one record per line), revise, report actions, history ----

var areas = new Dictionary<string, string>
{
    ["flourpacking"] = "Flour Packing",
    ["branpacking"] = "Bran Packing",
    ["mill"] = "Mill",
    ["rwb_cwb"] = "RWB/CWB",
    ["silo"] = "Silo",
};
foreach (var (route, location) in areas)
{
    app.MapPost("downtime/" + route, (Downtime m) =>
    {
        var h = new Header
        {
            Id = db.Next("downtime"), Category = m.Category, CreatedBy = m.CreatedBy, Location = m.Location ?? location, Shift = m.Shift,
            ShiftMiller = m.ShiftMiller, Status = m.Status ?? "DT Created", TotalDt = m.TotalDt, TotalOutput = m.TotalOutput,
            Branch = m.Branch, DateCreated = DateTime.Now,
        };
        h.LogRefNo = $"DT-{(h.Branch ?? "").ToUpperInvariant()}-{h.Id:D6}";
        db.Headers.Add(h);
        return Results.Ok(Store.Echo(h));
    });
}

// Confirming a revision: only a declined record; keeps its logRefNo; sent fields replace the stored ones.
app.MapPut("downtime/revise", (Downtime m) =>
{
    var h = db.Headers.FirstOrDefault(x => x.Id == m.Id);
    if (h == null || h.Status?.Contains("Declined") != true) return Results.NotFound();
    h.Category = m.Category ?? h.Category;
    h.Location = m.Location ?? h.Location;
    h.Shift = m.Shift ?? h.Shift;
    h.ShiftMiller = m.ShiftMiller ?? h.ShiftMiller;
    h.TotalDt = m.TotalDt ?? h.TotalDt;
    h.TotalOutput = m.TotalOutput ?? h.TotalOutput;
    h.Branch = m.Branch ?? h.Branch;
    h.CreatedBy = m.CreatedBy ?? h.CreatedBy;
    h.Status = "DT Revised";
    return Results.Ok(Store.Echo(h));
});

// A report action (acknowledge with &dept=, note, review, approve, decline with remarks).
app.MapPut("downtime/status", (DowntimeStatus m, HttpRequest r) =>
{
    var known = new[] { "DT Acknowledged", "DT Noted", "DT Reviewed", "DT Approved 1", "DT Approved", "DT Declined" };
    if (!known.Contains(m.Status)) return Results.BadRequest("unknown status: " + m.Status);
    var h = db.Headers.FirstOrDefault(x => x.Id == m.Id);
    if (h == null || !Store.Allowed(h, m.Status)) return Results.NotFound();
    db.Apply(h, m.Status, m.Remarks, Q(r, "dept"));
    return Results.Ok(new { id = h.Id, status = h.Status });
});

app.MapGet("downtime/history", (int id) =>
    Results.Ok(db.Histories.Where(x => x.DtId == id)
        .Select(x => new { id = x.Id, dtid = x.DtId, tby = x.Tby, details = x.Details, datecreated = Store.Stamp(x.DateCreated) })));

app.MapPost("downtime/history", (DowntimeHistory m) =>
{
    if (!db.Headers.Any(x => x.Id == m.DtId)) return Results.NotFound();
    var x = new History { Id = db.Next("history"), DtId = m.DtId, Branch = m.Branch, Details = m.Details, Tby = m.Tby, DateCreated = DateTime.Now };
    db.Histories.Add(x);
    return Results.Ok(new { id = x.Id });
});

// ---- Log rows ----

app.MapPost("downtime/logs", (DowntimeLog m) =>
{
    var h = db.Headers.FirstOrDefault(x => x.Id == m.DtId);
    if (h == null) return Results.NotFound();
    var l = Store.NewLog(db.Next("logs"), m);
    l.LogRefNo ??= h.LogRefNo;
    db.Logs.Add(l);
    return Results.Ok(new { id = l.Id, logRefNo = l.LogRefNo });
});

app.MapPut("downtime/logs", (DowntimeLog m) =>
{
    var l = db.Logs.FirstOrDefault(x => x.Id == m.Id);
    if (l == null) return Results.NotFound();
    Store.Update(l, m);
    return Results.Ok(new { id = l.Id, logRefNo = l.LogRefNo });
});

app.MapDelete("downtimelogs", (int id) => db.Logs.RemoveAll(x => x.Id == id) > 0 ? Results.Ok(new { id }) : Results.NotFound());

app.MapGet("downtimelogs/filter1", (int id) => Results.Ok(db.LogsOf(id).Select(Store.LogRow)));

app.MapGet("downtimelogs/filter2", (int id, HttpRequest r) =>
    Results.Ok(db.LogsOf(id).Where(l => (l.InvolvedDept ?? "") == (Q(r, "dept") ?? "")).Select(Store.LogRow)));

// ---- Drafts ----

app.MapPost("downtime/drafts", (DowntimeDraft m) =>
{
    var h = new Header
    {
        Id = db.Next("drafts"), Category = m.Category, CreatedBy = m.CreatedBy, Location = m.Location, Shift = m.Shift,
        ShiftMiller = m.ShiftMiller, Status = m.Status ?? "DT Draft", TotalDt = m.TotalDt, TotalOutput = m.TotalOutput,
        Branch = m.Branch, DateCreated = DateTime.Now,
    };
    db.Drafts.Add(h);
    return Results.Ok(Store.Echo(h));
});

app.MapPost("downtime/logs/drafts", (DowntimeLogsDraft m) =>
{
    if (!db.Drafts.Any(x => x.Id == m.DtId)) return Results.NotFound();
    var l = Store.NewLog(db.Next("logsdrafts"), m);
    db.DraftLogs.Add(l);
    return Results.Ok(new { id = l.Id });
});

app.MapGet("downtime/drafts/filter1", (int id) =>
{
    var h = db.Drafts.FirstOrDefault(x => x.Id == id);
    return h == null ? Results.NotFound() : Results.Ok(Store.HeaderRow(h));
});

// The drafts of a shift: 200 with them, 404 when there are none.
app.MapGet("downtime/drafts/filter2", (HttpRequest r) =>
{
    var drafts = db.Drafts.Where(h => Store.At(h, Q(r, "location"), Q(r, "branch")) && (h.Shift ?? "") == (Q(r, "shift") ?? ""))
        .Select(Store.HeaderRow).ToList();
    return drafts.Count > 0 ? Results.Ok(drafts) : Results.NotFound();
});

// The program sends shift and branch only, so every location's drafts of that shift go
// (a location, if given, narrows it).
app.MapDelete("downtime/drafts", (HttpRequest r) =>
{
    var gone = db.Drafts.Where(h => Store.At(h, Q(r, "location"), Q(r, "branch")) && (h.Shift ?? "") == (Q(r, "shift") ?? "")).ToList();
    foreach (var h in gone)
    {
        db.Drafts.Remove(h);
        db.DraftLogs.RemoveAll(l => l.DtId == h.Id);
    }
    return Results.Ok(new { deleted = gone.Count });
});

app.MapGet("downtimelogs/drafts/filter1", (int id) =>
    Results.Ok(db.DraftLogs.Where(l => l.DtId == id && !Store.IsEmpty(l)).Select(Store.LogRow)));

app.Run();
