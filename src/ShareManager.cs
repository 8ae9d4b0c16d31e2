/*
 * Singleton wrapper over the FacebookCombo plugin: the instance initialises the plugin in Start
 * and forwards share-dialog parameters to it. getInstance returns the scene's ShareManager or
 * creates one kept across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShareManager : MonoBehaviour {

	private static ShareManager uniqueInstance;
	
	public static ShareManager getInstance() {
		if(!uniqueInstance) {
			uniqueInstance = (ShareManager) FindObjectOfType(typeof (ShareManager));
			if(!uniqueInstance) {
				GameObject container = new GameObject();
				container.name = "ShareManager";
				uniqueInstance = container.AddComponent(typeof (ShareManager)) as ShareManager;
			}
			DontDestroyOnLoad(uniqueInstance);
		}
		return uniqueInstance;
	}	

	// Use this for initialization
	void Start () {
		FacebookCombo.init();
	}
	



	// Update is called once per frame
	void Update () {
	
	}



	
	public void ShowFBDialouge(Dictionary<string,object> param){
		FacebookCombo.showFacebookShareDialog(param);
	}
}
