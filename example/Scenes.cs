// The scenes, as the Unity editor would have laid them out: objects under the names and paths the scripts
// look up, the scripts attached with their inspector fields set, panels hidden until opened. Sprites are
// blank and clips silent.
using UnityEngine;
using UnityEngine.UI;

namespace Sorula.Example
{
    /// <summary>
    /// Each private builder lays out one scene for Host, and Register ties a scene name to each
    /// builder. Host.LoadScene clears the old scene, then calls the builder with its building flag
    /// set, so no Awake runs while a builder fills inspector fields. When the builder returns, each
    /// behaviour on an object then active in the hierarchy gets Awake once.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Must run before Host.LoadScene, which looks the name up in its builder table directly: a
        /// name never registered throws KeyNotFoundException. Registering a name twice keeps the
        /// later builder.
        /// </summary>
        public static void Register()
        {
            Host.RegisterScene("login", Login);
            Host.RegisterScene("emailLogin", EmailLogin);
            Host.RegisterScene("gameMenu", GameMenu);
        }

        /// <summary>
        /// The GameObject constructor adds the object to Host.objects, so GameObject.Find can reach
        /// it once it is active in the hierarchy. The parent is set before the active flag. With
        /// active false, the object and everything under it stay out of Awaken and Find until
        /// SetActive(true).
        /// </summary>
        private static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// The Text is the only component Label adds, so a caller that needs it can fetch it back
        /// with GetComponent&lt;Text&gt;().
        /// </summary>
        private static GameObject Label(string name, GameObject parent, string text = "", bool active = true)
        {
            GameObject go = Obj(name, parent, active);
            go.AddComponent<Text>().text = text;
            return go;
        }

