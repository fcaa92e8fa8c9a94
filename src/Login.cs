/*
 * Drives the login screen. Awake starts the Facebook SDK and OneSignal and keeps waitProgress
 * visible until OneSignal returns its user id, which goes into the shared facebookLoginData
 * singleton. A Facebook login fires two Graph requests at once: the picture reply fills
 * ProfilePicture on its own, while the name reply fills the singleton and starts
 * facebookGirisKayit, which posts values through aesClass.Sifrele, including the stored
 * OneSignalUserID. A success code in the reply leads to writing the login XML and loading the
 * gameMenu scene.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using LitJson;
using System;
using System.Xml.Serialization;
using System.IO;
using UnityEngine.UI;

using Assets.scripts;
using System.Security.Cryptography;

public class Login : MonoBehaviour
{
    public GameObject waitProgress;

    /// <summary>
    /// Taken from facebookLoginData.Instance in Awake; every callback in this class writes into it.
    /// </summary>
    facebookLoginData userData;

    void Awake()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallBack);
        }

        userData = facebookLoginData.Instance;


        // Stays visible until IdsAvailable fires, so the user waits for the OneSignal id that
        // facebookGirisKayit later sends.
        waitProgress.SetActive(true);
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER")
                .HandleNotificationOpened(HandleNotificationOpened)
                .EndInit();

        OneSignal.IdsAvailable(IdsAvailable);
    }

    void Start()
    {
    }

    /// <summary>
    /// Stores the OneSignal id for the registration request, and only then hides the wait overlay.
    /// </summary>
    private void IdsAvailable(string userID, string pushToken)
    {
        userData.OneSignalUserID = userID;
        waitProgress.SetActive(false);
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }

    private void InitCallBack()
    {
        Debug.Log("Facebook Initialized.");
    }

    public void FacebookIleDevamEt()
    {
        if (!FB.IsLoggedIn)
        {
            // Only user_friends is requested; pressing again while already logged in does nothing,
            // so no Graph requests are made.
            FB.LogInWithReadPermissions(new List<string>() { "user_friends" }, LoginCallBack);
        }
    }

    private void LoginCallBack(ILoginResult result)
    {
        if (result.Error == null && !result.Cancelled)
        {
            // The two requests run at the same time and their replies may come back in either
            // order; only the name reply leads on to registration.
            waitProgress.SetActive(true);
            FB.API("me?fields=id,name", HttpMethod.GET, NameCallBack);
            FB.API("me/picture?width=200&height=200", HttpMethod.GET, PictureCallBack);
        }
        else
        {
            Debug.Log("Error during login: " + result.Error);
        }
    }

    void NameCallBack(IGraphResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            // Hides the overlay on error; no later step after a login attempt hides it, including
            // the failure codes in facebookGirisKayit.
            Debug.Log("Error during login: " + result.Error);
            waitProgress.SetActive(false);
            return;
        }
        IDictionary dicty = result.ResultDictionary as Dictionary<string, object>;
        string _name = dicty["name"].ToString();
        string _facebookID = dicty["id"].ToString();

        userData.Platform = "facebook";
        userData.UserName = _name;
        userData.FacebookID = _facebookID;
        StartCoroutine(facebookGirisKayit("facebook", _facebookID, _name));
    }

    void PictureCallBack(IGraphResult result)
    {
        if (result.Texture != null)
        {
            // The sprite spans the whole texture with its pivot in the centre, e.g. a 200×200
            // texture gives a 200×200 rect pivoted at its middle.
            userData.ProfilePicture = Sprite.Create(result.Texture, new Rect(0f, 0f, result.Texture.width, result.Texture.height), new Vector2(0.5f, 0.5f));
        }
    }

    /// <summary>
    /// Posts email, password and a fixed platform value through aesClass.Sifrele and matches the
    /// first ten reply characters against fixed codes; two codes save an email account and enter
    /// the game, the other two do nothing.
    /// </summary>
    public IEnumerator girisKayit(string _email, string _pass, string _platform)
    {
        WWWForm wForm = new WWWForm();
        wForm.AddField("KobKJZ", aesClass.Sifrele(_email));
        wForm.AddField("OKPIxU", aesClass.Sifrele(_pass));
        wForm.AddField("YHHKHP", aesClass.Sifrele("facebook"));

        WWW www = new WWW("http://game.example/loginControl.ashx", wForm);
        while (!www.isDone && string.IsNullOrEmpty(www.error))
        {
            yield return null;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Upps! Bir sorun var. Lütfen daha sonra dene. " + www.error);
        }
        else
        {
            // A reply shorter than ten characters makes Substring throw, which ends the coroutine.
            string _getMessage = www.text.Substring(0, 10);
            string _id = string.Empty;

            switch (_getMessage)
            {
                case "qkxTM6Gmvi":
                    // Replace strips every occurrence of the code, so a reply of qkxTM6Gmvi42
                    // leaves the id 42.
                    _id = www.text.Replace("qkxTM6Gmvi", string.Empty);
                    xmlOlustur(_email, _pass, "email", _id, string.Empty, string.Empty);
                    oyunaGir();
                    break;
                case "BCr8B7iImY":
                    break;
                case "Hr9ehFHuiM":
                    _id = www.text.Replace("Hr9ehFHuiM", string.Empty);
                    xmlOlustur(_email, _pass, "email", _id, string.Empty, string.Empty);
                    oyunaGir();
                    break;
                case "bY27zpxP3w":
                    break;
            }
        }
    }

    /// <summary>
    /// Registers or logs in a Facebook account; userData.UserID is set only on the two success
    /// codes, before the scene load.
    /// </summary>
    public IEnumerator facebookGirisKayit(string _platform, string _profileID, string _profileNameLastName)
    {
        WWWForm wForm = new WWWForm();
        wForm.AddField("YHHKHP", aesClass.Sifrele("facebook"));
        wForm.AddField("hnYeLQzkEI", aesClass.Sifrele(_profileID));
        wForm.AddField("KssCIAzhLd", aesClass.Sifrele(_profileNameLastName));
        wForm.AddField("Pi4Y9aNy", aesClass.Sifrele(userData.OneSignalUserID));

        WWW www = new WWW("http://api.game.example/createFBA.ashx", wForm);
        while (!www.isDone && string.IsNullOrEmpty(www.error))
        {
            yield return null;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Upps! Bir sorun var. Lütfen daha sonra dene.");
            Debug.Log(www.error);
        }
        else
        {
            string _getMessage = www.text.Substring(0, 10);
            string _id = string.Empty;

            // Uses the same ten-character codes as girisKayit; a code matching no case falls
            // through silently.
            switch (_getMessage)
            {
                case "qkxTM6Gmvi":
                    _id = www.text.Replace("qkxTM6Gmvi", string.Empty);
                    xmlOlustur(string.Empty, string.Empty, "facebook", _id, _profileID, _profileNameLastName);
                    userData.UserID = _id;
                    oyunaGir();
                    Debug.Log("Daha önceden kayıtlısınız. Tekrar döndüğünüze sevindik.");
                    break;
                case "BCr8B7iImY":
                    Debug.Log("Mail adresin zaten kayıtlı. Lütfen doğru şifreyi gir veya Şifremi unuttum diyerek şifrenin mail adresine gelmesini sağla.");
                    break;
                case "Hr9ehFHuiM":
                    _id = www.text.Replace("Hr9ehFHuiM", string.Empty);
                    xmlOlustur(string.Empty, string.Empty, "facebook", _id, _profileID, _profileNameLastName);
                    userData.UserID = _id;
                    oyunaGir();
                    Debug.Log("Aramıza hoş geldiniz. Kaydınız başarıyla oluşturuldu.");
                    break;
                case "bY27zpxP3w":
                    Debug.Log("Bilgiler gönderilirken bir sorunla karşılaşıldı. Lütfen daha sonra tekra dene.");
                    break;
            }
        }
    }

    void oyunaGir()
    {
        // A single-mode load unloads this scene, so anything needed later must already be in the
        // singleton or the XML.
        SceneManager.LoadScene("gameMenu");
    }

    void xmlOlustur(string _email, string _pass, string _platform, string _id, string _profileID, string _profileNameLastName)
    {
        // Email logins pass empty profile fields and Facebook logins pass empty email and
        // password, so one call covers both.
        createUserLoginXML.CreateUserXML(_email, _pass, _platform, _id, _profileID, _profileNameLastName, "false");
    }

    public void epostaIleDevamEt()
    {
        SceneManager.LoadScene("emailLogin");
    }

    public void logOut()
    {
        // Ends only the Facebook session; the singleton and the saved XML stay as they were.
        FB.LogOut();
    }
}
