/*
 * Keeps the intro music object alive across scene loads and switches it off when the saved sound
 * file decrypts to anything but "sesvar".
 */
using LitJson;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class introMusicScript : MonoBehaviour {
   

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this);

        string _path = Application.persistentDataPath + "/gameData";
        // Without the file the music stays on.
        if (File.Exists(_path + "/KGoESIE6.txt"))
        {
            using (StreamReader sr = new StreamReader(_path + "/KGoESIE6.txt"))
            {
                string result = aesClass.Coz(sr.ReadToEnd());


                if (result != "sesvar")
                {
                    GetComponent<AudioSource>().gameObject.SetActive(false);
                }
            }
        }
	}
}
