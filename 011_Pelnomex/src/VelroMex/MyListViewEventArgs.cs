/*
 * Event data that adds no members of its own to EventArgs.
 */
using System;

namespace VelroMex
{
    public class MyListViewEventArgs : EventArgs
    {
    }
}
