namespace Pelnomex.Data
{
    /// <summary>
    /// A custom form kept in the Custom Forms folder, registered in dmform.
    /// </summary>
    public class CustomFormClass
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string DateAdded { get; set; }
        public string LastModified { get; set; }
        public bool CopyToAllPatients { get; set; }
    }
}
