// Stand-in for Prime31's Etcetera plug-in: a device's native alert. The host prints the alert, and
// answering one of its buttons raises alertButtonClickedEvent with the button's label.
using System;
using System.Linq;
using UnityEngine;

public static class EtceteraAndroid
{
	public class Alert
	{
		public string title, message;
		public string[] buttons;
		public override string ToString() => title + ": " + message + " " + string.Join(" ", buttons.Select(b => "[" + b + "]"));
	}

	/// <summary>The alert on screen, or null.</summary>
	public static Alert openAlert;

	public static void showAlert(string title, string message, string positiveButton) => Show(title, message, positiveButton);
	public static void showAlert(string title, string message, string positiveButton, string negativeButton) => Show(title, message, positiveButton, negativeButton);

	static void Show(string title, string message, params string[] buttons)
	{
		openAlert = new Alert { title = title, message = message, buttons = buttons };
		Debug.Log("[alert] " + openAlert);
	}

	/// <summary>Taps a button of the open alert; false when no open alert has that button.</summary>
	public static bool Answer(string label)
	{
		if (openAlert == null || !openAlert.buttons.Contains(label)) return false;
		openAlert = null;
		EtceteraAndroidManager.Raise(label);
		return true;
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	internal static void Raise(string label)
	{
		if (alertButtonClickedEvent == null) return;
		foreach (Action<string> handler in alertButtonClickedEvent.GetInvocationList())
			Engine.Guard(() => handler(label), "alertButtonClickedEvent");
	}
}
