/*
 * Three cell background styles; Solid, as the first member, is the enum's default value 0.
 */
namespace WPFControls.Models
{
    public enum DTCellBackgroundStyle
    {
        Solid,
        Gradient,
        Hatch
    }
}
