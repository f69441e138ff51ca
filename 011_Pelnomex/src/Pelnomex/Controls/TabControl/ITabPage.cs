/*
 * Contract for a tab page: identity and protection properties, a pair of layout calls, and adding,
 * removing and clearing items.
 */
namespace Pelnomex.Controls.TabControl
{
    public interface ITabPage
    {
        string TabName {get;set;}
        string DisplayName { get; set; }
        int TabId { get; set; }
        bool IsProtected { get; set; }
        object Tag {get;set;}
        string TabDescription {get;set;}

        void BeginTabLayOut();
        void EndTabLayOut();
        void AddItem (object obj);
        void ClearItem ();
        void RemoveItem(object obj);
    }
}
