// Part of the dlsapi stand-in (stubs/dlsapi): the request models of the downtime service,
// compiled into both the stand-in service and the program (Downtime_Logs_System.csproj links them).
using System;

namespace dlsapi.Models
{
    public class DowntimeLogsDraft
    {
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
    }
}
