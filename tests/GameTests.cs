/*
 * Each test opens a game through Game.Open, plays it by clicks and waits, and checks the board,
 * the panels and the counters that Commands.Server keeps. Several tests set those counters first
 * to steer the server's answer.
 */
using System.IO;
using System.Linq;
using Sorula.Example;
using UnityEngine;
using Xunit;
using static Sorula.Tests.Game;
using static Sorula.Tests.Play;

namespace Sorula.Tests
{
    public class GameTests
    {
        [Fact]
        public void OpeningTakesALifeLaysTheTilesAndSpinsTheFirstRow()
        {
            Open("oneNone");
            // Open left 99 lives, and opening a game takes one through hakDus.
            Assert.Equal(98, Commands.Server.Lives[User]);
            // 30 active category tiles are laid, and the first row's five categories all differ
            // and none is empty.
            Assert.Equal(30, Host.Objects.Count(g => g.GetComponent<imgKategori>() != null && g.activeInHierarchy));
            string[] row = Enumerable.Range(0, 5).Select(i => Text("Buton0_" + i + "/txtKategori")).ToArray();
            Assert.Equal(5, row.Distinct().Count());
            Assert.DoesNotContain("", row);

            Load("gameMenu");
            // With no lives left on the server the life charge is refused and the game panel
            // closes again.
            Commands.Server.Lives[User] = 0;
            Do("tikla oneNone SetActive true");
            Until(() => !Active("oneNone"));
        }

        [Fact]
        public void ATileOfTheCurrentRowAsksItsQuestionAgainstTheClock()
        {
            Open("oneNone");
            // Buton1_0 is not in the current row, so after 0.3 seconds no question has opened.
            Do("tikla Buton1_0 OnPointerDown", "bekle 0.3");
            Assert.False(Active("SorulaPanel"));

            Ask(3);
            Assert.Equal(gameContainer.kategoriGetir(Commands.Find("Buton0_3").GetComponent<imgKategori>().kategori), Text("SorulaPanel/butonTasiyici/imgKategori/txtKategori"));
            // Both sides are sorted, so only the set of answers is compared.
            Assert.Equal(Current().Answers.OrderBy(a => a), new[] { "A", "B", "C", "D" }.Select(l => Text("txtYanit" + l)).OrderBy(a => a));
            Host.Run(1.5);
            Assert.True(Commands.Find("progressBarIMG").GetComponent<RectTransform>().sizeDelta.x > 0);
        }

        [Fact]
        public void ARightAnswerMarksTheTileScoresAndOpensTheNextRow()
        {
            Open("oneNone");
            Ask(1);
            string right = Choice(true);
            Answer(true);
            // Choice gives a name such as txtYanitB, whose last letter names the matching button.
            Assert.True(Active("btnYanit" + right.Last() + "/imgDogru"));
            Until(() => Active("yanitDogru"));
            Assert.Contains(Text("yanitDogru/txtTakilmaca"), Assets.scripts.clsTakilmaca.abukDogruBilinenler);

            // Continuing marks the tile right, puts 1 on the score and moves oyunSira to row 1,
            // whose new spin gives five distinct categories.
            Do("tikla gameContainer yanitDogruProgress");
            Assert.True(TileShows(0, 1, "imgDogru"));
            Assert.Equal("1", Text("txtLeftScore"));
            Assert.Equal(1, gameContainer.oyunSira);
            UntilSpun();
            Assert.Equal(5, Enumerable.Range(0, 5).Select(i => Text("Buton1_" + i + "/txtKategori")).Distinct().Count());
        }

