/*
 * Holds a cell's display state behind private setters, so each change goes through a Set method
 * that stores the value and then raises PropertyChanged with that property's name. The grid can
 * then refresh just that binding. No Set method checks whether the value differs, so setting the
 * same value again still raises the event.
 */
using System;
using System.ComponentModel;

namespace WPFControls.Models
{
    /// <summary>
    /// A cell's text, colours, font (null: the table's) and selection; each change is announced so
    /// the grid shows it.
    /// </summary>
    public class DTCell : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public String Text { get; private set; }

        /// <summary>
        /// A new cell starts with a fresh copy of the default colours.
        /// </summary>
        public TagDTColor CellColor { get; private set; } = TagDTColor.Default;

        public void SetCellText(String text)
        {
            Text = text;
            // The name passed must match the property name exactly, or bindings to Text are not
            // refreshed.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Text"));
        }

        public void SetCellColor(TagDTColor color)
        {
            CellColor = color;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CellColor"));
        }

        public TagDTFont CellFont { get; private set; }

        public void SetCellFont(System.Drawing.Font font)
        {
            // A null font stores null. Any other font is read once into a TagDTFont, taking the
            // first name of its family, its size, italic and bold.
            CellFont = font == null ? null : new TagDTFont(font);
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CellFont"));
        }

        public Boolean Selected { get; private set; }

        public void SetSelected(Boolean selected)
        {
            Selected = selected;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Selected"));
        }
    }
}
