namespace Pelnomex.Data
{
    /// <summary>
    /// The patient whose documents are open: identity, display data and folders.
    /// </summary>
    public static class PatientInfoClass
    {
        public static string PatientID { get; set; }
        public static string PatFirstName { get; set; }
        public static string PatLastName { get; set; }
        public static string ChartNo { get; set; }
        public static string SexAge { get; set; }
        public static string User { get; set; }

        /// <summary>
        /// The patient's folder under the attachment path.
        /// </summary>
        public static string PatientPath { get; set; }

        /// <summary>
        /// The folder of the custom forms under the attachment path.
        /// </summary>
        public static string CustomFormPath { get; set; }
    }
}
