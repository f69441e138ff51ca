namespace Pelnomex.Data
{
    /// <summary>
    /// Data providers, in the order of ProviderFactory's type lists, which are indexed by value.
    /// </summary>
    public enum ProviderType
    {
        OleDb = 0,
        SqlClient = 1,
        MySqlClient = 2,
        OdbcDb = 3
    }

    public delegate void ImportHandler(Import imp);
}
