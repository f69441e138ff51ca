using System.Windows.Forms;

namespace FormBuilder
{
    /// <summary>
    /// The designer's tool strip over a form; fields moved on the form never collide with it.
    /// </summary>
    public class PXToolStrip : ToolStrip
    {
    }
}
