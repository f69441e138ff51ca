/*
 * Holds one tab's stored fields and orders tabs by TabIndex, so sorting a List<TabClass> puts them
 * in index order. ToString returns Name for display.
 */
using System;

namespace Pelnomex.Data
{
    public class TabClass : IComparable<TabClass>
    {
        public TabClass() { }

        public string Name { get; set; }
        public string OriginalName { get; set; }
        public string DisplayName { get; set; }
        public int TabId { get; set; }
        public bool IsProtected { get; set; }
        public string Description { get; set; }
        public int TabIndex { get; set; }
        public string TabPelnomex { get; set; }
        public string OrigTabId { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Equal TabIndex values compare as 0, so their order after a sort is not fixed; a null
        /// other throws.
        /// </summary>
        public int CompareTo(TabClass other)
        {
            return TabIndex.CompareTo(other.TabIndex);
        }
    }
}
