/*
 * Gives CustomControl1 a default style looked up by its own type, so theme templates keyed to it
 * apply.
 */
using System.Windows.Controls;
using System.Windows;

namespace WPFControls
{
    public class CustomControl1 : Control
    {
        static CustomControl1()
        {
            DefaultStyleKeyProperty.OverrideMetadata
                (typeof(CustomControl1),
                    new FrameworkPropertyMetadata(typeof(CustomControl1)));
        }
    }
}
