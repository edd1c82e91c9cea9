// Stand-in for the MobileNativePopups plugin (TheNextFlow.UnityPlugins): the alert is printed and
// waits until the host's `dialog yes|no` answers it.
using System;
using UnityEngine;

namespace TheNextFlow.UnityPlugins
{
	public static class MobileNativePopups
	{
		static Action accept, cancel;

		public static void OpenAlertDialog(string title, string message, string acceptText, string cancelText, Action onAccept, Action onCancel)
		{
			Engine.Print("Popup: " + title + " / " + message.Replace("\n", " ") + " [" + acceptText + "] [" + cancelText + "]");
			accept = onAccept;
			cancel = onCancel;
		}

		/// <summary>The player's answer to the open popup, if one is open.</summary>
		public static bool Answer(bool yes)
		{
			Action chosen = yes ? accept : cancel;
			accept = cancel = null;
			if (chosen == null) return false;
			chosen();
			return true;
		}

		internal static void Reset() { accept = cancel = null; }
	}
}
