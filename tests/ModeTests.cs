/*
 * Plays each game mode through the command interface and checks the screen, the server counters,
 * the log and the saved duel files. An offline game is run from a fixed seed. A duel against one
 * opponent is created, saved and notified, then resumed from its saved key. A challenge is played
 * from a given list of question ids and checked both when it is finished by hand and when it times
 * out. The helpers that open modes and answer questions come from Game and Play.
 */
using System.IO;
using System.Linq;
using Assets.scripts;
using Sorula.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Sorula.Tests.Game;
using static Sorula.Tests.Play;

namespace Sorula.Tests
{
    public class ModeTests
    {
        /// <summary>
        /// Seed for the offline game. Under it, answer A is right on each of the first ten rows and
        /// wrong on the eleventh, as the offline test asserts.
        /// </summary>
        private const int TenRightRows = 14;

        // Signed in as Ali, a new duel against Zeynep (Facebook 8008), with no saved game left over.
        private static void OpenDuelWithZeynep(bool hidePicture)
        {
            SignInWithFacebook("7007", "Ali Veli");
            // Old saves are removed, so later SavedGames().Single() calls see only the file of
            // this duel.
            SavedGames().ToList().ForEach(File.Delete);
            gameManager.versusFBName = "Zeynep Kaya";
            gameManager.versusFBID = "8008";
            gameManager._isVersusResimGosterme = hidePicture;
            Open("versus", chances: 0);
        }

        [Fact]
        public void OfflineGameNeedsNoServerAndEndsOnItsRandomRow()
        {
            Open("internetDown", seed: TenRightRows);
            // The server's lives count is read before play, so the end of the test can show that
            // an offline game leaves it unchanged.
            int lives = Commands.Server.Lives[User];
            Assert.Equal("Meçhul Yabancı", Text("txtLeftUserName"));
            for (int row = 0; row < 10; row++)
            {
                // row % 5 takes the values 0 to 4 in turn, so the ten rows cycle through five
                // positions twice.
                Ask(row % 5);
                // The trailing '?' is trimmed because the list entries are compared without it.
                Assert.Contains(Text("txtSoru").TrimEnd('?'), clsInternetDown.internetDownAbukSorular);
                Do("tikla gameContainer YanitKontrol txtYanitA");
                Assert.True(Active("yanitDogru"));
                Do("tikla gameContainer yanitDogruProgress");
                UntilSpun();
            }
            Ask(0);
            Do("tikla gameContainer YanitKontrol txtYanitA");
            Assert.Equal("Neyse!!! Bir dahaki sefere...", Text("yanitYanlis/txtTakilmaca"));
            Do("tikla gameContainer yanitYanlisProgress");
            Until(() => !Active("oneNone"));
            Assert.Equal(lives, Commands.Server.Lives[User]);
        }

        [Fact]
        public void NewDuelShowsTheOpponentSavesUnderANewKeyAndNotifiesThem()
        {
            // Profile 8008 goes through sign-in before the duel opens. OpenDuelWithZeynep then
            // signs in as 7007.
            SignInWithFacebook("8008", "Zeynep Kaya");
            OpenDuelWithZeynep(false);
            Assert.Equal("Zeynep Kaya", Text("txtLRightUserName"));
            Assert.Equal(100, Commands.Find("imgRightUser").GetComponent<Image>().sprite.texture.width);
            Assert.False(Active("wellcome"));

            Ask(1);
            Answer(false);
            Until(() => Active("yanitYanlis"), 5);
            // The first save attempt fails while versusOyunKaydet.ashx is unreachable. The error
            // text shows, and the same button is pressed again below.
            WithoutServer("versusOyunKaydet.ashx", () =>
            {
                Do("tikla gameContainer yanitYanlisProgress");
                UntilText("yanitYanlis/txtTakilmaca", "Upps! Bir sorun var. Lütfen daha sonra dene.");
            });
            string log = Output.Of(() =>
            {
                Do("tikla gameContainer yanitYanlisProgress");
                Until(() => !Active("oneNone"));
            });
            // The notification is logged only on the successful second save. The test then checks
            // that exactly one file exists and that it holds one element for the single answered
            // question.
            Assert.Contains("[onesignal] bildirim -> " + facebookLoginData.Instance.OneSignalUserID + ": Dülloya hazırmısın?", log);
            Assert.Single(SavedGames());
            Assert.Single(System.Xml.Linq.XDocument.Load(SavedGames().Single()).Root.Elements());
        }

