using LitJson;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class introMusicScript : MonoBehaviour {
   

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this);

        string s = Application.persistentDataPath + "/gameData";
        if (File.Exists(s + "/KGoESIE6.txt"))
        {
            using (StreamReader sw = new StreamReader(s + "/KGoESIE6.txt"))
            {
                string result = aesClass.Coz(sw.ReadToEnd());


                if (result != "sesvar")
                {
                    GetComponent<AudioSource>().gameObject.SetActive(false);
                }
            }
        }
	}
}
