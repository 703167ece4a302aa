/*
 * Renders this object's camera into an offscreen texture, saves it as a PNG in persistentDataPath,
 * and returns the image as a Sprite. LateUpdate starts a 720x500 capture when TakeHiResShot was
 * called or K was pressed, except on Android.
 */
using UnityEngine;
using System.IO;
using System;

public class screenShot : MonoBehaviour
{

	bool takeHiResShot = false;
	private int resWidth = 2550;
	private int resHeight = 3300;

	private static string fName;

	public static string ScreenShotName(int width, int height)
	{
		string strPath = Application.persistentDataPath;

		// Names have second resolution, so two captures of the same size within one second write
		// the same file.
		return string.Format("{0}/screen_{1}x{2}_{3}.png",
							 strPath, width, height,
							 DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}

	public void TakeHiResShot()
	{
		takeHiResShot = true;
	}

	void LateUpdate()
	{
		// The OR keeps a request from TakeHiResShot pending even on frames where the key is not
		// pressed.
		takeHiResShot |= Input.GetKeyDown("k");
		if (Application.platform != RuntimePlatform.Android)
		{
			if (takeHiResShot)
			{
				// Renders 720x500 with the camera moved to local (0, 263); the file is kept, the sprite
				// and its texture are not.
				Sprite shot = takeScreenShot(720, 500, 0, 263);
				Destroy(shot.texture);
				Destroy(shot);
				takeHiResShot = false;


				Debug.Log("찍혔냐?");
			}
		}
	}

	public Sprite takeScreenShot(int resWidth, int resHeight, float p_x = 0, float p_y = 0)
	{
		Camera camera = GetComponent<Camera>();
		BoxCollider col = GetComponent<BoxCollider>();

		// The orthographic size is height/1280, so 500 gives 0.390625.
		setCaremaSize(camera, resHeight);

		camera.enabled = true;
		camera.transform.localPosition = new Vector2(p_x, p_y);

		RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
		camera.targetTexture = rt;
		Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
		camera.Render();
		// ReadPixels copies from the active render texture, so rt must be active here and is
		// cleared right after.
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
		camera.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);
		byte[] bytes = screenShot.EncodeToPNG();
		string filename = ScreenShotName(resWidth, resHeight);
		System.IO.File.WriteAllBytes(filename, bytes);
		Debug.Log(string.Format("Took screenshot to: {0}", filename));
		camera.enabled = false;
		Debug.Log("찍었냐??찍었냐??찍었냐??찍었냐??찍었냐???");
		// The caller owns the returned sprite and its texture and must destroy both, as LateUpdate
		// does.
		return Sprite.Create(screenShot, new Rect(0, 0, resWidth, resHeight), new Vector2(0.5f, 0.5f));
	}

	private void setCaremaSize(Camera cam, float boxYsize)
	{
		float pixUnit = 1280;
		cam.orthographicSize = boxYsize / pixUnit;
	}

}
