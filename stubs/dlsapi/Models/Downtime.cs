// Part of the dlsapi stand-in (stubs/dlsapi): the request models of the downtime service,
// compiled into both the stand-in service and the program (Downtime_Logs_System.csproj links them).
using System;

namespace dlsapi.Models
{
    public class Downtime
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
    }
}
