/*
 * Tests of the paid helpers in a question and on a row, of the shop that opens when gold is short,
 * and of the lucky prizes, mostly judged by the gold left in gameManager.gameSkor.
 */
using System.Linq;
using Sorula.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Sorula.Tests.Game;
using static Sorula.Tests.Play;

namespace Sorula.Tests
{
    public class JokerTests
    {
        private static bool TurnedAway(string letter)
        {
            return Commands.Find("btnYanit" + letter).transform.rotation.y == 0.7071068f;
        }

        [Fact]
        public void QuestionJokersAreChargedAndDoTheirPart()
        {
            // Starting from 30 gold, removing two answers costs 3 (27), a new question 3 more
            // (24), and stopping time and the double chance 5 together (19).
            Open("oneNone", gold: 30);
            Ask(0);
            Do("tikla gameContainer ikiYanitEle");
            // Substring(8) drops the txtYanit prefix and leaves the letter.
            string right = Choice(true).Substring(8);
            Assert.Equal(2, new[] { "A", "B", "C", "D" }.Count(TurnedAway));
            Assert.False(TurnedAway(right));
            Assert.Equal("27", Text("txtGenelAltin"));

            Do("tikla gameContainer yeniSoru");
            // The new question comes with no answer turned away.
            Until(() => !new[] { "A", "B", "C", "D" }.Any(TurnedAway));
            Assert.Equal(24, gameManager.gameSkor);

            Do("tikla gameContainer zamaniDurdur 2");
            Host.Run(1.5);
            // A width of 0 after 1.5 seconds shows that the bar did not move while time was
            // stopped.
            Assert.Equal(0f, Commands.Find("progressBarIMG").GetComponent<RectTransform>().sizeDelta.x);

            Do("tikla gameContainer cifteSans");
            string wrong = Choice(false);
            Answer(false);
            // The double chance colors the wrong pick red and keeps the panel open for a second
            // try.
            Assert.Equal(Color.red.r, Commands.Find(wrong).GetComponent<Text>().color.r);
            Assert.True(Active("SorulaPanel"));
            Answer(true);
            Until(() => Active("yanitDogru"), 5);
            Assert.Equal(19, gameManager.gameSkor);
        }

        [Fact]
        public void RowJokersSkipChooseAndRespin()
        {
            Open("oneNone", gold: 30);
            // Skipping marks all five tiles of row 0 right, scores 1 and opens row 1, and the skip
            // and the chosen category together take 30 gold to 17.
            Do("tikla gameContainer birUstSatiraGec");
            Assert.All(Enumerable.Range(0, 5), i => Assert.True(TileShows(0, i, "imgDogru")));
            Assert.Equal(1, gameContainer.oyunSira);
            Assert.Equal("1", Text("txtLeftScore"));
            UntilSpun();

            Do("tikla gameContainer KategoriSectir");
            Assert.True(Active("kategoriSec"));
            // Giving up closes the choice, and choosing Tarih afterwards asks a Tarih question and
            // writes Tarih on Buton1_2.
            Do("tikla gameContainer vazgectimKaderimeRaziyim");
            Assert.False(Active("kategoriSec"));
            Do("tikla gameContainer KategoriSectir", "tikla gameContainer secilenKategoriSoruGetir Tarih");
            Until(() => Active("SorulaPanel"));
            Assert.Equal("Tarih", Current().Category);
            Assert.Equal("Tarih", Text("Buton1_2/txtKategori"));
            Assert.Equal(17, gameManager.gameSkor);

            Do("tikla gameContainer KategorileriKaristirButonu");
            // Shuffling the categories costs 4.
            Assert.Equal(13, gameManager.gameSkor);
        }

        [Fact]
        public void TooLittleGoldOpensTheShopInstead()
        {
            Open("oneNone", gold: 3);
            Ask(0);
            Do("tikla gameContainer ikiYanitEle");
            Assert.True(Active("wellcomeASPrefab"));
            // With 3 gold the helper is not bought: the shop opens in place of the game and gold
            // stays 3.
            Assert.False(Active("oneNone"));
            Assert.Equal(3, gameManager.gameSkor);
        }

        [Fact]
        public void LuckyPrizesAreShownAndGranted()
        {
            Open("oneNone", gold: 20);
            gameManager.gameCan = 0;
            int lives = Commands.Server.Lives[User];
            // Seed FiveLivesPrize makes this click draw the five-lives prize, which is added both
            // locally and on the server.
            UnityEngine.Random.InitState(FiveLivesPrize);
            Do("tikla Buton0_3 OnPointerDown");
            Assert.Equal("+5 Can\nKazandın!!!", Text("sansPrefab/txtMesaj"));
            Until(() => gameManager.gameCan == 5);
            Assert.Equal(lives + 5, Commands.Server.Lives[User]);
            Do("tikla gameContainer sansDevam");
            Until(() => Active("SorulaPanel"));
            Assert.False(Active("sansPrefab"));
            Assert.Equal(gameContainer.kategoriGetir(Commands.Find("Buton0_3").GetComponent<imgKategori>().kategori), Text("SorulaPanel/butonTasiyici/imgKategori/txtKategori"));

            // The 100-gold prize takes 20 to 120, and buying 10 gold and 2 lives then gives 130
            // and 7.
            gameContainer.SansliKerata("100", "Spor", 1);
            Until(() => gameManager.gameSkor == 120);
            Assert.Equal("120", Text("txtGenelAltin"));
            Do("tikla gameContainer altinSatinAlGM 10", "tikla gameContainer canSatinAl 2");
            Until(() => gameManager.gameSkor == 130 && gameManager.gameCan == 7);

            gameContainer.SansliKerata("kategorisec", "Spor", 1);
            Assert.True(Active("kategoriSec"));
            Do("tikla gameContainer vazgectimKaderimeRaziyim");
            int gold = gameManager.gameSkor;
            // The row-skip prize marks the tile right without charging gold.
            gameContainer.SansliKerata("satirgec", "Spor", 1);
            Do("tikla gameContainer sansDevam");
            Assert.True(TileShows(0, 0, "imgDogru"));
            Assert.Equal(gold, gameManager.gameSkor);

            UntilSpun();
            gameContainer.SansliKerata("kategorisec", "Spor", 1);
            // A category chosen through the prize is free, unlike the paid choice.
            Do("tikla gameContainer sansDevam", "tikla gameContainer secilenKategoriSoruGetir Tarih");
            Until(() => Current().Category == "Tarih");
            Assert.Equal(gold, gameManager.gameSkor);
        }
    }
}
