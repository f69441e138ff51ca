/*
 * Extends IDataTable with drag and drop flags, an MWData store set through DataStore or SetData,
 * calls that manage the DDWindow, and handlers for mouse, scroll and drop input.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace WPFControls.Interfaces
{
    public interface IDDDataTable : IDataTable 
    {
        bool CanDrag { get; set; }
        bool CanDrop { get; set; }
        Models.MWData DataStore { get; set; }

        void RedrawDDWindow();
        void HideDDWindow();
        void KillDDWindow();
        void SetDragging(bool Val);
        void InvalidateDDWindow(bool erase = true);
        /// <summary>
        /// Invalidate and GetClientRect repeat IDataTable's signatures, so one implementing member
        /// satisfies both interfaces.
        /// </summary>
        void Invalidate();
        Rect GetClientRect();


        /// <summary>
        /// Spelled System.Drawing.Point because the imported System.Windows namespace has its own
        /// Point type.
        /// </summary>
        void EvRButtonDown(int modKeys, System.Drawing.Point point);
        void EvLButtonDown(int modKeys, System.Drawing.Point point);
        void EvLButtonUp(int modKeys, System.Drawing.Point point);
        void EvVScroll(int scrollCode, int thumbPos, IntPtr hWndCtl);
        void EvHScroll(int scrollCode, int thumbPos, IntPtr hWndCtl);

        /// <summary>
        /// Only Dropping and CancelAppt fit DataTableMessageHandler, since the scroll calls and
        /// DisplayMoveApptWindow return Int64 instead of void.
        /// </summary>
        void Dropping(uint wParam, Int64 lParam);
        Int64 ScrollUp(uint wParam, Int64 lParam);
        Int64 ScrollDown(uint wParam, Int64 lParam);
        Int64 ScrollLeft(uint wParam, Int64 lParam);
        Int64 ScrollRight(uint wParam, Int64 lParam);
        Int64 DisplayMoveApptWindow(uint wParam, Int64 lParam);
        void CancelAppt(uint wParam, Int64 lParam);
        void SetData(WPFControls.Models.MWData DS);
    }
}
