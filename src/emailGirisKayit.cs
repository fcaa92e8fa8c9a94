/*
 * Drives an email login-or-register screen and a password reset request. baslat and
 * sifremiUnuttumProcedure start coroutines that read the input fields and check the email with a
 * regular expression. They then post the values, each passed through aesClass.Sifrele, as a form
 * and wait frame by frame for the reply. The first ten characters of the reply choose a branch. On
 * the two branches that return an ID, the login file is written through createUserLoginXML and the
 * gameMenu scene is loaded. All feedback goes to txtResult.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using Assets.scripts;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

public class emailGirisKayit : MonoBehaviour
{
    #region MEMBERS

    public InputField txtKullaniciAdi;
    public InputField txtSifre;
    public Text txtResult;

    #endregion

    /// <summary>
    /// Entry point for a UI event. The coroutine runs on this MonoBehaviour and stops if its
    /// GameObject is deactivated or destroyed.
    /// </summary>
    public void baslat()
    {
        StartCoroutine(girisKayit());
    }

    public void sifremiUnuttumProcedure()
    {
        StartCoroutine(sifremiUnuttum());
    }

    public IEnumerator girisKayit()
    {
        string _email = txtKullaniciAdi.text;
        string _pass = txtSifre.text;

        if (this.AlanKontrol(_email,_pass))
        {
            WWWForm _wForm = new WWWForm();
            _wForm.AddField("KobKJZ", aesClass.Sifrele(_email));
            _wForm.AddField("OKPIxU", aesClass.Sifrele(_pass));
            _wForm.AddField("YHHKHP", aesClass.Sifrele("email"));

            WWW www = new WWW("http://quiz-api.example/loginControl.ashx", _wForm);

            // Yields once per frame until the request is done or reports an error.
            while (!www.isDone && string.IsNullOrEmpty(www.error))
            {
                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                txtResult.text = "Upps! Bir sorun var. Lütfen daha sonra dene." + www.error;
            }
            else
            {
                // The reply starts with a ten-character code that selects the case. Substring
                // needs at least ten characters, so a shorter reply throws and ends the coroutine.
                // A code that is not listed leaves txtResult unchanged.
                string _getMessage = www.text.Substring(0, 10);
                string _id = string.Empty;

                switch (_getMessage)
                {
                    case "qkxTM6Gmvi"://ALREADY USED
                        // Removing the code leaves the user ID: the code followed by 42 gives
                        // "42". It is stored as text and later parsed to an int by
                        // getUserLoginData.
                        _id = www.text.Replace("qkxTM6Gmvi", string.Empty);
                        this.xmlOlustur(_email, _pass, "email", _id,string.Empty,string.Empty);
                        // LoadScene takes effect on the next frame, so the message set after it
                        // still reaches this scene's label.
                        oyunaGir();
                        txtResult.text = "Daha önceden kayıtlısınız. Tekrar döndüğünüze sevindik.";
                        break;
                    case "BCr8B7iImY"://BU EMAIL ILE KAYITLI BIRINI BULDUK
                        txtResult.text = "Mail adresin zaten kayıtlı. Lütfen doğru şifreyi gir veya Şifremi unuttum diyerek şifrenin mail adresine gelmesini sağla.";
                        break;
                    case "Hr9ehFHuiM": //BU USER ILK DEFA BIR UYGULMAYA KAYIT OLDU
                        _id = www.text.Replace("Hr9ehFHuiM", string.Empty);
                        this.xmlOlustur(_email, _pass, "email", _id, string.Empty, string.Empty);
                        oyunaGir();
                        txtResult.text = "Aramıza hoş geldiniz. Kaydınız başarıyla oluşturuldu.";
                        break;
                    case "bY27zpxP3w"://BIRSORUN OLDU. KURTARAMADIM.
                        txtResult.text = "Bilgiler gönderilirken bir sorunla karşılaşıldı. Lütfen daha sonra tekra dene.";
                        break;
                }

            }




            
        }

    }
    private bool AlanKontrol(string email,string pass)
    {
        if (email == string.Empty || pass == string.Empty)
        {
            txtResult.text = "Kayıt veya Giriş için Eposta ve Şifre Alanlarını boş bırakmamalısın.";
            return false;
        }

        string patternemail = @"^([0-9a-zA-Z]([-\.\w]*[0-9a-zA-Z\-])*@([0-9a-zA-Z][-\w]*[a-zA-Z]\.)+[a-zA-Z]{2,9})$";
        if (!Regex.IsMatch(email, patternemail))
        {
            txtResult.text = "EPosta adresin doğrulanamadı. Lütfen tekrar dene.";
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs the same checks as AlanKontrol for the reset flow, with only the email required.
    /// </summary>
    private bool AlanKontrolSifre(string email)
    {
        if (email == string.Empty)
        {
            txtResult.text = "Önce yeni şifre gönderilecek ilgili maili yazmalısın.";
            return false;
        }

        string patternemail = @"^([0-9a-zA-Z]([-\.\w]*[0-9a-zA-Z\-])*@([0-9a-zA-Z][-\w]*[a-zA-Z]\.)+[a-zA-Z]{2,9})$";
        if (!Regex.IsMatch(email, patternemail))
        {
            txtResult.text = "EPosta adresin doğrulanamadı. Lütfen tekrar dene.";
            return false;
        }
        return true;
    }

    private void xmlOlustur(string _email, string _pass, string _platform, string _id, string _profileID, string _profileNameLastName)
    {
        // Terms acceptance is always written as the text "false", which getUserLoginData reads as
        // false.
        createUserLoginXML.CreateUserXML(_email, _pass, _platform, _id, _profileID, _profileNameLastName,"false");
    }
    private void oyunaGir()
    {
        SceneManager.LoadScene("gameMenu");
    }

    public IEnumerator sifremiUnuttum()
    {
        string _email = txtKullaniciAdi.text;

        if (this.AlanKontrolSifre(_email))
        {
            WWWForm _wForm = new WWWForm();
            _wForm.AddField("qeyiCBRuOV", aesClass.Sifrele(_email));
            WWW www = new WWW("http://quiz-api.example/sifremiUnuttum.ashx", _wForm);

            while (!www.isDone && string.IsNullOrEmpty(www.error))
            {
                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                txtResult.text = "Upps! Bir sorun var. Lütfen daha sonra dene. \n" + www.error;
            }
            else
            {
                // Uses the same ten-character reply code scheme as girisKayit. All four branches
                // here only set a message, and none writes the file or changes scene.
                string _getMessage = www.text.Substring(0, 10);
                
                switch (_getMessage)
                {
                    case "t8lgkdRqSs":
                        txtResult.text = "Şifren başarıyla oluşturuldu. Mailini kontrol et ve yeni şifrenle yeniden gel.";
                        break;
                    case "fXFRPlmyBW":
                        txtResult.text = "Yeni şifren mail olarak gönderilemedi. Lütfen daha sonra yeniden dene.";
                        break;
                    case "ppdxA0ZB7V":
                        txtResult.text = "Mail adresine veritabanımızda rastlanamadı. Bir acayip iş.";
                        break;
                    case "ERt2Jv6t2V":
                        txtResult.text = "Bilgilerini güncelleyemedik. Lütfen daha sonra yeniden dene.";
                        break;
                }

            }
        }

    }
}
