/*
 * Declares the operations of a table window of rows, columns and cells: window style and
 * configuration, per-column settings, row, column and cell reads and writes, selection, colours,
 * fonts, sorting, panes, editing, SQL, file and print calls, and scroll offsets. Column and row
 * number parameters are UInt16 and UInt64. Many calls name their target only with a UInt16
 * anAccessMode. Setters return an Int64 result, except SetHorizontalOffset and SetVerticalOffset,
 * which return nothing.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WPFControls.Models;

namespace WPFControls.Interfaces
{
    public interface IDataTable
    {
        void Invalidate();

        /// <summary>
        /// Rect is WPF's System.Windows.Rect with double coordinates; the imported System.Drawing
        /// has no Rect, only Rectangle and RectangleF.
        /// </summary>
        Rect GetClientRect();

        Int64 ResetAll();

        Int64 ResetData(bool clear);

        UInt32 GetWndStyle();

        Int64 SetWndStyle(UInt32 windowStyle);

        Int32 GetConfigSize();

        UInt32 GetConfig(Models.TableCFG theDataTblConfig);

        Int64 SetConfig(Models.TableCFG theDataTblConfig);

        /// <summary>
        /// The count is an int, but column numbers are UInt16, so at most 65,536 distinct columns
        /// can be addressed by number.
        /// </summary>
        int GetColCount();

        Int64 SetColCount(int columnCount);

        /// <summary>
        /// Style, type, data length, width and the two extras each come as a Get/Set pair keyed by
        /// column number, the setter taking the type the getter returns.
        /// </summary>
        UInt16 GetColStyle(UInt16 aColumnNumber);

        Int64 SetColStyle(UInt16 aColumnNumber, UInt16 columnStyle);

        UInt16 GetColType(UInt16 aColumnNumber);

        Int64 SetColType(UInt16 aColumnNumber, UInt16 aColumnType);

        UInt16 GetColDatalen(UInt16 aColumnNumber);

        Int64 SetColDatalen(UInt16 aColumnNumber, UInt16 columnLength);

        Int32 GetColWidth(UInt16 aColumnNumber);

        Int64 SetColWidth(UInt16 aColumnNumber, int columnWidth);

        /// <summary>
        /// The format goes out through an IntPtr but comes in as a String, so the two directions
        /// use different argument types.
        /// </summary>
        Int64 GetColFormat(UInt16 aColumnNumber, IntPtr theColumnFormat);

        Int64 SetColFormat(UInt16 aColumnNumber, String aColumnFormat);

        Int64 GetColHead(UInt16 aColumnNumber, String theColumnHead);

        Int64 SetColHead(UInt16 aColumnNumber, String aColumnHead);

        Int64 GetColName(UInt16 aColumnNumber, String theColumnName);

        Int64 SetColName(UInt16 aColumnNumber, String aColumnName);

        UInt32 GetColExtra1(UInt16 aColumnNumber);

        Int64 SetColExtra1(UInt16 aColumnNumber, UInt32 columnExtra);

        UInt32 GetColExtra2(UInt16 aColumnNumber);

        Int64 SetColExtra2(UInt16 aColumnNumber, UInt32 columnExtra);

        /// <summary>
        /// Returns an Int32 where other members take a UInt16 column number, so a result must be
        /// converted before it is passed back in.
        /// </summary>
        Int32 GetColNumber(String theColumnName);

        Int64 ShowDropDown(Boolean bShowIt);

        Boolean IsDropDown();

        UInt64 GetRowCount();

        UInt64 GetTopIndex();

        UInt64 GetTopIndex(uint Pane);

        Int64 SetTopIndex(UInt64 aRowNumber);

        /// <summary>
        /// Here the pane comes first, while SetLeftIndex(UInt16, uint) takes the column first and
        /// the pane second.
        /// </summary>
        Int64 SetTopIndex(uint Pane, UInt64 aRowNumber);

        UInt16 GetLeftIndex();

        UInt16 GetLeftIndex(uint Pane);

        Int64 SetLeftIndex(UInt16 aColumnNumber);

        Int64 SetLeftIndex(UInt16 aColumnNumber, uint Pane);

        UInt64 GetCurRow();

        UInt16 GetCurCol();

        /// <summary>
        /// Column first, then row, the same order as SetAccessPos, InvalidateCell, MakeCellVis and
        /// GetCellStatus.
        /// </summary>
        Int64 SetCurCell(UInt16 aColumnNumber, UInt64 aRowNumber);

        /// <summary>
        /// GetAccessCol and GetAccessRow return the same UInt16 and UInt64 widths this takes; the
        /// many calls taking only anAccessMode name no cell of their own.
        /// </summary>
        Int64 SetAccessPos(UInt16 aColumnNumber, UInt64 aRowNumber);

        UInt64 GetAccessRow();

        UInt16 GetAccessCol();

        /// <summary>
        /// ReadRow hands a row back through its ref argument, while UpdateRow and InsertRow take
        /// their row by value.
        /// </summary>
        Int64 ReadRow(UInt16 anAccessMode, ref Apt_info theRowData);

        Int64 UpdateRow(UInt16 anAccessMode, Apt_info theRowData);

        Int64 InsertRow(UInt16 anAccessMode, Models.Apt_info theRowData);

        Int64 DeleteRow(UInt16 anAccessMode);

        Int64 MoveRowTo(UInt16 anAccessMode, UInt64 aNewRowNumber);

        Int64 ReplicateRowTo(UInt16 anAccessMode, UInt64 aNewRowNumber);

        Int64 ReadCol(UInt16 anAccessMode, IntPtr theColData);

        Int64 UpdateCol(UInt16 anAccessMode, IntPtr theColData);

        Int64 InsertCol(UInt16 anAccessMode, Models.TagColumnCFG theColConfig);

        Int64 DeleteCol(UInt16 anAccessMode);

        Int64 MoveColTo(UInt16 anAccessMode, UInt16 aNewColumnNumber);

        Int64 ReplicateColTo(UInt16 anAccessMode, UInt16 aNewColumnNumber);

        /// <summary>
        /// ReadRow, ReadCell, ReadCellRect, ReadCellDouble and ReadCellAsString are the only calls
        /// using ref, so only they can replace the caller's variable; UpdateCell takes its text by
        /// value.
        /// </summary>
        Int64 ReadCell(UInt16 anAccessMode, ref String theCellData);

        Int64 UpdateCell(UInt16 anAccessMode, String theCellData);

        Int64 ReadCellRect(UInt16 anAccessMode, ref Rect theCellRect);

        Boolean GetRowStatus(UInt64 aRowNumber);

        UInt64 GetCurRowSel();

        /// <summary>
        /// The flag comes first here and in SelRowRange, but after the column in SelCol and
        /// SelColRange.
        /// </summary>
        Int64 SelRow(Boolean bSelect, UInt64 aRowNumber);

        Int64 SelRowRange(Boolean bSelect, UInt64 theLastRowInRange);

        Int64 SelAllRows(Boolean bSelect);

        UInt64 GetRowSelCount();

        Int64 GetRowSelList(uint aRowSelList);

        /// <summary>
        /// GetRowSelFirst returns UInt64 but GetRowSelNext returns Int64 while taking a UInt64, so
        /// chaining Next calls needs a cast from Int64 to UInt64 each time.
        /// </summary>
        UInt64 GetRowSelFirst();

        Int64 GetRowSelNext(UInt64 thePreviousSelRow);

        Boolean GetColStatus(UInt16 aColumnNumber);

        UInt16 GetCurColSel();

        Int64 SelCol(UInt16 aColumnNumber, Boolean bSelect);

        Int64 SelColRange(UInt16 theLastColumnInRange, Boolean bSelect);

        Int64 SelAllCols(Boolean bSelect);

        Int32 GetColSelCount();

        Int64 GetColSelList(UInt16 aColumnSelList);

        /// <summary>
        /// The column pair returns Int32 while GetColSelNext takes a UInt16, so each result needs
        /// an explicit narrowing cast before the next call.
        /// </summary>
        Int32 GetColSelFirst();

        Int32 GetColSelNext(UInt16 thePreviousSelCol);

        UInt32 GetCharSel();

        Int64 SetCharSel(Int32 theFirstSelectedChar, Int32 theLastSelectedChar);

        /// <summary>
        /// Visible rows come back as Int64 and visible columns as Int32, not the UInt64 and UInt16
        /// used for row and column numbers.
        /// </summary>
        Int64 GetVisRows();

        Int64 GetVisRows(uint Pane);

        Int32 GetVisCols();

        Int32 GetVisCols(uint Pane);

        UInt64 GetNotifyRow();

        UInt16 GetNotifyCol();

        Int32 GetClickPos();

        Int32 GetColCfgSize(UInt16 aColumnNumber);

        Int64 GetColCfg(UInt16 aColumnNumber, Models.TagColumnCFG theColumnConfig);

        Int64 SetColCfg(UInt16 aColumnNumber, Models.TagColumnCFG aColumnConfig);

        UInt16 GetEditKey(Int32 anEditAction);

        Int64 SetEditKey(Int32 anEditAction, UInt16 aVirtualKey);

        Int64 EditCurrCell(Int32 anEditAction);

        Int64 GetDTMetrics(Int32 aMetricIndex);

        /// <summary>
        /// Colours are set at four levels, SetDTColor, row, column and cell, each with a Reset
        /// partner; the row, column and cell forms take only anAccessMode besides the colour.
        /// </summary>
        Int64 SetDTColor(Models.TagDTColor Color);

        Int64 SetRowColor(UInt16 anAccessMode, Models.TagDTColor Color);

        Int64 SetColColor(UInt16 anAccessMode, Models.TagDTColor Color);

        Int64 SetCellColor(UInt16 anAccessMode, Models.TagDTColor Color);

        Int64 ResetDTColor();

        Int64 ResetAllColor();

        Int64 ResetRowColor(UInt16 anAccessMode);

        Int64 ResetColColor(UInt16 anAccessMode);

        Int64 ResetCellColor(UInt16 anAccessMode);

        Int64 VmInitalize(Boolean UserDefKeys, UInt64 NumOfRows);

        Int64 VmInitialize(Boolean UserDefKeys, UInt64 NumOfRows);

        Int64 SetSortCol(UInt16 col, Boolean Ascending);

        /// <summary>
        /// Fonts use the GDI System.Drawing.Font; each Get form takes a Font argument and returns
        /// only an Int64.
        /// </summary>
        Int64 SetRowFont(UInt16 anAccessMode, System.Drawing.Font Font);

        Int64 SetColFont(UInt16 anAccessMode, System.Drawing.Font Font);

        Int64 SetCellFont(UInt16 anAccessMode, System.Drawing.Font Font);

        Int64 GetRowFont(UInt16 anAccessMode, System.Drawing.Font Font);

        Int64 GetColFont(UInt16 anAccessMode, System.Drawing.Font Font);

        Int64 GetCellFont(UInt16 anAccessMode, System.Drawing.Font Font);

        Int64 ResetAllFont();

        Int64 ResetRowFont(UInt16 anAccessMode);

        Int64 ResetColFont(UInt16 anAccessMode);

        Int64 ResetCellFont(UInt16 anAccessMode);

        Int64 SetDTFont(System.Drawing.Font Font);

        Int64 ResetDTFont();

        UInt16 GetSortCol();

        Int64 SetCFEndEdit(Boolean EndEdit);

        Boolean GetCFEndEdit();

        UInt16 GetFixedHT();

        Int64 SetFixedHT(UInt16 Height);

        UInt16 GetVertAlign();

        Int64 SetVertAlign(UInt16 VertAlign);

        UInt16 GetKey();

        Int64 SetKey(UInt16 KeyCode);

        Int64 GetFlagStr(String theFlagStr);

        Int64 SetFlagStr(String theFlagStr);

        UInt16 GetCellStyle(UInt16 anAccessMode);

        Int64 SetCellStyle(UInt16 anAccessMode, UInt16 CellStyle);

        Int64 SetCurCellColor(Models.TagDTColor color);

        Int64 SetCurCellFont(System.Drawing.Font Font);

        Int64 GetRowLabel(UInt16 anAccessMode, String Label);

        Int64 SetRowLabel(UInt16 anAccessMode, String Label);

        Int32 GetRowHeight(UInt16 anAccessMode);

        Int64 SetRowHeight(UInt16 anAccessMode, Int32 Height);

        Int64 InvalidateRow(UInt64 Row);

        Int64 InvalidateCol(UInt16 Col);

        Int64 InvalidateCell(UInt16 Col, UInt64 Row);

        Int64 MoveToNextCell();

        Int64 MoveToPrevCell();

        Int64 MakeCellVis(UInt16 Col, UInt64 Row);

        UInt32 GetColEditStyle(UInt16 Col);

        Int64 SetColEditStyle(UInt16 Col, uint dwStyle);

        /// <summary>
        /// Qualified because System.Drawing and System.Windows.Media, both imported, each define a
        /// Color type.
        /// </summary>
        Int64 SetGridColor(System.Windows.Media.Color color);

        UInt32 GetExtWndStyle();

        Int64 SetExtWndStyle(UInt32 dwStyle);

        Int64 GetColList(UInt16 Col, String List);

        Int64 SetColList(UInt16 Col, String List);

        Int64 GetConfigExt(Models.TagTableCFGExt TableCfgStr);

        Int64 SetConfigExt(Models.TagTableCFGExt TableCfgStr);

        Int64 GetColCfgExt(UInt16 Col, Models.TagColumnCFGExt ColCfgExt);

        Int64 SetColCfgExt(UInt16 Col, Models.TagColumnCFGExt ColCfgExt);

        /// <summary>
        /// Sort settings are keyed by an Int32 SortKey, separate from SetSortCol; SetSortAsc and
        /// SetSortCaseI take the flag first and the key second.
        /// </summary>
        Int64 SetSortKey(UInt16 Col, Int32 SortKey);

        Int64 GetSortKey(Int32 SortKey);

        Int64 SortTable(Boolean bSort);

        Int64 VMSetCellStyle(UInt16 Col, UInt16 wStyle);

        IntPtr GetEditHwnd();

        Int64 GetDTColor(Models.TagDTColor Color);

        Int64 GetRowColor(UInt16 anAccessMode, Models.TagDTColor Color);

        Int64 GetColColor(UInt16 anAccessMode, Models.TagDTColor Color);

        Int64 GetCellColor(UInt16 anAccessMode, Models.TagDTColor Color);

        Int64 GetCurCellColor(Models.TagDTColor color);

        UInt16 GetRowStyle(UInt16 anAccessMode);

        Int64 SetRowStyle(UInt16 anAccessMode, UInt16 wStyle);

        Int64 NotifyResults(UInt32 dwResults);

        System.Windows.Media.Color GetGridColor();

        Int64 InsertColExt(UInt16 anAccessMode, Models.TagColumnCFGExt lpColCfg);

        Boolean GetSortAsc(Int32 SortKey);

        Int64 SetSortAsc(Boolean bAscending, Int32 SortKey);

        Boolean GetSortCaseI(Int32 SortKey);

        Int64 SetSortCaseI(Boolean bSortCaseI, Int32 SortKey);

        IntPtr GetListBoxHwnd();

        Int64 TotalCol(UInt16 anAccessMode, IntPtr lpTotal);

        /// <summary>
        /// Hands the cell's number back through lpDouble, which stays unchanged when the cell
        /// holds no number.
        /// </summary>
        Int64 ReadCellDouble(UInt16 anAccessMode, ref double lpDouble);

        Int64 AddMenuItem(Int32 iMenuId, String lpMenuText);

        Int32 GetNotifyMenuItem();

        /// <summary>
        /// GetAccessPane returns Int32 while SetAccessPane and the other pane calls use uint.
        /// </summary>
        Int32 GetAccessPane();

        Int64 SetAccessPane(uint Pane);

        Int64 SetLeftPaneWidth(uint PaneWidth);

        Int64 SetTopPaneHt(uint PaneHt);

        uint GetLeftPaneWidth();

        uint GetTopPaneHt();

        uint GetNotifyPane();

        uint GetCurPane();

        uint GetListNumItems();

        Int64 SetListNumItems(uint NumItems);

        Cursor GetDefaultCursor();
        Int64 SetDefaultCursor(System.Windows.Input.Cursor hCursor);

        Int64 SetFocusPen(Models.TagPen lpPenStr);

        Int64 SQLCommit();

        Int64 SQLAddRow();

        Int64 SQLDelRow();

        bool GetCellStatus(ushort Col, ulong Row);

        Int64 GetCurBlockSel(Models.TagBlock lpBlock);

        bool GetSortDir();

        Int64 ReadEditCell(IntPtr lpData);

        Int64 UpdateEditCell(IntPtr lpData);

        /// <summary>
        /// ulong, ushort and uint here are the same types as UInt64, UInt16 and UInt32 above, so
        /// SetRowCount takes exactly what GetRowCount returns.
        /// </summary>
        Int64 SetRowCount(ulong NumRows);

        Int64 GetNotifyBlock(Models.TagBlock lpBlock);

        ulong SearchCol(ushort anAccessMode, IntPtr lpVal);

        ulong SearchColFrom(ushort anAccessMode, IntPtr lpVal);

        uint GetColListSize(UInt16 Col);

        Int64 Set3dEffect(uint uThreeD);

        uint Get3dEffect();

        Int64 GetColDefVal(ushort Col, String DefVal);

        Int64 SetColDefVal(ushort Col, String DefVal);

        Int64 SelBlock(bool bSelect, Models.TagBlock lpData);

        Int64 ReadFile(string lpFileName, ushort Flags);

        Int64 WriteFile(string lpFileName, ushort Flags);

        Int64 Print(IntPtr hPrinterDC, Models.TagDTPrint lpPrintStruct);

        /// <summary>
        /// AppendRow takes its row as an IntPtr, unlike InsertRow and UpdateRow, which take an
        /// Apt_info.
        /// </summary>
        Int64 AppendRow(IntPtr theRowData);

        Int64 ReadCellAsString(UInt16 anAccessMode, ref String lpString);

        /// <summary>
        /// The offsets are the only values here set as Double, and their setters return void.
        /// </summary>
        Double GetHorizontalOffset();

        void SetHorizontalOffset(Double offset);

        Double GetVerticalOffset();

        void SetVerticalOffset(Double offset);
    }
}
