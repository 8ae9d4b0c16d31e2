/*
 * Holds the two sound objects whose audio GuiScript plays on button and camera clicks.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour {

	public GameObject ButtonSound;
	public GameObject CameraClickSound;
}
