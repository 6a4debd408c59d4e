// Part of the dlsapi stand-in (stubs/dlsapi): the request models of the downtime service,
// compiled into both the stand-in service and the program (Downtime_Logs_System.csproj links them).
using System;

namespace dlsapi.Models
{
    public class DowntimeStatus
    {
        public int Id { get; set; }
        public string Status { get; set; }
        public string Remarks { get; set; }
    }
}