        private static GameObject Picture(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent);
            go.AddComponent<Image>();
            return go;
        }

        /// <summary>
        /// A 100 by 100 texture, used whole (rect from 0,0, 100 wide and 100 high) with its pivot
        /// at the centre (0.5, 0.5), for fields that need a Sprite.
        /// </summary>
        private static Sprite Blank()
        {
            return Sprite.Create(new Texture2D(100, 100), new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f));
        }

        private static void Login()
        {
            // The inner Obj("Canvas") runs first, so Login becomes a child of a new Canvas root.
            // waitProgress is assigned before the Login script's Awake, which waits until the
            // builder returns.
            GameObject login = Obj("Login", Obj("Canvas"));
            login.AddComponent<Login>().waitProgress = Label("waitProgress", login, "Lütfen bekleyin...", false);
            GameObject music = Obj("introMusic");
            music.AddComponent<AudioSource>();
            music.AddComponent<introMusicScript>();
        }

        private static void EmailLogin()
        {
            GameObject panel = Obj("emailGirisKayit", Obj("Canvas"));
            // Two fields take InputFields on their own child objects; txtResult takes the Text
            // component that Label added.
            emailGirisKayit script = panel.AddComponent<emailGirisKayit>();
            script.txtKullaniciAdi = Obj("txtKullaniciAdi", panel).AddComponent<InputField>();
            script.txtSifre = Obj("txtSifre", panel).AddComponent<InputField>();
            script.txtResult = Label("txtResult", panel).GetComponent<Text>();
        }

        private static void GameMenu()
        {
            // The gameManager root stays active, so gameManager and IAPManager both get Awake
            // right after the builder returns, when every gm field below has been set.
            GameObject manager = Obj("gameManager");
            gameManager gm = manager.AddComponent<gameManager>();
            manager.AddComponent<IAPManager>();
            gm.gameMenu = Obj("gameMenu");
            Label("txtBaslik", gm.gameMenu, "Sorula");
            gm.wellcome = Obj("wellcome");
            // These two are parentless and inactive but are not passed to Host.MakePrefab, so they
            // stay scene objects that Find skips. Host.Copy copies the active flag, so an
            // Instantiate clone of one also starts inactive.
            gm.progressPrefab = Label("progressPrefab", null, "Lütfen bekleyin...", false);
            gm.wellcomeASPrefab = Label("wellcomeASPrefab", null, "Altın ve Can Satın Al", false);
            gm._resimGosterme = Blank();
            // Settings builds its own root, ayarlar, outside gameMenu and oneNone.
            Settings();
            // Game returns oneNone inactive, so gameContainer and the whole game screen get Awake
            // only once a script activates that root.
            gm.oneNone = Game();
        }

        /// <summary>
        /// Builds name/imgToggle with imgYes and imgNo, both hidden, for example
        /// sesleriCal/imgToggle/imgYes.
        /// </summary>
        private static void Toggle(string name, GameObject parent)
        {
            GameObject toggle = Obj("imgToggle", Obj(name, parent));
            Label("imgYes", toggle, "Evet", false);
            Label("imgNo", toggle, "Hayır", false);
        }

        private static void Settings()
        {
            // ayarlarManager and genelAyarScript get Awake only when ayarlar is first set active;
            // Awaken then also walks down through every child.
            GameObject settings = Obj("ayarlar", null, false);
            ayarlarManager manager = settings.AddComponent<ayarlarManager>();
            settings.AddComponent<genelAyarScript>();
            // Nested calls run inner first, giving
            // ayarlar/ayarlarBG/pnlAyarlar/pnlAyarlarContainer, which then holds the Facebook,
            // general and feedback panels.
            GameObject container = Obj("pnlAyarlarContainer", Obj("pnlAyarlar", Obj("ayarlarBG", settings)));
            GameObject facebook = Obj("pnlFacebook", container);
            Toggle("adimiFiltrele", facebook);
            Toggle("resmimiGoster", facebook);
            Toggle("adimiGizle", facebook);
            // A second txtResult sits under pnlGeriBildirim. FindChild searches only direct
            // children, so the panel it is called on decides which label is found.
            Label("txtResult", facebook);
            Toggle("sesleriCal", Obj("pnlGenelAyarlar", container));
            GameObject feedback = Obj("pnlGeriBildirim", container);
            Label("txtResult", feedback);
            manager.bildirimResult = Obj("bildirimResult", feedback).AddComponent<InputField>();
        }

        private static GameObject Game()
        {
            GameObject oneNone = Obj("oneNone", null, false);
            GameObject header = Obj("header", oneNone);
            // gameContainer gets an AudioSource on the same object. It sits beside the header
            // under the hidden oneNone root.
            GameObject holder = Obj("gameContainer", oneNone);
            holder.AddComponent<AudioSource>();
            gameContainer game = holder.AddComponent<gameContainer>();

            game.EvSahibiResim = Picture("imgLeftUser", header);
            game.versusResim = Picture("imgRightUser", header);
            // Field types differ: the left name and left score take the Text component, while
            // versusAd, versusSkor and the other header fields take the label object itself.
            game.EvSahibiAd = Label("txtLeftUserName", header).GetComponent<Text>();
            game.versusAd = Label("txtLRightUserName", header);
            game.SkorTabelasi = Label("txtLeftScore", header, "0").GetComponent<Text>();
            game.versusSkor = Label("txtRightScore", header);
            game.txtTur = Label("txtTur", header);
            game.txtGenelAltin = Label("txtGenelAltin", header, "0");
            game.txtSeviye = Label("txtSeviye", header);
            game.kolayliklarButonlari = Obj("KolayliklarButonlari", oneNone);
            Obj("Butonlar", oneNone);

            game.kategoriList = Obj("kategoriList", holder);
            game.SorulaPanel = Obj("SorulaPanel", holder, false);
            GameObject buttons = Obj("butonTasiyici", game.SorulaPanel);
            // Four buttons under butonTasiyici. For B this gives btnYanitB holding txtYanitB and
            // the hidden imgDogru and imgYanlis marks. The marks share names across buttons and
            // are told apart only by their parent button.
            foreach (string letter in new[] { "A", "B", "C", "D" })
            {
                GameObject button = Obj("btnYanit" + letter, buttons);
                Label("txtYanit" + letter, button);
                Label("imgDogru", button, "Doğru", false);
                Label("imgYanlis", button, "Yanlış", false);
            }
            Label("txtKategori", Obj("imgKategori", buttons));
            Label("txtSoru", Obj("imgSoruBG", buttons));
            // Another imgDogruYanit is built under yanitYanlis below; with FindChild looking one
            // level down, the parent searched decides which one is meant.
            Obj("imgDogruYanit", game.SorulaPanel, false);
            Obj("imgYanlisYanit", game.SorulaPanel, false);
            game.progressBarIMG = Obj("progressBarIMG", game.SorulaPanel);

            Label("txtTakilmaca", Obj("yanitDogru", holder, false));
            GameObject wrong = Obj("yanitYanlis", holder, false);
            Label("txtTakilmaca", wrong);
            Label("txtDogruYanit", Obj("imgDogruYanit", wrong));
            SecondChance(holder);
            Label("txtBaslik", Obj("kategoriSec", holder, false), "Kategori Seç");
            game.seviyeUp = Obj("seviyeUp", holder, false);
            Label("txtSeviye", game.seviyeUp);
            // This progressPrefab is a child of holder and is a different object from the
            // parentless one given to gameManager above.
            game.altinSatinAlPrefab = Label("altinSatinAlPrefab", holder, "Altın Satın Al", false);
            game.progressPrefab = Label("progressPrefab", holder, "Lütfen bekleyin...", false);
            game.sansPrefab = Obj("sansPrefab", holder, false);
            Label("txtMesaj", game.sansPrefab);
            game.duelloBittiPanel = Obj("duelloBittiPanel", holder, false);
            GameObject result = Obj("imgSonuc", game.duelloBittiPanel);
            Label("txtPuan", result);
            Label("txtYanlisAdedi", result);
            Label("txtDogruAdedi", result);
            Label("txtDuelloAdSoyad", game.duelloBittiPanel);
            game.meydanOkunanlarPic = Blank();

            // Each clip field gets its own empty AudioClip rather than staying null.
            game.au_GeriSayCalinacakSes10 = new AudioClip();
            game.au_GeriSayCalinacakSes20 = new AudioClip();
            game.au_GeriSayCalinacakSes25 = new AudioClip();
            game.ac_dogruYanitSes = new AudioClip();
            game.ac_yanlisYanitSes = new AudioClip();
            game.ac_oyunBitti = new AudioClip();
            game.ac_rulet = new AudioClip();

            // The tile is built parentless with an Image, the imgKategori script, and the three
            // children that imgKategori looks up by FindChild: txtKategori, imgDogru and
            // imgYanlis.
            GameObject tile = Picture("imgKategori", null);
            tile.AddComponent<imgKategori>();
            Label("txtKategori", tile);
            Label("imgDogru", tile, "Doğru", false);
            Label("imgYanlis", tile, "Yanlış", false);
            // The tile is flagged while building is still on. When LoadScene later awakens all
            // objects, its root reports inactive in the hierarchy, so its script gets no Awake.
            // Host.Copy does not copy the flag, so each Instantiate clone, named
            // imgKategori(Clone), is live.
            Host.MakePrefab(tile);
            game.imgKategoriPrefab = tile;
            return oneNone;
        }

        // The second-chance panel: two taps that must stop the moving bars at the centre.
        private static void SecondChance(GameObject holder)
        {
            GameObject panel = Obj("yanitYanlisSansi", holder, false);
            // The panel is hidden, so kisaOyunManager gets Awake only when yanitYanlisSansi is
            // shown.
            kisaOyunManager manager = panel.AddComponent<kisaOyunManager>();
            Label("txtHak", panel);
            // Hit and miss marks for the left and the right tap, all hidden at first.
            Label("solImageOK", panel, "İsabet", false);
            Label("solImageNOTOK", panel, "Iska", false);
            Label("sagImageOK", panel, "İsabet", false);
            Label("sagImageNOTOK", panel, "Iska", false);
            manager.dikImage = Obj("dikImage", panel);
            // Each moving bar carries its own Animator.
            manager.dikImage.AddComponent<Animator>();
            manager.yatikImage = Obj("yatikImage", panel);
            manager.yatikImage.AddComponent<Animator>();
            manager.merkez = Obj("merkez", panel);
        }
    }
}
