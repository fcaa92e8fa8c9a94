/*
 * Keeps the player's game-wide values in static fields that outlive any one manager object. Awake
 * records the live instance and copies the saved user id and platform into facebookLoginData. The
 * purchase coroutine posts an amount encrypted with aesClass and changes score or lives only after
 * the server confirms.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.scripts;

public class gameManager : MonoBehaviour
{
    /// <summary>
    /// Set in each Awake, so the manager that woke last wins.
    /// </summary>
    public static gameManager instance;

    public static int gameSkor;
    public static int gameCan;
    public static int oyunSeviye;
    public static string versusFBName;
    public static string versusFBID;
    public static Sprite versusFBPic;
    public static bool _isVersusResimGosterme;
    public static List<string> meydanSorular = new List<string>();
    public static List<string> meydanOneSignalUserIDList = new List<string>();
    public static bool _isReklamGosterildi;

    public GameObject progressPrefab;
    public GameObject wellcome;
    public GameObject oneNone;
    public GameObject gameMenu;
    public GameObject wellcomeASPrefab;
    public Sprite _resimGosterme;

    void Awake()
    {
        instance = this;

        // E-posta ile girişte kullanıcının kimliği yalnızca userData.xml'de saklanır.
        createUserLoginXML.userLoginData _userLoginData = createUserLoginXML.getUserLoginData();
        facebookLoginData.Instance.UserID = _userLoginData.Id.ToString();
        facebookLoginData.Instance.Platform = _userLoginData.Platform;
    }

    /// <summary>
    /// A coroutine: its body runs only when it is passed to StartCoroutine, and it posts the
    /// amount, the item kind and the user id, each encrypted with aesClass.
    /// </summary>
    public static IEnumerator satinAlinanAltiniKaydetGM(int altin, string madde)
    {
        WWWForm wForm = new WWWForm();
        wForm.AddField("gg8jWE5n", aesClass.Sifrele(altin.ToString()));
        wForm.AddField("MhMtacd3", aesClass.Sifrele(madde));
        wForm.AddField("5ESbXXer", aesClass.Sifrele(facebookLoginData.Instance.UserID));

        WWW www = new WWW("http://quiz.example/altinKaydet.ashx", wForm);

        // Yields one frame at a time until the request finishes or reports an error.
        while (!www.isDone && string.IsNullOrEmpty(www.error))
        {
            yield return null;
        }

        // Only this exact reply credits anything. Example: altin 100 with madde "can" adds 100 to
        // gameCan. A madde other than "altin" or "can" passes the check but changes neither value.
        if (string.IsNullOrEmpty(www.error) && www.text == "9tM2uEom")
        {
            if (madde == "altin")
            {
                gameSkor += altin;
            }
            else if (madde == "can")
            {
                gameCan += altin;
            }
        }
        else
        {
            Debug.Log("Altın Kaydedilemedi");
        }
    }
}
