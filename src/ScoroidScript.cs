/*
 * Fetches a game notification from Scoreoid as JSON and, depending on its title and content,
 * either opens a URL or shows an Android alert. GetNotification posts the request, the
 * WaitForRequest coroutine waits for it, and ResponseReceived parses the reply into the title,
 * message and url fields.
 */
using UnityEngine;
using System.Collections;
using System;
using SimpleJSON;
using Prime31;
public class ScoroidScript : MonoBehaviour {
	
	
	public static ScoroidScript instance;
	
	
	private bool neverShowPopUp = false;
	private string title = string.Empty;
	private string message = string.Empty;
	private string url = string.Empty;
	// Use this for initialization
	void Start () {
		// Exposes the latest started instance statically so other scripts can call
		// GetNotification.
		instance = this;
	}
	

	internal void GetNotification()
	{
		string url = "https://api.scoreoid.com/v1/getNotification";
		WWWForm form = new WWWForm ();
		form.AddField("api_key","YOUR_SCOREOID_API_KEY");
		form.AddField("game_id","YOUR_SCOREOID_GAME_ID");
		form.AddField("response","JSON");
		WWW www = new WWW (url, form);
		// The request runs asynchronously; results only appear once the coroutine resumes.
		StartCoroutine(WaitForRequest(www));

	}
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;


		// check for errors
		if (www.error == null)
		{
			Debug.Log("WWW Ok!: " + www.text);
			// Only a reply without a transport error gets parsed.
			ResponseReceived(www);
		} else {
			Debug.Log("WWW Error: "+ www.error);
		}    
	}
	
	
	void ResponseReceived(WWW www)
	{
		JSONNode jNode = JSON.Parse (www.text);
		// Reads only the first notification in the list.
		title = jNode["notifications"]["game_notification"][0]["GameNotification"]["title"].ToString ();
		string content = jNode["notifications"]["game_notification"][0]["GameNotification"]["content"].ToString ();
		int hash = content.IndexOf ('#');
		print (title);
		if (title == string.Empty) {
			return;
		}
		// A title containing "nopopup" means open the URL directly without an alert.
		if (title.Contains ("nopopup")) {
			// there is no need to show any popup just a redirect to some url
			if (hash != -1) {
				url = content.Substring(content.IndexOf ('#')+1);
				// Drops the content's last character; for "abc#xyz!" this leaves url "xyz".
				url = url.Substring(0, url.Length - 1);
				print (url);
				Application.OpenURL (url);
			}
		} else {
			if (hash == -1) {
				message = content;
				print (message);
				if (!neverShowPopUp) {
					// Only content with no '#' produces an alert; content with a URL just stores
					// message and url.
					EtceteraAndroid.showAlert (title, message, "Close");
				}
			} else {
				message = content.Substring(0, content.IndexOf ('#'));
				url = content.Substring(content.IndexOf ('#')+1);
				url = url.Substring(0, url.Length - 1);
				print (message);
				print (url);
			}

		}
	}
	
	void RedirectToURL()
	{
		// Opens whatever url the last response stored.
		Application.OpenURL (url);
	}


}
