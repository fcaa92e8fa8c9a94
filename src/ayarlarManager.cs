/*
 * Loads, shows and saves three per-user settings and sends feedback text, all as form posts keyed
 * by userData.UserID with values passed through aesClass.Sifrele. Awake must run before Start
 * because ayarlariGetir reads UserID from the singleton set there. Fetched values land in the
 * three static bools, which ayarlariKaydet posts back as they stand, so whatever changes them in
 * between decides what is saved. Every request shows gameManager's progressPrefab first and hides
 * it again on each normal exit path, network error included.
 */
using LitJson;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Assets.scripts;

public class ayarlarManager : MonoBehaviour
{
    private facebookLoginData userData;
    /// <summary>
    /// Static, so they are shared by every instance and outlive this component; they keep their
    /// last values if a fetch fails.
    /// </summary>
    public static bool _isAdFiltrele;
    public static bool _isResimGoster;
    public static bool _isAdimiGizle;

    private void Start()
    {
        ayargetir();
    }
    void ayargetir()
    {
        StartCoroutine(ayarlariGetir());
    }
    /// <summary>
    /// Expects a JSON array of objects with three boolean fields; this reply is parsed as plain
    /// JSON, not passed through aesClass.Coz like the save replies.
    /// </summary>
    IEnumerator ayarlariGetir()
    {
        gameManager.instance.progressPrefab.SetActive(true);
        WWWForm wForm = new WWWForm();
        wForm.AddField("JtHwRumQ", aesClass.Sifrele(userData.UserID));

        WWW www = new WWW("http://api.game.example/ayarGetir.ashx", wForm);
        while (!www.isDone && string.IsNullOrEmpty(www.error))
        {
            yield return null;
        }
        if (string.IsNullOrEmpty(www.error))
        {
            // GameObject.Find only returns active objects, so the ayarlar hierarchy must be active
            // when the reply arrives.
            GameObject pnlFacebook = GameObject.Find("ayarlar").transform.FindChild("ayarlarBG").FindChild("pnlAyarlar").FindChild("pnlAyarlarContainer").FindChild("pnlFacebook").gameObject;
            string _getMessage = www.text;
            JsonReader reader = new JsonReader(_getMessage);
            JsonData data = JsonMapper.ToObject(reader);

            // Each element overwrites the statics and the toggles, so with several rows the last
            // one wins; an empty array leaves both untouched.
            for (int i = 0; i < data.Count; i++)
            {
                // Convert.ToBoolean accepts "true" or "false" in any letter case; any other text
                // throws FormatException and the coroutine stops with progressPrefab still shown.
                _isAdFiltrele = System.Convert.ToBoolean(data[i]["isAdFiltrele"].ToString());
                _isResimGoster = System.Convert.ToBoolean(data[i]["isResimGoster"].ToString());
                _isAdimiGizle = System.Convert.ToBoolean(data[i]["isAdimiGizle"].ToString());

                // Each toggle shows exactly one of imgYes and imgNo, matching its bool.
                if (_isAdFiltrele)
                {
                    pnlFacebook.transform.FindChild("adimiFiltrele").FindChild("imgToggle").FindChild("imgYes").gameObject.SetActive(true);
                    pnlFacebook.transform.FindChild("adimiFiltrele").FindChild("imgToggle").FindChild("imgNo").gameObject.SetActive(false);
                }
                else
                {
                    pnlFacebook.transform.FindChild("adimiFiltrele").FindChild("imgToggle").FindChild("imgYes").gameObject.SetActive(false);
                    pnlFacebook.transform.FindChild("adimiFiltrele").FindChild("imgToggle").FindChild("imgNo").gameObject.SetActive(true);
                }

                if (_isResimGoster)
                {
                    pnlFacebook.transform.FindChild("resmimiGoster").FindChild("imgToggle").FindChild("imgYes").gameObject.SetActive(true);
                    pnlFacebook.transform.FindChild("resmimiGoster").FindChild("imgToggle").FindChild("imgNo").gameObject.SetActive(false);
                }
                else
                {
                    pnlFacebook.transform.FindChild("resmimiGoster").FindChild("imgToggle").FindChild("imgYes").gameObject.SetActive(false);
                    pnlFacebook.transform.FindChild("resmimiGoster").FindChild("imgToggle").FindChild("imgNo").gameObject.SetActive(true);
                }

                if (_isAdimiGizle)
                {
                    pnlFacebook.transform.FindChild("adimiGizle").FindChild("imgToggle").FindChild("imgYes").gameObject.SetActive(true);
                    pnlFacebook.transform.FindChild("adimiGizle").FindChild("imgToggle").FindChild("imgNo").gameObject.SetActive(false);
                }
                else
                {
                    pnlFacebook.transform.FindChild("adimiGizle").FindChild("imgToggle").FindChild("imgYes").gameObject.SetActive(false);
                    pnlFacebook.transform.FindChild("adimiGizle").FindChild("imgToggle").FindChild("imgNo").gameObject.SetActive(true);
                }
            }
        }
        // Runs after both success and network error; on error the toggles keep whatever the scene
        // already showed.
        gameManager.instance.progressPrefab.SetActive(false);
    }
    /// <summary>
    /// Sets userData before Start uses it, since Unity calls Awake first on the same object.
    /// </summary>
    private void Awake()
    {
        userData = facebookLoginData.Instance;
    }
    
