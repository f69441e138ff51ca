namespace WPFControls.Models
{
    // The configuration records of the table contract. They carry no fields: a Get cannot hand
    // one back (it is passed by value) and a Set has nothing in it to apply.

    public struct TableCFG
    {
    }

    public struct TagTableCFGExt
    {
    }

    public struct TagColumnCFG
    {
    }

    public struct TagColumnCFGExt
    {
    }

    public struct TagPen
    {
    }

    public struct TagBlock
    {
    }

    public struct TagDTPrint
    {
    }
}
