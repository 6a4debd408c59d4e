// Stand-in for the dlsapi service: the in-memory store (seeded from seed.json) and the rules of
// the record's life cycle. Rows leave here in the shapes the program reads (lower-case keys).
using System.Text.Json;
using dlsapi.Models;

namespace dlsapi
{
    // A downtime record (one line of one shift) or a draft of one.
    public class Header
    {
        public int Id { get; set; }
        public string LogRefNo { get; set; }
        public string Category { get; set; }
        public string CreatedBy { get; set; }
        public string Location { get; set; }
        public string Shift { get; set; }
        public string ShiftMiller { get; set; }
        public string Status { get; set; }
        public string TotalDt { get; set; }
        public string TotalOutput { get; set; }
        public string Branch { get; set; }
        public string Remarks { get; set; }
        public DateTime DateCreated { get; set; }
    }

    // A log row of a record (or of a draft). Status is "Acknowledged" or "Declined" once set.
    public class Log
    {
        public int Id { get; set; }
        public int DtId { get; set; }
        public string InvolvedDept { get; set; }
        public string LogDetails { get; set; }
        public string Stat { get; set; }
        public int? DurationHrs { get; set; }
        public int? DurationMins { get; set; }
        public int? StdRefHrs { get; set; }
        public int? StdRefMins { get; set; }
        public int? ExcessHrs { get; set; }
        public int? ExcessMins { get; set; }
        public TimeSpan? TimeStart { get; set; }
        public TimeSpan? TimeEnd { get; set; }
        public string LogRefNo { get; set; }
        public string Remarks { get; set; }
        public bool? IsDeclined { get; set; }
        public string Status { get; set; }
    }

    public class History
    {
        public int Id { get; set; }
        public int DtId { get; set; }
        public string Branch { get; set; }
        public string Details { get; set; }
        public string Tby { get; set; }
        public DateTime DateCreated { get; set; }
    }

