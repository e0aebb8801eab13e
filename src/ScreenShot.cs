/*
 * Saves square JPEG captures from MainCamera into a Screenshots folder under persistent data,
 * shows the latest in a RawImage and shares it through an Android send intent. Setting isScreen
 * starts one capture on the next frame and also reveals ShareButton. SaveScreen records the file
 * path in destination, and Share later reads it together with the score and coins strings. While
 * MainCamera is not the object named Camera, this object follows CamSmach and keeps looking at the
 * car.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;


public class ScreenShot : MonoBehaviour {

	public Camera MainCamera; 

	private string path;
	private string mainPath;
	public string directoryName = "Screenshots"; 

	public bool isScreen;
	bool isSmach;
	public string cName;
	int i;
	public GameObject Car;
	GameObject SmachCam;
	public RawImage ScreenS;
	public string coins;
	public string score;
	public string destination;

	public bool ShowText = true;

	public GameObject ShareButton;



	void Start() 
	{ 
		path = Application.persistentDataPath + "/";

		// The folder is created once at start, so SaveScreen can write without checking for it.
		mainPath = path + directoryName + "/";

		if (!Directory.Exists(mainPath)) 
		{ 
			Directory.CreateDirectory(mainPath); 
		} 
	}


	// Update is called once per frame
	void Update () {

		// Car and CamSmach are looked up lazily and kept once found.
		if(MainCamera.name != "Camera"){
		if(Car == null){
		Car =FindObjectOfType<CarController>().gameObject;
		}

		if(SmachCam == null){
		SmachCam = GameObject.Find("CamSmach");
		}

		transform.position = SmachCam.transform.position;
		transform.LookAt(Car.transform);
		}

		if(isScreen)
		{
			ShareButton.SetActive(true);
			GetComponent<Camera>().enabled = true;
			i+=1;
			// Each capture gets its own name, e.g. "Screen_2".
			cName = "Screen_"+ i;
			StartCoroutine(SaveScreen(cName));
			isScreen = false;
		}
	}

	IEnumerator SaveScreen(string name) {

		int sh = Screen.height;
		// Width equals height, so a screen 1920 pixels high gives a 1920 by 1920 image.
		int sw = sh;
		RenderTexture rt = new RenderTexture(sw, sh, 0);

		// The camera renders into rt only for this capture; both targets are cleared after
		// ReadPixels so normal rendering resumes.
		MainCamera.targetTexture = rt;

		Texture2D sc = new Texture2D(sw, sh, TextureFormat.RGB24, false);
		MainCamera.Render();

		RenderTexture.active = rt;
		sc.ReadPixels(new Rect(0, 0, sw, sh), 0, 0);
		MainCamera.targetTexture = null;
		RenderTexture.active = null;


		byte[] bytes = sc.EncodeToJPG();
		Destroy(sc);
		// Because i starts at zero each session, names repeat across sessions and earlier files
		// are overwritten.
		string finalPath = mainPath + name + ".jpeg";
		destination = finalPath;
		File.WriteAllBytes(finalPath, bytes);
		// The preview shows the render texture itself, not the saved file; the previous capture's is released.
		if (ScreenS.texture is RenderTexture) Destroy(ScreenS.texture);
		ScreenS.texture = rt;
		yield return new WaitForSeconds(0.1f);
		Debug.Log("saving screen");
	}

	
	public void Share(){
AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");

// The shared stream is a file URI built from destination, so Share needs a capture to have run
// first.
AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + destination);
intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), "The game Crazy Racing on scored "+ score + " points" + " and got " + coins +  " coins");
intentObject.Call<AndroidJavaObject> ("setType", "image/jpeg");
AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
AndroidJavaObject Intent = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "YO BRO! WANNA SHARE?");
currentActivity.Call ("startActivity", Intent);
	}

}