    public void ayarGonder()
    {
        StartCoroutine(ayarlariKaydet());
    }
    public IEnumerator ayarlariKaydet()
    {
        gameManager.instance.progressPrefab.SetActive(true);
        WWWForm wForm = new WWWForm();
        // bool.ToString gives "True" or "False", and that text is what gets encrypted and posted.
        wForm.AddField("fJEFDXil", aesClass.Sifrele(_isAdFiltrele.ToString()));
        wForm.AddField("tMJcAW8Q", aesClass.Sifrele(_isResimGoster.ToString()));
        wForm.AddField("AvADUF8j", aesClass.Sifrele(_isAdimiGizle.ToString()));
        wForm.AddField("JtHwRumQ", aesClass.Sifrele(userData.UserID));

        WWW www = new WWW("http://api.game.example/ayarKaydet.ashx", wForm);
        while (!www.isDone && string.IsNullOrEmpty(www.error))
        {
            yield return null;
        }
        if (string.IsNullOrEmpty(www.error))
        {
            // The reply is decrypted and compared with one fixed success code; any other text
            // reports failure.
            string _getMessage = aesClass.Coz(www.text);

            if (_getMessage != "grBchLJ4")
            {
                // These lookups start from this object's transform, unlike the fetch, so this
                // component must sit on the object that holds ayarlarBG.
                GameObject _result = transform.FindChild("ayarlarBG").FindChild("pnlAyarlar").FindChild("pnlAyarlarContainer").FindChild("pnlFacebook").FindChild("txtResult").gameObject;
                _result.GetComponent<Text>().text = "Ayarlar kaydedilemedi.";

                gameManager.instance.progressPrefab.SetActive(false);
            }
            else
            {
                GameObject _result = transform.FindChild("ayarlarBG").FindChild("pnlAyarlar").FindChild("pnlAyarlarContainer").FindChild("pnlFacebook").FindChild("txtResult").gameObject;
                _result.GetComponent<Text>().text = "Ayarlar kaydedildi.";

                gameManager.instance.progressPrefab.SetActive(false);
            }
        }
        else
        {
            GameObject _result = transform.FindChild("ayarlarBG").FindChild("pnlAyarlar").FindChild("pnlAyarlarContainer").FindChild("pnlFacebook").FindChild("txtResult").gameObject;
            _result.GetComponent<Text>().text = "Ayarlar kaydedilemedi.";

            gameManager.instance.progressPrefab.SetActive(false);
        }
    }
    public InputField bildirimResult;
    /// <summary>
    /// Called from the UI; the message is read from bildirimResult when the coroutine starts.
    /// </summary>
    public void bildirimGonder()
    {
        StartCoroutine(bildirimKaydet());
    }
    IEnumerator bildirimKaydet()
    {
        gameManager.instance.progressPrefab.SetActive(true);
        // No length or empty check, so an empty message is sent as it is.
        string _mesaj = bildirimResult.text;

        Debug.Log(_mesaj);
        WWWForm wForm = new WWWForm();
        // Reuses the field name fJEFDXil, which the settings save uses for the first toggle, here
        // for the message text.
        wForm.AddField("fJEFDXil", aesClass.Sifrele(_mesaj));
        wForm.AddField("JtHwRumQ", aesClass.Sifrele(userData.UserID));

        WWW www = new WWW("http://api.game.example/feedbackKaydet.ashx", wForm);
        while (!www.isDone && string.IsNullOrEmpty(www.error))
        {
            yield return null;
        }
        if (string.IsNullOrEmpty(www.error))
        {
            // Same success code as the settings save; the result is shown under pnlGeriBildirim
            // instead of pnlFacebook.
            string _getMessage = aesClass.Coz(www.text);

            if (_getMessage != "grBchLJ4")
            {
                GameObject _result = transform.FindChild("ayarlarBG").FindChild("pnlAyarlar").FindChild("pnlAyarlarContainer").FindChild("pnlGeriBildirim").FindChild("txtResult").gameObject;
                _result.GetComponent<Text>().text = "Bildiriminiz Gönderilemedi.";
                gameManager.instance.progressPrefab.SetActive(false);
            }
            else
            {
                GameObject _result = transform.FindChild("ayarlarBG").FindChild("pnlAyarlar").FindChild("pnlAyarlarContainer").FindChild("pnlGeriBildirim").FindChild("txtResult").gameObject;
                _result.GetComponent<Text>().text = "Bildiriminiz Gönderildi.";
                gameManager.instance.progressPrefab.SetActive(false);
            }
        }
        else
        {
            GameObject _result = transform.FindChild("ayarlarBG").FindChild("pnlAyarlar").FindChild("pnlAyarlarContainer").FindChild("pnlGeriBildirim").FindChild("txtResult").gameObject;
            _result.GetComponent<Text>().text = "Bildiriminiz Gönderilemedi.";
            gameManager.instance.progressPrefab.SetActive(false);
        }
    }
}
