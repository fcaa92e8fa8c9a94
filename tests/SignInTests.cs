/*
 * Tests email sign-in in the emailLogin scene by typing into fields, pressing the form's actions
 * and waiting on the result text or the scene change. Registration, a sign-in with the wrong
 * password and a sign-in with the right one are run in turn. Input checks must answer before any
 * scene change. The forgotten-password action must know only addresses that have been registered.
 */
using System.IO;
using System.Xml;
using Assets.scripts;
using UnityEngine;
using Xunit;
using static Sorula.Tests.Play;

namespace Sorula.Tests
{
    public class SignInTests
    {
        [Fact]
        public void EmailRegistersThenSignsInWithItsOwnPasswordOnly()
        {
            Load("emailLogin");
            Do("yaz txtKullaniciAdi kayit@ornek.com", "yaz txtSifre gizli1", "tikla emailGirisKayit baslat");
            Until(() => Host.ActiveScene == "gameMenu");
            XmlDocument saved = new XmlDocument();
            saved.Load(Path.Combine(DataPath, "gameData", "userData.xml"));
            Assert.Equal("email", saved.SelectSingleNode("user/platform").InnerText);
            // The saved password node must be empty.
            Assert.Equal(string.Empty, saved.SelectSingleNode("user/pass").InnerText);
            string id = saved.SelectSingleNode("user/id").InnerText;
            // The id is kept so that the later sign-in can be shown to return the same user.
            Assert.Equal(id, facebookLoginData.Instance.UserID);

            Load("emailLogin");
            Do("yaz txtKullaniciAdi kayit@ornek.com", "yaz txtSifre baska", "tikla emailGirisKayit baslat");
            // StartsWith is used because the message may go on past this opening.
            Until(() => Text("txtResult").StartsWith("Mail adresin zaten kayıtlı."));

            Do("yaz txtSifre gizli1", "tikla emailGirisKayit baslat");
            Until(() => Host.ActiveScene == "gameMenu");
            Assert.Equal(id, facebookLoginData.Instance.UserID);
        }

        [Fact]
        public void EmailFieldsAreCheckedBeforeAnythingIsSent()
        {
            Load("emailLogin");
            Do("yaz txtKullaniciAdi bos@ornek.com", "tikla emailGirisKayit baslat");
            Assert.Equal("Kayıt veya Giriş için Eposta ve Şifre Alanlarını boş bırakmamalısın.", Text("txtResult"));
            // The address here has no part after its last dot.
            Do("yaz txtKullaniciAdi bos@ornek", "yaz txtSifre gizli", "tikla emailGirisKayit baslat");
            Assert.Equal("EPosta adresin doğrulanamadı. Lütfen tekrar dene.", Text("txtResult"));
            // A bare field name with no text follows the yaz command. The forgotten-password
            // action then reports the missing address.
            Do("yaz txtKullaniciAdi", "tikla emailGirisKayit sifremiUnuttumProcedure");
            Assert.Equal("Önce yeni şifre gönderilecek ilgili maili yazmalısın.", Text("txtResult"));
            // Letting 0.3 seconds pass shows that none of the rejected attempts changed the scene
            // later.
            Host.Run(0.3);
            Assert.Equal("emailLogin", Host.ActiveScene);
        }

        [Fact]
        public void ForgottenPasswordKnowsOnlyRegisteredAddresses()
        {
            Load("emailLogin");
            Do("yaz txtKullaniciAdi unutkan@ornek.com", "tikla emailGirisKayit sifremiUnuttumProcedure");
            UntilText("txtResult", "Mail adresine veritabanımızda rastlanamadı. Bir acayip iş.");

            // The same address is registered here, so the second forgotten-password request finds
            // it.
            Do("yaz txtSifre gizli", "tikla emailGirisKayit baslat");
            Until(() => Host.ActiveScene == "gameMenu");
            Load("emailLogin");
            Do("yaz txtKullaniciAdi unutkan@ornek.com", "tikla emailGirisKayit sifremiUnuttumProcedure");
            UntilText("txtResult", "Şifren başarıyla oluşturuldu. Mailini kontrol et ve yeni şifrenle yeniden gel.");
        }
    }
}
