using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ShellLib
{
	/// <summary>
	/// Helps to assign a system image list to a third-party control
	/// </summary>

	public class SysImageListHelper
	{
		//constants required
		const int
			LVM_FIRST = 0x1000,
			LVM_SETIMAGELIST = LVM_FIRST + 3,
			LVSIL_NORMAL = 0,
			LVSIL_SMALL = 1,
			LVSIL_STATE = 2,

			TV_FIRST = 0x1100,
			TVM_SETIMAGELIST = TV_FIRST + 9,
			TVSIL_NORMAL = 0,
			TVSIL_STATE = 2;


		/// <summary>
		/// Sets an extended listViews image list
		/// </summary>
		/// <param name="listView"></param>
		/// <param name="sysImageList"></param>
		/// <param name="forStateImages"></param>
		public static void SetListViewImageList(ListView listView, SysImageList sysImageList, bool forStateImages)
		{
			// Starts with the large-icon slot. Small icons replace it and state images replace
			// both, so forStateImages wins whatever the list size.
			IntPtr wParam = (IntPtr) LVSIL_NORMAL;
			
			if (sysImageList.ImageListSize == SysImageListSize.SmallIcons)
			{
				wParam = (IntPtr) LVSIL_SMALL;
			}

			if (forStateImages)
			{
				wParam = (IntPtr) LVSIL_STATE;
			}

			
			// The list view takes the managed image list itself (there is no user32 here).
			if (wParam == (IntPtr) LVSIL_STATE)
				listView.StateImageList = sysImageList.ImageList;
			else if (wParam == (IntPtr) LVSIL_SMALL)
				listView.SmallImageList = sysImageList.ImageList;
			else
				listView.LargeImageList = sysImageList.ImageList;
		}

		/// <summary>
		/// Sets an extended treeViews image list
		/// </summary>
		/// <param name="treeView"></param>
		/// <param name="sysImageList"></param>
		/// <param name="forStateImages"></param>
		public static void SetTreeViewImageList(TreeView treeView, SysImageList sysImageList, bool forStateImages)
		{
			// Tree views have one normal slot, so the list's icon size is not checked here.
			IntPtr wParam = (IntPtr) TVSIL_NORMAL;
			
			if (forStateImages)
			{
				wParam = (IntPtr) TVSIL_STATE;
			}

			if (wParam == (IntPtr) TVSIL_STATE)
				treeView.StateImageList = sysImageList.ImageList;
			else
				treeView.ImageList = sysImageList.ImageList;
		}
	}
}