        [Fact]
        public void AWrongAnswerOffersASecondChanceThatTwoHitsWin()
        {
            Open("oneNone", chances: 2);
            Ask(0);
            Answer(false);
            Until(() => Active("yanitYanlisSansi"), 5);
            Assert.Equal("1", Text("txtHak"));
            Host.RunFrame();
            // Two taps on the offer win it: the tile is marked right and the next row opens.
            Do("tikla yanitYanlisSansi OnPointerDown", "tikla yanitYanlisSansi OnPointerDown");
            Until(() => !Active("yanitYanlisSansi"), 5);
            Assert.True(TileShows(0, 0, "imgDogru"));
            Assert.Equal(1, gameContainer.oyunSira);

            UntilSpun();
            Ask(0);
            string right = Current().Answers[0];
            Answer(false);
            Until(() => Active("yanitYanlisSansi"), 5);
            Host.RunFrame();
            // With yatikImage moved to x 300 the same two taps lose, which reveals the right
            // answer and a NOTOK mark.
            Commands.Find("yatikImage").transform.position = new Vector3(300f, 0f, 0f);
            Do("tikla yanitYanlisSansi OnPointerDown", "tikla yanitYanlisSansi OnPointerDown");
            Until(() => Active("yanitYanlis"), 5);
            Assert.Equal(right, Text("txtDogruYanit"));
            Assert.True(Commands.Find("solImageNOTOK").activeSelf);
        }

        [Fact]
        public void AWrongAnswerWithNoChanceLeftSavesTheGameAndReturnsToTheMenu()
        {
            Open("oneNone", chances: 0);
            // Old saves are deleted first, so the final empty check speaks of this game alone.
            SavedGames().ToList().ForEach(File.Delete);
            Commands.Server.Scores[User] = 0;
            Ask(2);
            string right = Current().Answers[0];
            Answer(false);
            Until(() => Active("yanitYanlis"), 5);
            Assert.Equal(right, Text("txtDogruYanit"));
            Assert.Equal("Neyse!!! Bir dahaki sefere...", Text("yanitYanlis/txtTakilmaca"));

            // While the save request goes unanswered, continuing shows the error text and no
            // progress prefab stays.
            WithoutServer("oyunKaydet.ashx", () =>
            {
                Do("tikla gameContainer yanitYanlisProgress");
                UntilText("yanitYanlis/txtTakilmaca", "Upps! Bir sorun var. Lütfen daha sonra dene.");
                Assert.False(Active("oneNone/gameContainer/progressPrefab"));
            });

            // The ad flag is cleared so the later check proves that this exit showed an ad.
            gameManager._isReklamGosterildi = false;
            GameObject wrongMark = Commands.Find("Buton0_2/imgYanlis");
            string log = Output.Of(() =>
            {
                Do("tikla gameContainer yanitYanlisProgress");
                Assert.True(wrongMark.activeSelf);
                Until(() => !Active("oneNone"));
            });
            Assert.Contains("geçiş reklamı gösterildi", log);
            Assert.True(gameManager._isReklamGosterildi);
            Assert.Empty(SavedGames());
        }

        [Fact]
        public void ReachingANewLevelShowsItBeforeTheMenu()
        {
            Open("oneNone", chances: 0);
            // With the skip's 1 point the save takes the total from 4 to 5, and Save's level 1 +
            // 5/5 = 2 beats 1 + 4/5 = 1, so the level answer follows.
            Commands.Server.Scores[User] = 4;
            Do("tikla gameContainer birUstSatiraGec");
            UntilSpun();
            Ask(4);
            Answer(false);
            Until(() => Active("yanitYanlis"), 5);
            Do("tikla gameContainer yanitYanlisProgress");
            Until(() => Active("seviyeUp"));
            Assert.Equal("2", Text("seviyeUp/txtSeviye"));
            Do("tikla gameContainer SeviyeAtladinProgress");
            Assert.False(Active("oneNone"));
        }

        [Fact]
        public void RunningOutOfTimeMarksTheRowWrongAndEndsTheGame()
        {
            Open("oneNone");
            // At this difficulty the clock runs out within 15 seconds, which marks every tile of
            // the row wrong before the game closes.
            gameContainer.zorlukSeviyesi = 3;
            Ask(0);
            GameObject[] wrongMarks = Enumerable.Range(0, 5).Select(i => Commands.Find("Buton0_" + i + "/imgYanlis")).ToArray();
            Until(() => !Active("SorulaPanel"), 15);
            Assert.All(wrongMarks, mark => Assert.True(mark.activeSelf));
            Until(() => !Active("oneNone"), 5);
        }
    }
}
