// Stand-in for the Prime31 Etcetera plug-in: native alerts and the activity spinner, printed; an alert stays open until answered.
using System;
using UnityEngine;

public static class EtceteraBinding
{
	public static void showActivityView() { Debug.Log("[spinner] shown"); }
	public static void hideActivityView() { Debug.Log("[spinner] hidden"); }
}

namespace Prime31
{
	public static class EtceteraAndroid
	{
		/// <summary>The buttons of the alert on screen, or null when none is open.</summary>
		public static string[] OpenAlert { get; private set; }

		public static void showAlert(string title, string message, string positiveButton) { Show(title, message, positiveButton); }
		public static void showAlert(string title, string message, string positiveButton, string negativeButton) { Show(title, message, positiveButton, negativeButton); }
		static void Show(string title, string message, params string[] buttons)
		{
			OpenAlert = buttons;
			Debug.Log("[alert] " + title + ": " + message + " [" + string.Join("] [", buttons) + "]");
		}

		/// <summary>A person presses a button of the open alert.</summary>
		public static bool Answer(string button)
		{
			if (OpenAlert == null || Array.IndexOf(OpenAlert, button) < 0) return false;
			OpenAlert = null;
			EtceteraAndroidManager.alertButtonClickedEvent?.Invoke(button);
			return true;
		}
	}

	public static class EtceteraAndroidManager
	{
		public static Action<string> alertButtonClickedEvent;
	}
}
