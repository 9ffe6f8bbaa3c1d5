/*
 * Shows native Android alerts through Prime31 Etcetera and turns a click on one chosen button into
 * a delayed method call by name. ShowAlertWindowWithButtons stores the action button's text, the
 * target and the method name in static fields. The click event, subscribed while this component is
 * enabled, compares the clicked text, invokes the method 0.25 s later on a match, and clears the
 * stored request.
 */
using UnityEngine;
using Prime31;

public class NativeAlertManager : MonoBehaviour
{
	internal static NativeAlertManager instance;
	internal static MonoBehaviour _scriptWithFunction;
	
	internal static string actionButtonName="none";
	
	internal static string _functionToInvoke=string.Empty;
	
	void OnEnable ()
	{
	 	instance=this;
		EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
	}
	
	void OnDisable ()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
	}
	
	void OnAlertButtonClicked (string buttonString)
	{
		// Any click, matching or not, ends the request below, so each alert triggers its method at
		// most once.
		if( _scriptWithFunction != null && buttonString==actionButtonName)
		{
			_scriptWithFunction.Invoke(_functionToInvoke, 0.25f);
		}
		
		actionButtonName="none";
		_scriptWithFunction=null;
		_functionToInvoke=string.Empty;
	}
	
	internal void ShowAlertWindowWithButtons(string title, string message, string button1, string button2, string actionButton, string funtionToInvoke, MonoBehaviour scriptWithFuntion)
	{
		
		// A second call made before the first alert is answered replaces the stored request.
		actionButtonName=actionButton;
		_scriptWithFunction=scriptWithFuntion;
		_functionToInvoke=funtionToInvoke;
		
		EtceteraAndroid.showAlert( title, message, button1, button2 );

	}
	
	
	/// <summary>
	/// Stores no request, so a click on this alert only clears state.
	/// </summary>
	internal void ShowAlertWindowWithButton (string title, string message, string button1)
	{
		EtceteraAndroid.showAlert (title, message , button1);

	}
}
