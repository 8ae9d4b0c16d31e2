/*
 * Wraps the AdMob plugin. On start it initialises the plugin, preloads an interstitial and puts a
 * smart banner at the bottom centre, and later calls show the interstitial or add and remove the
 * banner. getInstance returns the AdScript already in the scene or builds one, and that instance
 * is kept across scene loads. While enabled it listens to the plugin's four ad events and only
 * logs them.
 */
using UnityEngine;

public class AdScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		AdMob.init("ca-app-pub-0000000000000000/0000000000","ca-app-pub-0000000000000000/0000000001");
		AdMob.requestInterstital("ca-app-pub-0000000000000000/0000000002","ca-app-pub-0000000000000000/0000000003");
		
	ShowBanner();
	}
	/// <summary>
	/// Cached by getInstance; Unity's overloaded bool test treats a destroyed component as missing,
	/// so a stale reference is looked up or rebuilt.
	/// </summary>
	private static AdScript uniqueInstance;
	
	public static AdScript getInstance() {
		if(!uniqueInstance) {
			uniqueInstance = (AdScript) FindObjectOfType(typeof (AdScript));
			if(!uniqueInstance) {
				GameObject container = new GameObject();
				container.name = "AdScript";
				uniqueInstance = container.AddComponent(typeof (AdScript)) as AdScript;
			}
			DontDestroyOnLoad(uniqueInstance);
		}
		return uniqueInstance;
	}
	
	public void ShowInterstitial(){
		AdMob.displayInterstital();
	}
	public void ShowBanner(){
		
		AdMob.createBanner(AdMobBanner.SmartBanner,AdMobLocation.BottomCenter);
	}

	public void DestroyBanner(){
		
		AdMob.destroyBanner();
		
	}

	/// <summary>
	/// Paired with OnDisable so the handlers are removed whenever the component is disabled.
	/// </summary>
	void OnEnable() {
		AdMob.receivedAdEvent                   += receivedAdEvent;
		AdMob.failedToReceiveAdEvent            += failedToReceiveAdEvent;
		AdMob.interstitialReceivedAdEvent       += interstitialReceivedAdEvent;
		AdMob.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;	
	}
	
	
	void OnDisable() {
		AdMob.receivedAdEvent                   -= receivedAdEvent;
		AdMob.failedToReceiveAdEvent            -= failedToReceiveAdEvent;
		AdMob.interstitialReceivedAdEvent       -= interstitialReceivedAdEvent;
		AdMob.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;	
	}
	
	void receivedAdEvent() {
		Debug.Log( "receivedAdEvent" );
	}
	
	
	void failedToReceiveAdEvent( string error ) {
		Debug.Log( "failedToReceiveAdEvent: " + error );
	}
	
	
	void interstitialReceivedAdEvent() {
		Debug.Log( "interstitialReceivedAdEvent" );
	}
	
	
	void interstitialFailedToReceiveAdEvent( string error ) {
		Debug.Log( "interstitialFailedToReceiveAdEvent: " + error );
	}
	
	void OnGUI(){
	}
}
