/*
 * Keeps a single instance that survives scene loads and destroys the whole GameObject of any later
 * duplicate. PrepareForCloudLoad reads the CloudSave file from persistent storage, parses it as
 * JSON into a CloudGameFile and passes it to the first MyGameManager found.
 */
using System.IO;
using UnityEngine;

public class MySingletonScript : MonoBehaviour
{
	public static MySingletonScript instance;

	private void Awake()
	{
		if (instance != null)
		{
			Destroy(this.gameObject);

			return;
		}

		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	public void PrepareForCloudLoad()
	{
		StreamReader sr = new StreamReader(Application.persistentDataPath + "/CloudSave"); // Loads the player's save file that was stored in the @CloudManagerScript.cs, in next sections of the code.
		string jsonString = sr.ReadToEnd();
		sr.Close();

		CloudGameFile data = JsonUtility.FromJson<CloudGameFile>(jsonString);

		FindObjectOfType<MyGameManager>().LoadWithCloudSave(data);
	}
}
