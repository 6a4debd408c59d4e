// Part of the dlsapi stand-in (stubs/dlsapi): the request models of the downtime service,
// compiled into both the stand-in service and the program (Downtime_Logs_System.csproj links them).
using System;

namespace dlsapi.Models
{
    public class LogDetails
    {
        public int Id { get; set; }
        public string Location { get; set; }
        public string Details { get; set; }
        public int? StdRefHrs { get; set; }
        public int? StdRefMins { get; set; }
    }
}
