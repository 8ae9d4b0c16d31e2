using UnityEngine;

/// <summary>
/// Has no behaviour; screenshots are taken by GuiScript's camera button.
/// </summary>
public class ScreenShotScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {


	}
}
