namespace Pelnomex.Data
{
    /// <summary>
    /// The custom forms, in table dmform.
    /// </summary>
    public class CustomFormDataClass : DataLayerClass
    {
        static CustomFormDataClass instance = null;
        static readonly object padlock = new object();

        public static CustomFormDataClass Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                        instance = new CustomFormDataClass();
                    return instance;
                }
            }
        }

        CustomFormDataClass()
        {
        }

        public void InitSqlClass()
        {
            sql = new SqlClass();
        }

        public void AddCustomForm(CustomFormClass fc)
        {
            SetValue("insert into dmform(DFRM_NAME, DFRM_DESCRIPTION, DFRM_DATEADDED, DFRM_LASTMODIFIED, DFRM_COPYTOALL) values(@p0, @p1, @p2, @p3, @p4)",
                fc.Name, fc.Description, fc.DateAdded, fc.LastModified, fc.CopyToAllPatients ? 1 : 0);
        }
    }
}
