/*
 * Tests the login and game-menu scenes by loading them, issuing text commands through Play, and
 * checking the shared static game objects, the saved files under DataPath and the log output. The
 * sound choice is written to a file before login loads. The Facebook profile comes from
 * environment variables that are set before login loads. The tests also cover settings and
 * feedback sends with each server endpoint reachable or unreachable, and purchases with payment
 * off and on. State carries over between loads, so each test sets what it depends on first.
 */
using System;
using System.IO;
using System.Xml;
using Assets.scripts;
using Facebook.Unity;
using Sorula.Example;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Sorula.Tests.Play;

namespace Sorula.Tests
{
    public class MenuTests
    {
        private static void SaveSound(string choice)
        {
            // The folder must exist first, because File.WriteAllText does not create missing
            // directories.
            Directory.CreateDirectory(Path.Combine(DataPath, "gameData"));
            File.WriteAllText(Path.Combine(DataPath, "gameData", "KGoESIE6.txt"), aesClass.Sifrele(choice));
        }

        // The newest: the music of earlier loads is kept (DontDestroyOnLoad).
        private static GameObject Music()
        {
            return System.Linq.Enumerable.Last(Host.Objects, g => g.name == "introMusic");
        }

        [Fact]
        public void LoginStartsTheServicesAndTheMusicFollowsTheSavedSoundChoice()
        {
            // The choice goes to disk before the scene loads, so login has it to read when it
            // starts.
            SaveSound("sesvar");
            Load("login");
            Assert.True(FB.IsInitialized);
            Assert.False(string.IsNullOrEmpty(facebookLoginData.Instance.OneSignalUserID));
            Assert.False(Commands.Find("waitProgress").activeSelf);
            Assert.True(Music().activeSelf);

            // Reloading login creates a second introMusic object, so Music() checks the newest
            // one, not the one kept from the first load.
            SaveSound("sesyok");
            Load("login");
            Assert.False(Music().activeSelf);
            Load("gameMenu");
            Do("tikla ayarlar SetActive true", "bekle 0.1");
            Assert.True(Active("sesleriCal/imgToggle/imgNo"));
            Assert.False(Active("sesleriCal/imgToggle/imgYes"));
            // The file is deleted so the sound choice does not carry into other tests that share
            // DataPath.
            File.Delete(Path.Combine(DataPath, "gameData", "KGoESIE6.txt"));
        }

        [Fact]
        public void FacebookSignInRegistersTheProfileAndOpensTheMenu()
        {
            // Both variables are set before login loads, and the ID and name asserted below are
            // these same values.
            Environment.SetEnvironmentVariable("SORULA_FB_ID", "7007");
            Environment.SetEnvironmentVariable("SORULA_FB_AD", "Ali Veli");
            Load("login");
            Do("tikla Login logOut", "tikla Login FacebookIleDevamEt");
            Until(() => Host.ActiveScene == "gameMenu");
            XmlDocument saved = new XmlDocument();
            // The saved sign-in file is read back so its platform and id can be compared with the
            // live facebookLoginData.
            saved.Load(Path.Combine(DataPath, "gameData", "userData.xml"));
            Assert.Equal("facebook", saved.SelectSingleNode("user/platform").InnerText);
            Assert.Equal("7007", facebookLoginData.Instance.FacebookID);
            Assert.Equal("Ali Veli", facebookLoginData.Instance.UserName);
            Assert.Equal(200, facebookLoginData.Instance.ProfilePicture.texture.width);
            Assert.Equal(saved.SelectSingleNode("user/id").InnerText, facebookLoginData.Instance.UserID);

            // Setting the variable to null removes it for the process, so the second sign-in runs
            // with no ID and must take the error path.
            Environment.SetEnvironmentVariable("SORULA_FB_ID", null);
            Load("login");
            Do("tikla Login logOut");
            string log = Output.Of(() => Do("tikla Login FacebookIleDevamEt", "bekle 0.2"));
            Assert.Contains("Error during login", log);
            Assert.Equal("login", Host.ActiveScene);
            Assert.False(Commands.Find("waitProgress").activeSelf);
            Do("tikla Login epostaIleDevamEt");
            Assert.Equal("emailLogin", Host.ActiveScene);
        }

        [Fact]
        public void SettingsLoadSaveAndFeedback()
        {
            Load("gameMenu");
            Do("tikla ayarlar SetActive true");
            Until(() => Active("adimiGizle/imgToggle/imgNo"));
            Assert.True(Active("resmimiGoster/imgToggle/imgYes"));
            Assert.False(gameManager.instance.progressPrefab.activeSelf);
            // The two WithoutServer calls are nested, so both endpoints fail at the same time and
            // the progress prefab must be hidden again after both failures.
            WithoutServer("ayarKaydet.ashx", () => WithoutServer("feedbackKaydet.ashx", () =>
            {
                Do("tikla ayarlar ayarGonder", "tikla ayarlar bildirimGonder");
                UntilText("pnlFacebook/txtResult", "Ayarlar kaydedilemedi.");
                UntilText("pnlGeriBildirim/txtResult", "Bildiriminiz Gönderilemedi.");
                Assert.False(gameManager.instance.progressPrefab.activeSelf);
            }));

            // The field is set directly before sending, so the reload that follows shows whether
            // the saved value comes back from the server.
            Do("ata ayarlarManager._isAdimiGizle true", "tikla ayarlar ayarGonder");
            UntilText("pnlFacebook/txtResult", "Ayarlar kaydedildi.");
            Load("gameMenu");
            Do("tikla ayarlar SetActive true");
            Until(() => Active("adimiGizle/imgToggle/imgYes"));
            Assert.False(Active("adimiGizle/imgToggle/imgNo"));

            Do("yaz bildirimResult Soru ekleyin lütfen", "tikla ayarlar bildirimGonder");
            UntilText("pnlGeriBildirim/txtResult", "Bildiriminiz Gönderildi.");
            // The typed text must reach the server's Feedback record, not only produce the success
            // message.
            Assert.Contains("Soru ekleyin lütfen", Commands.Server.Feedback);
        }

        [Fact]
        public void PurchasesGiveGoldOrLivesOnlyWhenPaid()
        {
            Load("gameMenu");
            // Static score and lives stay set across scene loads. The paid case below expects 10 +
            // 100 = 110 gold and 0 + 5 = 5 lives.
            gameManager.gameSkor = 10;
            gameManager.gameCan = 0;
            // With PayForTest not yet switched on, the purchase fails and the score must stay at
            // 10.
            string log = Output.Of(() => Do("tikla gameManager sorula50AltinAl", "bekle 0.2"));
            Assert.Contains("OnPurchaseFailed", log);
            Assert.Equal(10, gameManager.gameSkor);

            Load("gameMenu");
            UnityPurchasing.PayForTest(true);
            try
            {
                Do("tikla gameManager sorula100AltinAl", "tikla gameManager sorula5CanAl");
                Until(() => gameManager.gameSkor == 110 && gameManager.gameCan == 5);
            }
            finally
            {
                // Payment is switched off in finally, so paid purchases never leak into later
                // tests, even when the wait times out.
                UnityPurchasing.PayForTest(false);
            }
        }
    }
}
