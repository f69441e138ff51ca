/*
 * Delegate types: a parameterless callback, a (uint, Int64) message handler, and an (object,
 * EventArgs) handler.
 */
using System;
using System.Windows;

namespace WPFControls
{
    public delegate void CallBackFuncs();
    public delegate void DataTableMessageHandler(uint wparam, Int64 lparam);
    public delegate void TestHandler(object sender, EventArgs args);
}