    public class Session
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string Branch { get; set; }
        public DateTime LoginTime { get; set; }
        public DateTime? LogoutTime { get; set; }
    }

    public class Store
    {
        public List<Department> Departments { get; set; } = new();
        public List<AccessRight> AccessRights { get; set; } = new();
        public List<User> Users { get; set; } = new();
        public List<LogDetails> LogDetails { get; set; } = new();
        public List<Header> Headers { get; } = new();
        public List<Header> Drafts { get; } = new();
        public List<Log> Logs { get; } = new();
        public List<Log> DraftLogs { get; } = new();
        public List<History> Histories { get; } = new();
        public List<Session> Sessions { get; } = new();

        // Last id given out per table; ids are never reused.
        readonly Dictionary<string, int> seq = new();

        public static Store Load(string path)
        {
            var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), new JsonSerializerOptions(JsonSerializerDefaults.Web));
            store.seq["department"] = store.Departments.Select(x => x.Id).DefaultIfEmpty().Max();
            store.seq["accessright"] = store.AccessRights.Select(x => x.Id).DefaultIfEmpty().Max();
            store.seq["user"] = store.Users.Select(x => x.Id).DefaultIfEmpty().Max();
            store.seq["logdetails"] = store.LogDetails.Select(x => x.Id).DefaultIfEmpty().Max();
            return store;
        }

        public int Next(string table) => seq[table] = seq.GetValueOrDefault(table) + 1;

        public static string Stamp(DateTime? t) => t?.ToString("yyyy-MM-dd HH:mm:ss");

        static string Time(TimeSpan? t) => t?.ToString(@"hh\:mm\:ss");

        static bool Has(string status, params string[] parts) => status != null && parts.Any(p => status.Contains(p, StringComparison.Ordinal));

        // An empty or missing location/branch matches any.
        public static bool At(Header h, string location, string branch) =>
            (string.IsNullOrEmpty(location) || h.Location == location) && (string.IsNullOrEmpty(branch) || h.Branch == branch);

        public static Dictionary<string, object> HeaderRow(Header h) => new()
        {
            ["id"] = h.Id,
            ["logrefno"] = h.LogRefNo,
            ["category"] = h.Category,
            ["shift"] = h.Shift,
            ["shiftmiller"] = h.ShiftMiller,
            ["totaldt"] = h.TotalDt,
            ["totaloutput"] = h.TotalOutput,
            ["status"] = h.Status,
            ["location"] = h.Location,
            ["branch"] = h.Branch,
            ["createdby"] = h.CreatedBy,
            ["datecreated"] = Stamp(h.DateCreated),
            ["remarks"] = h.Remarks,
        };

        public static object LogRow(Log l) => new Dictionary<string, object>
        {
            ["id"] = l.Id,
            ["start"] = Time(l.TimeStart),
            ["end"] = Time(l.TimeEnd),
            ["log_details"] = l.LogDetails,
            ["involved_dept"] = l.InvolvedDept,
            ["stat"] = l.Stat,
            ["std_ref_hrs"] = l.StdRefHrs,
            ["std_ref_mins"] = l.StdRefMins,
            ["hrs"] = l.DurationHrs,
            ["mins"] = l.DurationMins,
            ["excess_hrs"] = l.ExcessHrs,
            ["excess_mins"] = l.ExcessMins,
            ["remarks"] = l.Remarks,
            ["status"] = l.Status,
        };

        // A draft log posted with only its DtId (a line saved without rows) holds no data.
        public static bool IsEmpty(Log l) =>
            l.InvolvedDept == null && l.LogDetails == null && l.Stat == null && l.TimeStart == null && l.TimeEnd == null
            && l.DurationHrs == null && l.DurationMins == null && l.StdRefHrs == null && l.StdRefMins == null
            && l.ExcessHrs == null && l.ExcessMins == null;

        public static Downtime Echo(Header h) => new()
        {
            Id = h.Id, LogRefNo = h.LogRefNo, Category = h.Category, CreatedBy = h.CreatedBy, Location = h.Location, Shift = h.Shift,
            ShiftMiller = h.ShiftMiller, Status = h.Status, TotalDt = h.TotalDt, TotalOutput = h.TotalOutput, Branch = h.Branch,
        };

        // Involved departments of a record that still have a log row not acknowledged, in row order.
        public IEnumerable<string> PendingDepts(Header h) =>
            Logs.Where(l => l.DtId == h.Id && !string.IsNullOrEmpty(l.InvolvedDept))
                .GroupBy(l => l.InvolvedDept)
                .Where(g => g.Any(l => l.Status != "Acknowledged"))
                .Select(g => g.Key);

        // The rows of one stage list (downtime?stat= and downtime/notif); null for an unknown stage.
        public List<Dictionary<string, object>> Stage(string stat, string location, string branch, string[] departments)
        {
            if (stat == "Drafts")
                return Drafts.Where(h => At(h, location, branch)).Select(HeaderRow).ToList();
            var headers = Headers.Where(h => At(h, location, branch));
            switch (stat)
            {
                case "List":
                    return headers.Select(HeaderRow).ToList();
                case "Revised":
                    return headers.Where(h => Has(h.Status, "Declined")).Select(HeaderRow).ToList();
                case "Noted":
                    return headers.Where(h => Has(h.Status, "Created", "Acknowledged", "Revised")).Select(HeaderRow).ToList();
                case "Acknowledged":
                    return headers.Where(h => Has(h.Status, "Created", "Acknowledged", "Revised"))
                        .SelectMany(h => PendingDepts(h).Where(departments.Contains).Select(d =>
                        {
                            var row = HeaderRow(h);
                            row["involved_dept"] = d;
                            return row;
                        }))
                        .ToList();
                case "Reviewed":
                    return headers.Where(h => Has(h.Status, "Noted")).Select(HeaderRow).ToList();
                case "Approved":
                    return headers.Where(h => h.Status == "DT Reviewed" || (h.Branch == "Calaca" && h.Status == "DT Approved 1")).Select(HeaderRow).ToList();
                default:
                    return null;
            }
        }

        // Whether a report action may move the record to `status` now (PROJECT.md's life cycle):
        // acknowledge/note while Created/Acknowledged/Revised, review while Noted, approve while
        // Reviewed (Calaca: Reviewed -> Approved 1 -> Approved), decline from any unfinished stage.
        public static bool Allowed(Header h, string status) => status switch
        {
            "DT Acknowledged" or "DT Noted" => Has(h.Status, "Created", "Acknowledged", "Revised"),
            "DT Reviewed" => Has(h.Status, "Noted"),
            "DT Approved 1" => h.Branch == "Calaca" && h.Status == "DT Reviewed",
            "DT Approved" => h.Status == (h.Branch == "Calaca" ? "DT Approved 1" : "DT Reviewed"),
            "DT Declined" => h.Status != "DT Approved" && !Has(h.Status, "Declined"),
            _ => false,
        };

        // Log rows of a record, those of one department when dept is given.
        public IEnumerable<Log> LogsOf(int dtId, string dept = null) =>
            Logs.Where(l => l.DtId == dtId && (string.IsNullOrEmpty(dept) || l.InvolvedDept == dept));

        public void Apply(Header h, string status, string remarks, string dept)
        {
            h.Status = status;
            if (status == "DT Acknowledged" && !string.IsNullOrEmpty(dept))
            {
                foreach (var l in LogsOf(h.Id, dept))
                    l.Status = "Acknowledged";
            }
            if (status == "DT Declined")
            {
                h.Remarks = remarks ?? h.Remarks;
                foreach (var l in LogsOf(h.Id, dept))
                {
                    l.Status = "Declined";
                    l.IsDeclined = true;
                }
            }
        }

        public static Log NewLog(int id, DowntimeLog m) => new()
        {
            Id = id, DtId = m.DtId, InvolvedDept = m.InvolvedDept, LogDetails = m.LogDetails, Stat = m.Stat,
            DurationHrs = m.DurationHrs, DurationMins = m.DurationMins, StdRefHrs = m.StdRefHrs, StdRefMins = m.StdRefMins,
            ExcessHrs = m.ExcessHrs, ExcessMins = m.ExcessMins, TimeStart = m.TimeStart, TimeEnd = m.TimeEnd,
            LogRefNo = m.LogRefNo, Remarks = m.Remarks, IsDeclined = m.IsDeclined,
        };

        public static Log NewLog(int id, DowntimeLogsDraft m) => new()
        {
            Id = id, DtId = m.DtId, InvolvedDept = m.InvolvedDept, LogDetails = m.LogDetails, Stat = m.Stat,
            DurationHrs = m.DurationHrs, DurationMins = m.DurationMins, StdRefHrs = m.StdRefHrs, StdRefMins = m.StdRefMins,
            ExcessHrs = m.ExcessHrs, ExcessMins = m.ExcessMins, TimeStart = m.TimeStart, TimeEnd = m.TimeEnd,
        };

        // PUT downtime/logs: the program sends the whole row as the grid shows it, but never DtId,
        // IsDeclined (always its default) and, outside the revise path, neither LogRefNo nor an
        // untouched empty Remarks. So a value that is not sent keeps the stored one; the int?
        // fields are taken as sent (null = an empty cell, e.g. no excess any more).
        public static void Update(Log l, DowntimeLog m)
        {
            if (m.DtId != 0) l.DtId = m.DtId;
            l.InvolvedDept = m.InvolvedDept ?? l.InvolvedDept;
            l.LogDetails = m.LogDetails ?? l.LogDetails;
            l.Stat = m.Stat ?? l.Stat;
            l.DurationHrs = m.DurationHrs;
            l.DurationMins = m.DurationMins;
            l.StdRefHrs = m.StdRefHrs;
            l.StdRefMins = m.StdRefMins;
            l.ExcessHrs = m.ExcessHrs;
            l.ExcessMins = m.ExcessMins;
            l.TimeStart = m.TimeStart ?? l.TimeStart;
            l.TimeEnd = m.TimeEnd ?? l.TimeEnd;
            l.LogRefNo = m.LogRefNo ?? l.LogRefNo;
            l.Remarks = m.Remarks ?? l.Remarks;
            l.IsDeclined = m.IsDeclined ?? l.IsDeclined;
        }

        // A comma-joined list as the program wants it: no spaces around the commas, no empty items.
        public static string Csv(string s) =>
            string.Join(",", (s ?? "").Split(',').Select(d => d.Trim()).Where(d => d.Length > 0));
    }
}
