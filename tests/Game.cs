/*
 * Helpers set up a game through its static fields and a menu click, then play it by Commands
 * clicks and frame waits. Seeding Unity's Random before a tile click fixes which lucky prize, if
 * any, the click draws.
 */
using System.Linq;
using Assets.scripts;
using Sorula.Example;
using Sorula.Stubs;
using UnityEngine;
using static Sorula.Tests.Play;

namespace Sorula.Tests
{
    // A game opened from the menu as the player would, and the player's moves in it.
    public static class Game
    {
        /// <summary>
        /// Seeds for Unity's Random: with NoPrize a tile click draws no prize, and with
        /// FiveLivesPrize it draws the five-lives prize.
        /// </summary>
        public const int NoPrize = 0, FiveLivesPrize = 35;

        public static string User { get { return facebookLoginData.Instance.UserID; } }

        public static void SignInWithFacebook(string id, string name)
        {
            System.Environment.SetEnvironmentVariable("SORULA_FB_ID", id);
            System.Environment.SetEnvironmentVariable("SORULA_FB_AD", name);
            Load("login");
            // Logging out first drops any earlier session, and once the menu opens SORULA_FB_ID is
            // cleared, so a later stub login answers cancelled.
            Do("tikla Login logOut", "tikla Login FacebookIleDevamEt");
            Until(() => Host.ActiveScene == "gameMenu");
            System.Environment.SetEnvironmentVariable("SORULA_FB_ID", null);
        }

        public static void Open(string mode, int gold = 50, int chances = 3, int seed = NoPrize)
        {
            Load("gameMenu");
            UnityEngine.Random.InitState(seed);
            // 99 lives keep the opening's charge away from zero, and GameTests expects 98 after
            // it.
            Commands.Server.Lives[User] = 99;
            gameContainer.gameMode = mode;
            gameContainer.gameDurum = "new";
            gameContainer.zorlukSeviyesi = 1;
            gameContainer.ikinciSansKalanHak = chances;
            gameManager.gameSkor = gold;
            Do("tikla oneNone SetActive true");
            if (mode != "meydan") UntilSpun();
        }

        // Waits out a spin that has just begun: it counts its 16 turns down, then starts again from 16.
        public static void UntilSpun()
        {
            // dongu is private, so it is read by reflection; the first wait lets a spin still at
            // 16 begin before the second waits for its return.
            System.Reflection.FieldInfo turns = typeof(gameContainer).GetField("dongu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            Until(() => (int)turns.GetValue(gameContainer.instance) < 16);
            Until(() => (int)turns.GetValue(gameContainer.instance) == 16);
        }

        // Clicks a tile of the current row (with no lucky prize drawn) and waits for its question.
        public static void Ask(int column)
        {
            UnityEngine.Random.InitState(NoPrize);
            Do("tikla Buton" + gameContainer.oyunSira + "_" + column + " OnPointerDown");
            Until(() => Active("SorulaPanel"));
        }

        public static Question Current()
        {
            // A trailing ? is trimmed so the shown text matches a question's text, and with no
            // match First throws.
            string text = Text("txtSoru").TrimEnd('?');
            return Commands.Server.Questions.First(q => q.Text == text);
        }

        public static string Choice(bool right)
        {
            Question q = Current();
            // Gives the name of the Text that holds the right answer, or of the first of the
            // others in A to D order.
            return new[] { "txtYanitA", "txtYanitB", "txtYanitC", "txtYanitD" }.First(t => (Text(t) == q.Answers[0]) == right);
        }

        public static void Answer(bool right)
        {
            Do("tikla gameContainer YanitKontrol " + Choice(right));
        }

        public static bool TileShows(int row, int column, string result)
        {
            return Active("Buton" + row + "_" + column + "/" + result);
        }
    }
}
