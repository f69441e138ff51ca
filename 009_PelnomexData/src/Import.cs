/*
 * Carries one import event to ImportHandler subscribers. The four-argument constructor describes a
 * record: id, file, description and whether the file was found. The two-argument one reports an
 * error and names a log file. FileCount and FileNum are set after construction.
 */
namespace Pelnomex.Data
{
    public class Import
    {
        public string PatId { get; set; }
        public string FileName { get; set; }
        public string Description { get; set; }
        public int FileCount { get; set; }
        public int FileNum { get; set; }
        public bool Status { get; set; }
        public bool Error { get; set; }
        public string LogFile { get; set; }

        public Import(string id, string file, string desc, bool status)
        {
            PatId = id;
            FileName = file;
            Description = desc;
            Status = status;
        }

        public Import(bool error, string logPath)
        {
            Error = error;
            LogFile = logPath;
        }

        public override string ToString()
        {
            return FileName;
        }
    }
}
