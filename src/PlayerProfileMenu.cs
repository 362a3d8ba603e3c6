/*
 * Lets the player edit the nickname and pick a profile photo from the phone gallery. OnEnable
 * fills the name field, shows the photo held by MyGameManager when the saved PNG exists, and binds
 * the two buttons, which OnDisable unbinds. A picked image is loaded, scaled to 512 pixels high,
 * handed to the game manager and written to the PNG file that OnEnable checks.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfileMenu : MonoBehaviour
{
	private void Awake()
	{
		// MyGameManager must sit on the same GameObject, as the name, photo and save handlers all
		// read it.
		this.myGameMangScript = base.GetComponent<MyGameManager>();
	}

	private void OnEnable()
	{
		this.SavePlayerNameAndPhotoButt.onClick.AddListener(delegate()
		{
			this.SavePlayerName();
		});
		this.EditPlayerNameInpField.text = this.myGameMangScript.PlyerNickName;
		// The file only decides whether the image is shown; the texture shown is the one the game
		// manager already holds.
		if (File.Exists(Application.persistentDataPath + "/playerProfPhoto.png"))
		{
			this.profilePhotoRawImageObj.enabled = true;
			this.profilePhotoRawImageObj.texture = this.myGameMangScript.currProfilePhotoTexture;
		}
		else
		{
			this.profilePhotoRawImageObj.enabled = false;
		}
		this.EditPlayerProfPhotoButt.onClick.AddListener(delegate()
		{
			this.ImportAndShowNewProfilePhotoFromPhone();
		});
	}

	private void OnDisable()
	{
		// OnEnable adds the two listeners again.
		this.SavePlayerNameAndPhotoButt.onClick.RemoveAllListeners();
		this.EditPlayerProfPhotoButt.onClick.RemoveAllListeners();
	}

	private void SavePlayerName()
	{
		this.myGameMangScript.ChangePlayerNick(this.EditPlayerNameInpField.text);
		// The garage's profile panel shows the saved name and photo at once.
		if (CustomizationSceneManager.instance != null)
		{
			CustomizationSceneManager.instance.UpdatePlayerProfileStats();
		}
	}

	public void ImportAndShowNewProfilePhotoFromPhone()
	{
		// 512 caps the size of the picked and loaded image.
		int maxSize = 512;
		MyGalleryYeniController.PickImage(maxSize, delegate(string path)
		{
			Texture2D photoTexture = NativeGallery.LoadImageAtPath(path, maxSize, false, false, false);
			// A failed load logs the path and leaves the current photo as it is.
			if (photoTexture == null)
			{
				Debug.Log("Couldn't load texture from " + path);
				return;
			}
			// Height becomes 512 and width keeps the aspect ratio: a 300 by 400 texture becomes
			// round(300 × 1.28) = 384 by 512.
			TextureScale.Bilinear(photoTexture, (int)Math.Round((double)((float)photoTexture.width * (512f / (float)photoTexture.height))), 512);
			this.myGameMangScript.currProfilePhotoTexture = photoTexture;
			File.WriteAllBytes(Application.persistentDataPath + "/playerProfPhoto.png", photoTexture.EncodeToPNG());
			// The pause menu shows its photo frame once this key is set.
			PlayerPrefs.SetInt("PlayerProfPhoto", 1);
			this.profilePhotoRawImageObj.enabled = true;
			this.profilePhotoRawImageObj.texture = photoTexture;
		});
	}

	[SerializeField]
	private InputField EditPlayerNameInpField;

	[SerializeField]
	private Button SavePlayerNameAndPhotoButt;

	[SerializeField]
	private Button EditPlayerProfPhotoButt;

	[SerializeField]
	private RawImage profilePhotoRawImageObj;

	private MyGameManager myGameMangScript;
}