        [Fact]
        public void ResumedDuelRebuildsThePlayedRowsAndKeepsItsKey()
        {
            OpenDuelWithZeynep(true);
            // With hidePicture true, the opponent image must be the exact placeholder sprite
            // instance, not a loaded picture.
            Assert.Same(gameManager.instance._resimGosterme, Commands.Find("imgRightUser").GetComponent<Image>().sprite);
            Ask(3);
            string category = Commands.Find("Buton0_3").GetComponent<imgKategori>().kategori;
            Answer(false);
            Until(() => Active("yanitYanlis"), 5);
            Do("tikla gameContainer yanitYanlisProgress");
            Until(() => !Active("oneNone"));
            // The file name of the only save is the duel key, and it is fed back below to resume
            // the duel.
            string key = Path.GetFileNameWithoutExtension(SavedGames().Single());

            Load("gameMenu");
            gameContainer.gameMode = "versus";
            gameContainer.gameDurum = "devam";
            gameContainer.versusUniqueID = key;
            // Opponent name and Facebook ID are passed through aesClass.Sifrele, while the score
            // stays plain text, because the screen must show decoded "Zeynep Kaya" and "3".
            gameContainer.versusRakipAdSoyad = aesClass.Sifrele("Zeynep Kaya");
            gameContainer.versusRakipPuan = "3";
            gameContainer.versusRakipFacebookID = aesClass.Sifrele("8008");
            Do("tikla oneNone SetActive true");
            UntilSpun();
            Assert.Equal("Zeynep Kaya", Text("txtLRightUserName"));
            Assert.Equal("3", Text("txtRightScore"));
            Assert.True(TileShows(0, 3, "imgYanlis"));
            Assert.Equal(category, Commands.Find("Buton0_3").GetComponent<imgKategori>().kategori);
            Assert.Equal(1, gameContainer.oyunSira);
            // All five tiles in the next row must carry different categories.
            Assert.Equal(5, Enumerable.Range(0, 5).Select(i => Text("Buton1_" + i + "/txtKategori")).Distinct().Count());

            Ask(2);
            string log = Output.Of(() =>
            {
                Do("tikla gameContainer anaMenuyeDon");
                Until(() => !Active("oneNone"));
            });
            Assert.Contains("Ve Kazanan... Belli oldu.", log);
            // Resuming must reuse the same key rather than start a second file. The file now holds
            // two elements, one for each answered question.
            Assert.Equal(key, Path.GetFileNameWithoutExtension(SavedGames().Single()));
            Assert.Equal(2, System.Xml.Linq.XDocument.Load(SavedGames().Single()).Root.Elements().Count());
        }

        [Fact]
        public void ChallengeAsksQuestionsByIdAndReportsTheDuel()
        {
            SignInWithFacebook("7007", "Ali Veli");
            // The ids are asked in list order: 22, 4, then 13, matching the three question texts
            // awaited below.
            gameManager.meydanSorular = new System.Collections.Generic.List<string> { "22", "4", "13" };
            Open("meydan");
            UntilText("txtSoru", "İstanbul hangi yıl fethedildi?");
            Assert.Equal("Tarih", Text("SorulaPanel/butonTasiyici/imgKategori/txtKategori"));
            Host.Run(2);
            Answer(true);
            UntilText("txtSoru", "Türkiye'nin başkenti neresidir?");
            Assert.Equal("1", Text("txtLeftScore"));
            // After 1.1 more seconds, the progress bar must have shrunk below 30 units wide before
            // the second answer is given.
            Host.Run(1.1);
            Assert.True(Commands.Find("progressBarIMG").GetComponent<RectTransform>().sizeDelta.x < 30f);
            Answer(false);
            UntilText("txtSoru", "Bir oktavda kaç nota vardır?");

            Do("tikla gameContainer anaMenuyeDon");
            Until(() => Active("duelloBittiPanel"));
            // The expected values are formatted with N2 in the current culture, so the test holds
            // whatever decimal separator the machine uses.
            Assert.Equal(1.ToString("N2"), Text("txtDogruAdedi"));
            Assert.Equal(1.ToString("N2"), Text("txtYanlisAdedi"));
            Assert.Equal(1.ToString("N2"), Text("txtPuan"));
            Assert.Equal("Ali Veli", Text("txtDuelloAdSoyad"));
            Do("tikla gameContainer meydanTekilSonucTamam");
            Assert.False(Active("oneNone"));
        }

        [Fact]
        public void ChallengeEndsOnceWhenTheTimeRunsOut()
        {
            SignInWithFacebook("7007", "Ali Veli");
            gameManager.meydanSorular = new System.Collections.Generic.List<string> { "22", "4", "13" };
            Open("meydan");
            // The level is set after Open and before the wait, and time is then left to run out
            // with no answer given.
            gameContainer.zorlukSeviyesi = 3;
            int results = Commands.Server.ChallengeResults.Count;
            Until(() => Active("duelloBittiPanel"), 15);
            // One extra second runs after the panel appears. The result count must still be
            // exactly one more than before, so the end is reported once.
            Host.Run(1);
            Assert.Equal(results + 1, Commands.Server.ChallengeResults.Count);
        }
    }
}
