/*
 * Holds static strings for Chartboost and Flurry credentials, a separate Chartboost test pair, and
 * an App Store link, all grouped under an Analytics region.
 */
using UnityEngine;

public class Variables : MonoBehaviour {

	#region Analytics
	
	public static string chartBoostID = "YOUR_CHARTBOOST_APP_ID";
	
	public static string chartBoostSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";
 
    public static string flurryID = "YOUR_FLURRY_API_KEY";

    public static string appStoreLink = "http://itunes.apple.com/us/app/gymnastics-vault/idYOUR_APP_ID?ls=1&mt=8";
	
	 /// <summary>
	 /// These test credentials are kept apart from the production ID and signature above.
	 /// </summary>
	 public static string cbIdTest = "YOUR_CHARTBOOST_TEST_APP_ID";
	 public static string cbSigTest = "YOUR_CHARTBOOST_TEST_APP_SIGNATURE";

    #endregion

}
