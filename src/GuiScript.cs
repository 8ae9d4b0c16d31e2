/*
 * Draws a dress-up screen with Unity's immediate-mode GUI on a fixed 800 by 1280 canvas, which
 * ScaleScreen stretches to the real screen. ItemIndexArr holds the chosen variant for each of
 * sixteen slots. OnGUI paints the matching full-canvas layers from background to front, then one
 * button per slot that advances it through ChangeItemIndex, plus camera, share and sound buttons.
 * Start switches the ad and share objects by internet reachability, Update keeps a thirty-second
 * interstitial timer running, and a looping coroutine hides the eye layer briefly to blink.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GuiScript : MonoBehaviour {

	public GameObject adScriptObj;
	public GameObject shareManagerObj;
	public GameObject storeManagerObj;

	bool isInternetAvailabl;


	/// <summary>
	/// Layer arrays read by OnGUI with unchecked indexes from ItemIndexArr, so each must hold at
	/// least as many textures as GetLenth gives for the slot that indexes it.
	/// </summary>
	public Texture2D[] ItemArr_15_Parce;
	public Texture2D[] ItemArr_14_Baslet;
	public Texture2D[] ItemArr_13_HandFinger;
	public Texture2D[] ItemArr_13_WeistBelt;
	public Texture2D[] ItemArr_12_WeistNecklace;
	public Texture2D[] ItemArr_11_HairBan;
	public Texture2D[] ItemArr_10_EarRing;
	public Texture2D[] ItemArr_09_Hair;
	public Texture2D[] ItemArr_08_Necklace;
	public Texture2D[] ItemArr_07_Tops;
	public Texture2D[] ItemArr_06_Pant;
	public Texture2D[] ItemArr_05_Shoe;
	public Texture2D[] ItemArr_04_Lips;
	public Texture2D[] ItemArr_03_Eye;
	public Texture2D[] ItemArr_03_EyeLashes;
	public Texture2D[] ItemArr_02_EyeShadow;
	public Texture2D[] ItemArr_01_Doll;
	public Texture2D[] ItemArr_00_Bg;
	public Texture2D[] ItemArr_07_TopsNaket;

	/// <summary>
	/// Thumbnails drawn over the slot buttons, indexed like the layer arrays, so each shows its
	/// slot's current choice.
	/// </summary>
	public Texture2D[] btnItemArr_15_Parce;
	public Texture2D[] btnItemArr_14_Baslet;
	public Texture2D[] btnItemArr_13_WeistBelt;
	public Texture2D[] btnItemArr_12_WeistNecklace;
	public Texture2D[] btnItemArr_11_HairBan;
	public Texture2D[] btnItemArr_10_EarRing;
	public Texture2D[] btnItemArr_09_Hair;
	public Texture2D[] btnItemArr_08_Necklace;
	public Texture2D[] btnItemArr_07_Tops;
	public Texture2D[] btnItemArr_06_Pant;
	public Texture2D[] btnItemArr_05_Shoe;
	public Texture2D[] btnItemArr_04_Lips;
	public Texture2D[] btnItemArr_03_Eye;
	public Texture2D[] btnItemArr_02_EyeShadow;
	public Texture2D[] btnItemArr_01_Doll;
	public Texture2D[] btnItemArr_00_Bg;



	/// <summary>
	/// Current choice per slot; OnGUI reads entries 0 to 15 directly, so it needs at least sixteen,
	/// and ChangeItemIndex keeps each below its slot's GetLenth.
	/// </summary>
	public int[] ItemIndexArr;

	private int screenShotCount;
	
	/// <summary>
	/// Pants start shown and tops start hidden; ChangeItemIndex resets both whenever slot 6 or 7
	/// changes.
	/// </summary>
	private bool isPantVisible=true;
	private bool isTopsVisible;



	public GUISkin GameSkin;

	/// <summary>
	/// -1 marks the stored flag as not yet read, so PlayerPrefs is read only on the first get; a
	/// missing key reads as 0.
	/// </summary>
	private int m_isAdsFree = -1;

	public int isAdsFree{
		get{
			if(m_isAdsFree == -1){
				m_isAdsFree = PlayerPrefs.GetInt("isAdsFree");
			}
			return m_isAdsFree;
		}
		set{
			PlayerPrefs.SetInt("isAdsFree",value);
			m_isAdsFree = value;
		}
	}

	private static GuiScript uniqueInstance;

	private bool isInstertialReadyToShow = true;
	private bool isEyeShow = true;
	
	/// <summary>
	/// Returns the scene's GuiScript or creates one on a new object named GameManager, kept across
	/// scene loads.
	/// </summary>
	public static GuiScript getInstance() {
		if(!uniqueInstance) {
			uniqueInstance = (GuiScript) FindObjectOfType(typeof (GuiScript));
			if(!uniqueInstance) {
				GameObject container = new GameObject();
				container.name = "GameManager";
				uniqueInstance = container.AddComponent(typeof (GuiScript)) as GuiScript;
			}
			DontDestroyOnLoad(uniqueInstance);
		}
		return uniqueInstance;
	}		
	
	/// <summary>
	/// Design canvas size; every rect in OnGUI is in these units.
	/// </summary>
	private static float originalWidth = 800;
	private static float originalHeight = 1280;
	
	/// <summary>
	/// Scales each axis separately so the canvas fills the screen, which can stretch the aspect: on
	/// a 1080 by 1920 screen the scale is 1.35 by 1.5.
	/// </summary>
	public static void ScaleScreen ()
	{
		Vector3 scale;
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
	}
	void Start(){
		// Reachability is sampled once here; the ad and share objects keep the state chosen at
		// start.
		if(Application.internetReachability != NetworkReachability.NotReachable){
			isInternetAvailabl=true;
			adScriptObj.SetActive(true);
			shareManagerObj.SetActive(true);
			AdScript.getInstance().ShowBanner();
		}
		else{
			isInternetAvailabl=false;
			adScriptObj.SetActive(false);
			shareManagerObj.SetActive(false);
		}
		// GetInt yields 0 when no screenshot has been saved yet.
		screenShotCount = PlayerPrefs.GetInt("screenShotCount");
		StartCoroutine("Waite2ShowOffEye");
	}
	void Update(){
		// StartCoroutine runs the coroutine up to its first yield at once, which clears the flag,
		// so only one timer is pending at a time.
		if(isInstertialReadyToShow){
			StartCoroutine("Waite2ShowInterstitial");
		}
	}
	/// <summary>
	/// Shows an interstitial every thirty seconds, skipping it when the network is unreachable at
	/// that moment.
	/// </summary>
	IEnumerator Waite2ShowInterstitial(){
		isInstertialReadyToShow = false;
		
		yield return new WaitForSeconds(30);
		if(Application.internetReachability != NetworkReachability.NotReachable){
			AdScript.getInstance().ShowInterstitial();
		}
		isInstertialReadyToShow = true;
	}
	/// <summary>
	/// Blink loop: the eye layer is hidden for 0.12 seconds, shown for 3, then a fresh coroutine
	/// repeats it.
	/// </summary>
	IEnumerator Waite2ShowOffEye(){
		isEyeShow = false;
		
		yield return new WaitForSeconds(.12f);
		isEyeShow = true;
		yield return new WaitForSeconds(3);
		StartCoroutine("Waite2ShowOffEye");
	}
	
	void OnGUI () {
		ScaleScreen ();
		GUI.skin = GameSkin;


			// All layers share one full-canvas rect and are painted in order, so later draws cover
			// earlier ones.
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_00_Bg [ItemIndexArr [0]]);
		
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_01_Doll[ItemIndexArr[1]]);
		
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_02_EyeShadow[ItemIndexArr[2]]);
		
			// The eyelash layer always uses its first texture; the eye layer after it is skipped
			// while a blink has isEyeShow false.
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_03_EyeLashes[0]);
		if(isEyeShow){
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_03_Eye[ItemIndexArr[3]]);
		}
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_04_Lips[ItemIndexArr[4]]);
		
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_05_Shoe[ItemIndexArr[5]]);
		
		if(isPantVisible)
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_06_Pant[ItemIndexArr[6]]);
		
		if(isTopsVisible){
			// Top variant 2 is taken from ItemArr_07_TopsNaket by the doll's index ItemIndexArr[1]
			// instead of from ItemArr_07_Tops.
			if(ItemIndexArr[7]==2){
				GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight),ItemArr_07_TopsNaket[ItemIndexArr[1]]);
			}
			else
				GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_07_Tops[ItemIndexArr[7]]);
		}
		
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_08_Necklace[ItemIndexArr[8]]);
		
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_09_Hair[ItemIndexArr[9]]);
		
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_10_EarRing[ItemIndexArr[10]]);
		
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_11_HairBan[ItemIndexArr[11]]);
		
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight),	ItemArr_12_WeistNecklace[ItemIndexArr[12]]);
		
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_13_WeistBelt[ItemIndexArr[13]]);
		
			// This layer is picked by the doll slot, index 1, and has no button of its own.
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_13_HandFinger[ItemIndexArr[1]]);
		
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_14_Baslet[ItemIndexArr[14]]);
		
			GUI.DrawTexture(new Rect(0, 0, originalWidth, originalHeight), ItemArr_15_Parce[ItemIndexArr[15]]);


		// Slots 0 to 7 form a left column at x 2 and slots 8 to 15 a right column at x 688, each
		// 115 lower than the last from y 150; slot 9 sits at y 265.
		for (int i = 0; i<ItemIndexArr.Length; i++) {
			if(i>7){
				if(GUI.Button(new Rect(originalWidth-112, 150+((115)*(i-8)),110, 110), string.Empty,"ItemBtnStyle")){
					PlayButtonSound();
					ChangeItemIndex(i);
				}
			}
			else{
				if(GUI.Button(new Rect(2, 150+((115)*(i)),110, 110), string.Empty,"ItemBtnStyle")){
					PlayButtonSound();
					ChangeItemIndex(i);
				}
			}
		}
		
		if(GUI.Button(new Rect(originalWidth-105, originalHeight-100, 90, 95), string.Empty,"CameraBtnStyle")){
			print("capture0");
			CameraClickSound();
			// The relative path climbs out of the app folder toward the camera folder; the counter
			// is kept in PlayerPrefs, so a later run goes on from the last number instead of
			// overwriting screenshot0.png, screenshot1.png.
			Application.CaptureScreenshot("../../../../DCIM/Camera/screenshot" + screenShotCount + ".png");
			// Saved right after each capture so the next number survives a restart.
			screenShotCount++;
			PlayerPrefs.SetInt("screenShotCount",screenShotCount);
		}
		if(GUI.Button(new Rect(8,originalHeight-100, 90, 95), string.Empty,"FbShareBtn")){
			PlayButtonSound();
			GotoFacebookShare();
		}
		// Drawn every frame between the share button and the thumbnails.
		SoundSetting();
		
		// Thumbnails sit 15 units lower and inset inside the 110 by 110 slot buttons on the same
		// 115 step, so each lies over its own button.
		float posY = 165;
		float spaceing = 115;
		
		float btnW = 70;
		float btnH = 75;

		GUI.DrawTexture(new Rect(22, posY+((spaceing)*0),btnW, btnH), btnItemArr_00_Bg [ItemIndexArr [0]]);
		GUI.DrawTexture(new Rect(22, posY+((spaceing)*1),btnW, btnH), btnItemArr_01_Doll[ItemIndexArr[1]]);
		GUI.DrawTexture(new Rect(22, posY+((spaceing)*2),btnW, btnH), btnItemArr_02_EyeShadow[ItemIndexArr[2]]);
		GUI.DrawTexture(new Rect(22, posY+((spaceing)*3),btnW, btnH), btnItemArr_03_Eye[ItemIndexArr[3]]);
		GUI.DrawTexture(new Rect(22, posY+((spaceing)*4),btnW, btnH), btnItemArr_04_Lips[ItemIndexArr[4]]);
		GUI.DrawTexture(new Rect(22, posY+((spaceing)*5),btnW, btnH), btnItemArr_05_Shoe[ItemIndexArr[5]]);
		GUI.DrawTexture(new Rect(22, posY+((spaceing)*6),btnW, btnH), btnItemArr_06_Pant[ItemIndexArr[6]]);
		GUI.DrawTexture(new Rect(22, posY+((spaceing)*7),btnW, btnH), btnItemArr_07_Tops[ItemIndexArr[7]]);

		GUI.DrawTexture(new Rect(originalWidth-90, posY+((spaceing)*0),btnW, btnH), btnItemArr_08_Necklace[ItemIndexArr[8]]);
		GUI.DrawTexture(new Rect(originalWidth-90, posY+((spaceing)*1),btnW, btnH), btnItemArr_09_Hair[ItemIndexArr[9]]);
		GUI.DrawTexture(new Rect(originalWidth-90, posY+((spaceing)*2),btnW, btnH), btnItemArr_10_EarRing[ItemIndexArr[10]]);
		GUI.DrawTexture(new Rect(originalWidth-90, posY+((spaceing)*3),btnW, btnH), btnItemArr_11_HairBan[ItemIndexArr[11]]);
		GUI.DrawTexture(new Rect(originalWidth-90, posY+((spaceing)*4),btnW, btnH), btnItemArr_12_WeistNecklace[ItemIndexArr[12]]);
		GUI.DrawTexture(new Rect(originalWidth-90, posY+((spaceing)*5),btnW, btnH), btnItemArr_13_WeistBelt[ItemIndexArr[13]]);
		GUI.DrawTexture(new Rect(originalWidth-90, posY+((spaceing)*6),btnW, btnH), btnItemArr_14_Baslet[ItemIndexArr[14]]);
		GUI.DrawTexture(new Rect(originalWidth-90, posY+((spaceing)*7),btnW, btnH), btnItemArr_15_Parce[ItemIndexArr[15]]);

	}

	
	/// <summary>
	/// Only the live reachability check decides whether to share; isInternetAvailabl from Start is
	/// just printed.
	/// </summary>
	public void GotoFacebookShare(){
		print("IsInternetAvailable=" + isInternetAvailabl );
		if(Application.internetReachability != NetworkReachability.NotReachable){
			
			// Keys link, name, picture and caption are passed unchanged to
			// ShareManager.ShowFBDialouge.
			var parameters = new Dictionary<string, object>();
			parameters.Add("link", "https://play.google.com/store/apps/details?id=com.lanrotia.fashiongirlsuperstar");
			parameters.Add("name", "Fashion Girl Superstar");
			parameters.Add("picture", "http://images.example/share/Logo.png");
			parameters.Add("caption", "Choose the best dresses for her.");
			
			ShareManager.getInstance().ShowFBDialouge(parameters);
			
			
		}
	}
	/// <summary>
	/// Number of variants per slot, where ChangeItemIndex wraps; any index outside 0 to 15 gets 0.
	/// </summary>
	int GetLenth(int btnIndex){
		
		int ItemCountInList=0;
		
		switch (btnIndex) {
		case 0:
			ItemCountInList = 3;
			break;
		case 1:
			ItemCountInList = 3;
			break;
		case 2:
			ItemCountInList = 5;
			break;
		case 3:
			ItemCountInList = 2;
			break;
		case 4:
			ItemCountInList = 8;
			break;
		case 5:
			ItemCountInList = 9;
			break;
		case 6:
			ItemCountInList = 9;
			break;
		case 7:
			ItemCountInList = 13;
			break;
		case 8:
			ItemCountInList = 6;
			break;
		case 9:
			ItemCountInList = 8;
			break;
		case 10:
			ItemCountInList = 4;
			break;
		case 11:
			ItemCountInList = 5;
			break;
		case 12:
			ItemCountInList = 5;
			break;
		case 13:
			ItemCountInList = 5;
			break;
		case 14:
			ItemCountInList = 3;
			break;
		case 15:
			ItemCountInList = 5;
			break;
		}

		return ItemCountInList;
		
	}
	





	/// <summary>
	/// Advances a slot and wraps to 0 at its count: slot 3 has 2 variants, so 0 goes to 1 and 1
	/// back to 0.
	/// </summary>
	void ChangeItemIndex(int btnIndex){
		
		ItemIndexArr[btnIndex]++;
		
		if (ItemIndexArr [btnIndex] >= GetLenth (btnIndex)) {
			ItemIndexArr [btnIndex] = 0;
		}
		
		print ("ItemIndexArr=" + ItemIndexArr [btnIndex]);
		
		// Tops below index 5 count as big and hide the pants: picking pants shows them and hides a
		// big top, while picking a top shows it and hides the pants only if it is big; tops 5 to
		// 12 show together with pants.
		if (btnIndex == 6) {
			isPantVisible = true;
			if(BigTops(ItemIndexArr[7])){
				
				isTopsVisible=false;
			}
			else
				isTopsVisible=true;


		} else if (btnIndex == 7) {
			isTopsVisible = true;
			if(BigTops(ItemIndexArr[7])){
				
				isPantVisible=false;
			}
			else
				isPantVisible=true;
		
		}

	}

	string GetButtonStyle(int itemButtonNumber){
		return "ItemButtonStyle" + itemButtonNumber + ItemIndexArr[itemButtonNumber];
	}
	/// <summary>
	/// True for indexes 0 to 4.
	/// </summary>
	bool BigTops(int itemIndex){
		if(itemIndex<5){
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Both sound helpers need a SoundEffect on this GameObject and an AudioSource on the objects
	/// it references.
	/// </summary>
	void PlayButtonSound(){
		SoundEffect soundFX = transform.GetComponent<SoundEffect> ();
		soundFX.ButtonSound.audio.Play ();
	}
	void CameraClickSound(){
		SoundEffect soundFX = transform.GetComponent<SoundEffect> ();
		soundFX.CameraClickSound.audio.Play ();
	}

	/// <summary>
	/// Toggles AudioListener.volume between 0 and 1; when unmuting, the volume is set before the
	/// click plays so the click can be heard.
	/// </summary>
	void SoundSetting(){
		if (AudioListener.volume>0) {
			if(GUI.Button(new Rect(originalWidth-200, originalHeight-100, 90, 95), string.Empty,"SoundBtnOn")){
				PlayButtonSound();
				AudioListener.volume=0;
			}
		} else {
			if(GUI.Button(new Rect(originalWidth-200, originalHeight-100, 90, 95), string.Empty,"SoundBtnOff")){
				AudioListener.volume=1;
				PlayButtonSound();
			}
		}
	}
}
