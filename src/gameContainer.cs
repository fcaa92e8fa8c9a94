/*
 * Runs one quiz game: a grid of five category cells per row, where each row is filled by a short
 * roulette and the player answers the question behind a chosen cell. Static fields hold the mode
 * and match settings, and `instance` lets the static coroutines reach the live component.
 * `gameMode` picks one of four flows: an offline mode with made-up questions, a solo mode, a
 * versus mode that can resume from a saved XML file, or a 20-question meydan contest. Questions
 * come from server handlers as '•'-separated replies whose fourth field is the right answer, and a
 * repeating `geriSay` tick fills the progress bar until the player answers or time runs out. In
 * solo and versus, results pass through `yanitDogruProgress` or `yanitYanlisProgress` into
 * `gdList`, and then into an XML save and a save request.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Assets.scripts;
using Facebook.Unity;

public class gameContainer : MonoBehaviour {
    /// <summary>
    /// Set in Awake. Static members such as SoruSor, SansliKerata and the save coroutines use it to
    /// find scene objects and start coroutines, so they only work after this component has woken.
    /// </summary>
    public static gameContainer instance;

    /// <summary>
    /// Chooses the flow in Start, SoruSor, YanitKontrol and the save path. The values compared are
    /// "oneNone", "versus", "meydan" and "internetDown". This class reads it but never assigns it.
    /// </summary>
    public static string gameMode = "oneNone";
    /// <summary>
    /// In versus, "new" builds a fresh board and sends the opponent id through Sifrele. Any other
    /// value resumes from the saved XML file and sends versusRakipFacebookID as it is held.
    /// </summary>
    public static string gameDurum = "new";
    public static int tur = 1;
    public static int oynanacakTurSayisi = 1;

    /// <summary>
    /// Save records, five per finished row (one per column), built by gameDataOlustur and passed to
    /// gameDataXMLKaydet. After a failed versus save, dbVersusOyunKaydet removes the last five so a
    /// later save does not carry that row twice.
    /// </summary>
    List<clsGameDataProgressXML.xmlSablon> gdList;

    //SORULAR
    public GameObject imgKategoriPrefab;
    /// <summary>
    /// Parent of every grid cell. It is moved down 263 units per added row, which scrolls the
    /// board.
    /// </summary>
    public GameObject kategoriList;
    /// <summary>
    /// Index of the current row. Cells are named "Buton{oyunSira}_{column}". It rises by one per
    /// cleared row and is sent as progress when saving.
    /// </summary>
    public static int oyunSira;
    /// <summary>
    /// Column of the cell whose question is open. yanitDogruProgress and yanitYanlisProgress
    /// combine it with oyunSira to find the cell to mark, and yeniSoru asks again for the same
    /// column.
    /// </summary>
    public static int sutunSira;
    public static int soruID;

    public static int userID;
    /// <summary>
    /// Score for this game, shown on SkorTabelasi. A right answer adds zorlukSeviyesi, a skipped
    /// row adds 1, and a resumed versus game starts from versusDevamSkor.
    /// </summary>
    private int Skor = 0;
    /// <summary>
    /// Row threshold for offline mode: answers count as right while oyunSira is below it. Start
    /// draws it with Random.Range(10, 15), whose int upper bound is exclusive, so the value is 10
    /// to 14.
    /// </summary>
    private int internetDownYanlis;
    /// <summary>
    /// Gold paid for power-ups during this game. ozellikSatinAl adds to it, and every save sends
    /// it.
    /// </summary>
    private int _oyundaHarcananAltin = 0;

    public GameObject SorulaPanel;
    public GameObject progressBarIMG;
    public GameObject kolayliklarButonlari;
    public Text SkorTabelasi;

    //OYUNU AÇAN KİŞİ
    public Text EvSahibiAd;
    public GameObject EvSahibiResim;

    //RAKİP ÖZEL
    public GameObject versusSkor;
    public GameObject versusAd;
    public GameObject versusResim;
    /// <summary>
    /// Score carried into a versus game. A new game shows it next to the opponent, and a resumed
    /// game copies it into Skor.
    /// </summary>
    public static int versusDevamSkor = 0;
    public static Sprite versusRakipFBPic;

    public GameObject txtGenelAltin;
    public GameObject txtSeviye;
    public GameObject seviyeUp;

    public GameObject altinSatinAlPrefab;
    public GameObject progressPrefab;
    public GameObject txtTur;
    public GameObject sansPrefab;

    /// <summary>
    /// True while an answer is being judged or the roulette runs. YanitKontrol ignores clicks while
    /// it is set, and each geriSay tick resets the countdown to zero instead of advancing it.
    /// </summary>
    private bool isYanitVerildi = false;
    /// <summary>
    /// True while the roulette runs and after a save has gone through. It blocks a second roulette,
    /// row skipping, the category picker and stopping the time.
    /// </summary>
    private bool ozellikButonlarinaBasildimi = false;

    /// <summary>
    /// Question for offline, solo and versus play. It is static because SoruSor, which fills it, is
    /// static.
    /// </summary>
    private static clsSorular soruClass;
    /// <summary>
    /// Keeps ikiYanitEle to one use per question. YanitKontrol clears it on each answer.
    /// </summary>
    private bool ikiYanitElendimi;
    private bool cifteSansVerildimi;
    /// <summary>
    /// Answer field 3 exactly as received, before Coz. An answer is checked by passing a button's
    /// text through Sifrele and comparing the result with this value. It is decoded with Coz only
    /// to show the right answer after a miss.
    /// </summary>
    static private string sifreliDogruYanit = string.Empty;
    /// <summary>
    /// Counts extra wrong picks allowed by cifteSans. Once it reaches 1, the next miss ends the
    /// question.
    /// </summary>
    private int cifteSansYanitSayisi;
    private facebookLoginData userData;
    /// <summary>
    /// Category of the open question. yeniSoru uses it to ask another question in the same
    /// category.
    /// </summary>
    private static string anlikKategori = string.Empty;

    /// <summary>
    /// Pending bonus from SansliKerata, read by sansDevam. It holds either a category with its
    /// column index, or "kategorisec" or "satirgec" with index -1, which make the next category
    /// choice or row skip free.
    /// </summary>
    private string sansKategori;
    private int sansGridPosition;
    /// <summary>
    /// Save key of a resumed versus game. It names the XML file that oyunKaldigiYerden loads.
    /// </summary>
    public static string versusUniqueID = string.Empty;
    public static string versusRakipPuan = string.Empty;
    public static string versusRakipAdSoyad = string.Empty;
    public static string versusRakipFacebookID = string.Empty;
    public static string versusOyuncuMode = "normal";

    /// <summary>
    /// Checked as 1, 2 or anything else. A higher value gives a faster tick (0.25 s, 0.2 s, 0.1 s)
    /// and more points per right answer.
    /// </summary>
    public static int zorlukSeviyesi = 1;
    /// <summary>
    /// Second chances left after a wrong answer. It is static, and this class only decrements it,
    /// so the value carries across scene loads.
    /// </summary>
    public static int ikinciSansKalanHak = 3;
    public Sprite meydanOkunanlarPic;

    /// <summary>
    /// Index into gameManager.meydanSorular for the next contest question. The contest ends when it
    /// reaches 20.
    /// </summary>
    private int _meydanSoruSira = 0;
    private static clsMeydanSoruClass meydanSoruClass;
    /// <summary>
    /// Contest tallies. They are static, so meydanTekilSonucTamam zeroes them, because static
    /// values outlive a scene load.
    /// </summary>
    private static int _meydanDogruYanitSayisi = 0;
    private static int _meydanYanlisYanitSayisi = 0;
    private static decimal _meydanPuan = 0;
    public GameObject duelloBittiPanel;
    /// <summary>
    /// Sent with the contest result as its own form field.
    /// </summary>
    public static int _meydanOkumaID;

    public AudioSource au_SesKaynagi;
    public AudioClip au_GeriSayCalinacakSes10;
    public AudioClip au_GeriSayCalinacakSes20;
    public AudioClip au_GeriSayCalinacakSes25;
    public AudioClip ac_dogruYanitSes;
    public AudioClip ac_yanlisYanitSes;
    public AudioClip ac_oyunBitti;
    public AudioClip ac_rulet;

    /// <summary>
    /// Gate for SoruSor. It is false during the roulette, after a timeout, and once a game-ending
    /// save starts, so clicks on cells cannot open a question then.
    /// </summary>
    static bool isPressAccept = true;

    /// <summary>
    /// Stores instance before any Start runs. It takes this object's AudioSource and mutes it when
    /// sesManager._isSesVar is off, so later Play calls stay silent.
    /// </summary>
    void Awake() {
        instance = this;
        userData = facebookLoginData.Instance;
        instance.au_SesKaynagi = instance.GetComponent<AudioSource>();
        if (!sesManager._isSesVar) {
            instance.au_SesKaynagi.mute = true;
        }
    }

    void Start() {
        // Asks for an interstitial ad now so one can be ready when a finished game shows it.
        GoogleADManager.RequestInterstitial();
        // Resets per-game state. oyunSira must be 0 before generateMap runs so that the first row
        // gets rolled.
        _oyundaHarcananAltin = 0;
        gdList = new List<clsGameDataProgressXML.xmlSablon>();
        oyunSira = 0;

        // The power-up buttons and the question panel stay hidden until a question opens.
        kolayliklarButonlari.SetActive(false);
        SorulaPanel.SetActive(false);

        // Offline mode builds the grid without login data, a server check or score labels.
        // Everything from the versus branch down to isPressAccept sits in the else block, so it
        // runs only for the other modes.
        if (gameMode == "internetDown") {
            EvSahibiAd.GetComponent<Text>().text = "Meçhul Yabancı";
            internetDownYanlis = UnityEngine.Random.Range(10, 15);
            generateMap(6, 0);
        } else {
            EvSahibiAd.GetComponent<Text>().text = userData.UserName;
            EvSahibiResim.GetComponent<Image>().sprite = userData.ProfilePicture;

            if (gameMode == "oneNone") {
                txtTur.GetComponent<Text>().text = tur.ToString() + "/" + oynanacakTurSayisi.ToString();
                // hakDus runs alongside board setup and sends the player back to gameMenu if the
                // server refuses. generateMap(6, 0) builds rows 0–5 and rolls row 0.
                StartCoroutine(hakDus());
                generateMap(6, 0);
            }

        if (gameMode == "versus") {
                if (gameDurum == "new") {
                    UnityEngine.Debug.Log("Versus New");
                    gameManager.instance.wellcome.SetActive(false);
                    txtTur.GetComponent<Text>().text = tur.ToString() + "/" + oynanacakTurSayisi.ToString();
                    versusAd.GetComponent<Text>().text = gameManager.versusFBName;
                    // Shows a fixed image when gameManager asks for the picture to be hidden.
                    // Otherwise it asks the Graph API for a 100×100 square picture. The callback
                    // builds one sprite for gameManager.versusFBPic and one for the header, each
                    // cut with a 100×100 Rect from the returned texture.
                    if (gameManager._isVersusResimGosterme) {
                        versusResim.GetComponent<Image>().sprite = gameManager.instance._resimGosterme;
                    } else {
                        FB.API(gameManager.versusFBID + "/picture?type=square&height=100&width=100", HttpMethod.GET, delegate (IGraphResult result) {
                            gameManager.versusFBPic = Sprite.Create(result.Texture, new Rect(0, 0, 100, 100), new Vector2());
                            versusResim.GetComponent<Image>().sprite = Sprite.Create(result.Texture, new Rect(0, 0, 100, 100), new Vector2());
                        });
                    }

                    versusSkor.GetComponent<Text>().text = versusDevamSkor.ToString();
                    StartCoroutine(hakDus());
                    generateMap(6, 0);
                } else {
                    // Resume path: fills the shared header under "oneNone" with both players and
                    // restores Skor from versusDevamSkor. It decodes the opponent name with Coz
                    // and rebuilds the board from the save file for versusUniqueID.
                    GameObject obj = GameObject.Find("oneNone").transform.FindChild("header").gameObject;
                    obj.transform.FindChild("imgLeftUser").GetComponent<Image>().sprite = userData.ProfilePicture;
                    obj.transform.FindChild("imgRightUser").GetComponent<Image>().sprite = versusRakipFBPic;
                    Skor = versusDevamSkor;
                    obj.transform.FindChild("txtRightScore").GetComponent<Text>().text = versusRakipPuan;
                    obj.transform.FindChild("txtLeftUserName").GetComponent<Text>().text = userData.UserName;
                    obj.transform.FindChild("txtLRightUserName").GetComponent<Text>().text = aesClass.Coz(versusRakipAdSoyad);
                    obj.transform.FindChild("txtTur").GetComponent<Text>().text = tur.ToString() + " / " + oynanacakTurSayisi.ToString();
                    oyunKaldigiYerden(versusUniqueID);
                }
            }

            // Meydan shows the contest header with the right-hand score at "0" and fetches its
            // first question. It builds no grid.
            if (gameMode == "meydan") {
                GameObject obj = GameObject.Find("oneNone").transform.FindChild("header").gameObject;
                obj.transform.FindChild("imgLeftUser").GetComponent<Image>().sprite = userData.ProfilePicture;
                obj.transform.FindChild("imgRightUser").GetComponent<Image>().sprite = meydanOkunanlarPic;
                obj.transform.FindChild("txtRightScore").GetComponent<Text>().text = "0";
                obj.transform.FindChild("txtLeftUserName").GetComponent<Text>().text = userData.UserName;
                obj.transform.FindChild("txtLRightUserName").GetComponent<Text>().text = "Meydan Okunanlar";
                obj.transform.FindChild("txtTur").GetComponent<Text>().text = tur.ToString() + " / " + oynanacakTurSayisi.ToString();
                StartCoroutine(meydanSoruGetir());
            }

            // Runs for every mode except offline. It refreshes the gold and level labels, sets the
            // score label through skoraEkle(0), and opens SoruSor again, since the static gate may
            // still be false from the previous scene.
            SkorYaz();
            skoraEkle(0);
            siraBelirle();
            isPressAccept = true;
        }
    }

    /// <summary>
    /// Fetches and shows the meydan question at _meydanSoruSira. The timer and bar are reset first,
    /// so each question starts from an empty bar. The reply is parsed as in SoruSor, and field 7
    /// supplies the category name. Hidden answer buttons are turned back, the answer texts are
    /// reset to black, and geriSay starts repeating after 1 s; unlike SoruSor, no countdown clip is
    /// played here.
    /// </summary>
    private IEnumerator meydanSoruGetir() {
        isYanitVerildi = false;
        uzunluk = 0f;
        geriSayIMG(uzunluk);
        instance.progressPrefab.SetActive(true);

        GameObject sorulaPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("SorulaPanel").gameObject;

        WWWForm wForm = new WWWForm();
        wForm.AddField("SibngdfL", aesClass.Sifrele(gameManager.meydanSorular[instance._meydanSoruSira]));

        WWW www = new WWW("http://quiz.example/meydanSoruGetir.ashx", wForm);

        // Yields once per frame until the request finishes or reports an error. Every request
        // coroutine here waits the same way.
        while (!www.isDone && string.IsNullOrEmpty(www.error)) {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error)) {
            meydanSoruClass = new clsMeydanSoruClass();
            string _getMessage = aesClass.Coz(www.text);
            string[] mesajParse = _getMessage.Split('•');
            // The reply must hold at least eight '•'-separated fields, with integers in the first
            // two; Convert.ToInt32 and the array indexing throw otherwise.
            meydanSoruClass.KategoriID = Convert.ToInt32(mesajParse[0]);
            meydanSoruClass.SoruID = Convert.ToInt32(mesajParse[1]);
            meydanSoruClass.Soru = aesClass.Coz(mesajParse[2]);
            string[] yanitlar = { mesajParse[3], mesajParse[4], mesajParse[5], mesajParse[6] };
            // The answers are shuffled while still encoded, so the right one can land on any
            // button. sifreliDogruYanit keeps the unshuffled field 3, so checking does not depend
            // on position.
            shuffle(yanitlar);
            meydanSoruClass.YanitA = aesClass.Coz(yanitlar[0]);
            meydanSoruClass.YanitB = aesClass.Coz(yanitlar[1]);
            meydanSoruClass.YanitC = aesClass.Coz(yanitlar[2]);
            meydanSoruClass.YanitD = aesClass.Coz(yanitlar[3]);
            meydanSoruClass.KategoriAd = mesajParse[7];
            soruID = meydanSoruClass.SoruID;
            sifreliDogruYanit = mesajParse[3];
            anlikKategori = meydanSoruClass.KategoriAd;
            sorulaPanel.SetActive(true);
            GameObject _kolayliklarButonlari = GameObject.Find("oneNone").transform.FindChild("KolayliklarButonlari").transform.gameObject;
            _kolayliklarButonlari.SetActive(true);
            GameObject _butonlar = GameObject.Find("oneNone").transform.FindChild("Butonlar").transform.gameObject;
            _butonlar.SetActive(false);

            // ikiYanitEle hides a button by turning it 90° about y, which makes the y part of its
            // rotation quaternion about 0.7071068 (sin 45°). Turning it back by -90° shows it
            // again for the new question.
            if (sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitA").transform.rotation.y == 0.7071068f) {
                sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitA").transform.Rotate(0, -90f, 0);
            }

            if (sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitB").transform.rotation.y == 0.7071068f) {
                sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitB").transform.Rotate(0, -90f, 0);
            }

            if (sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitC").transform.rotation.y == 0.7071068f) {
                sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitC").transform.Rotate(0, -90f, 0);
            }

            if (sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitD").transform.rotation.y == 0.7071068f) {
                sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitD").transform.Rotate(0, -90f, 0);
            }

            GameObject txtKategori = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("imgKategori").transform.FindChild("txtKategori").gameObject;
            txtKategori.GetComponent<Text>().text = kategoriGetir(meydanSoruClass.KategoriAd);

            GameObject txtSoru = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("imgSoruBG").transform.FindChild("txtSoru").gameObject;
            txtSoru.GetComponent<Text>().text = meydanSoruClass.Soru + "?";

            GameObject txtYanitA = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitA").transform.FindChild("txtYanitA").gameObject;
            txtYanitA.GetComponent<Text>().text = meydanSoruClass.YanitA;
            txtYanitA.GetComponent<Text>().color = Color.black;
            GameObject txtYanitB = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitB").transform.FindChild("txtYanitB").gameObject;
            txtYanitB.GetComponent<Text>().text = meydanSoruClass.YanitB;
            txtYanitB.GetComponent<Text>().color = Color.black;
            GameObject txtYanitC = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitC").transform.FindChild("txtYanitC").gameObject;
            txtYanitC.GetComponent<Text>().text = meydanSoruClass.YanitC;
            txtYanitC.GetComponent<Text>().color = Color.black;
            GameObject txtYanitD = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitD").transform.FindChild("txtYanitD").gameObject;
            txtYanitD.GetComponent<Text>().text = meydanSoruClass.YanitD;
            txtYanitD.GetComponent<Text>().color = Color.black;

            // Tick interval by zorlukSeviyesi: 0.25 s, 0.2 s or 0.1 s. Each tick adds 10, so at
            // level 1 the 105th tick, at 1 + 104 × 0.25 = 27 s, finds 1040 and times out.
            if (instance) {
                instance.InvokeRepeating("geriSay", 1f, zorlukSeviyesi == 1 ? 0.25f : zorlukSeviyesi == 2 ? 0.2f : 0.1f);
            }

            sorulaPanel.transform.FindChild("imgDogruYanit").gameObject.SetActive(false);
            sorulaPanel.transform.FindChild("imgYanlisYanit").gameObject.SetActive(false);
            instance.progressPrefab.SetActive(false);
        } else {
            sorulaPanel.SetActive(true);
            GameObject txtSoru = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("imgSoruBG").transform.FindChild("txtSoru").gameObject;
            txtSoru.GetComponent<Text>().text = www.error;
        }
    }

    /// <summary>
    /// Rebuilds a resumed versus board from gameData/{id}.xml under persistentDataPath. Each child
    /// of a GameData element is read as one played row. Within a row, each Yanit field creates a
    /// cell at the latest SutunSira with the latest Kategori, so those two fields must come before
    /// Yanit. A non-empty Yanit marks that cell and is remembered as the row's answered cell. After
    /// each row, gameDataOlustur rebuilds its gdList records, which needs all five of that row's
    /// cells to exist.
    /// </summary>
    private void oyunKaldigiYerden(string versusUniqueID) {
        Debug.Log("Unique ID: " + versusUniqueID);
        gameManager.instance.wellcome.SetActive(false);
        string path = Application.persistentDataPath;

        if (System.IO.Directory.Exists(path + "/gameData")) {
            if (System.IO.File.Exists(path + "/gameData/" + versusUniqueID + ".xml")) {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(path + "/gameData/" + versusUniqueID + ".xml");
                XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("GameData");
                // This local oyunSira shadows the static field. The static one is updated after
                // each row so that later code sees the restored count.
                int oyunSira = 0;
                int sutunSira = 0;
                string kategori = string.Empty;
                string yanit = string.Empty;
                int sorgulananSatir = 0;
                string sorgulananKategori = string.Empty;

                foreach (XmlNode xmlNode in xmlNodeList) {
                    XmlNodeList nodeChildren = xmlNode.ChildNodes;
                    foreach (XmlNode xmlChild in nodeChildren) {
                        XmlNodeList node = xmlChild.ChildNodes;
                        foreach (XmlNode c in node) {
                            if (c.Name == "SutunSira") {
                                sutunSira = Convert.ToInt32(c.InnerText);
                            } else if (c.Name == "Kategori") {
                                kategori = c.InnerText;
                            } else if (c.Name == "Yanit") {
                                imgKategori obj = Instantiate(imgKategoriPrefab).GetComponent<imgKategori>();
                                obj.gridPosition = new Vector2(oyunSira, sutunSira);
                                obj.kategori = kategori;
                                if (c.InnerText != string.Empty) {
                                    obj.sonucBelirle(c.InnerText);
                                    yanit = c.InnerText;
                                    sorgulananSatir = sutunSira;
                                    sorgulananKategori = kategori;
                                }
                                obj.name = "Buton" + oyunSira + "_" + sutunSira;
                                obj.transform.SetParent(kategoriList.transform);
                            }
                        }
                        gameDataOlustur(sorgulananSatir, sorgulananKategori, yanit, oyunSira);
                        oyunSira += 1;
                        gameContainer.oyunSira = oyunSira;
                    }
                }

                // Pads the board so it reaches at least row 5 and always has four rows past the
                // restored ones. Example: 1 restored row gives nullSatir = 6 − 5 = 1 and builds
                // rows 1–5; 3 restored rows give nullSatir 0 and build rows 3–6.
                int nullSatir = 6 - (gameContainer.oyunSira + 4) > 0 ? 6 - (gameContainer.oyunSira + 4) : 0;
                generateMap(gameContainer.oyunSira + 4 + nullSatir, gameContainer.oyunSira);

                // Scrolls the list down 263 units per restored row, the same step used for each
                // new row later. generateMap did not roll here because oyunSira is not 0, so the
                // current row is rolled on the next line.
                kategoriList.GetComponent<RectTransform>().position = new Vector3(kategoriList.GetComponent<RectTransform>().position.x, kategoriList.GetComponent<RectTransform>().position.y - (oyunSira * 263), kategoriList.GetComponent<RectTransform>().position.z);
                KategorileriKaristir();
            } else {
                // The save folder exists but holds no file for this id, so a fresh six-row board
                // is built. generateMap has already started the roulette because oyunSira is 0,
                // and the second call returns at once since ozellikButonlarinaBasildimi is already
                // set.
                Debug.Log("Unique ID bulunamadı");
                generateMap(6, 0);
                KategorileriKaristir();
            }
        }
    }

    /// <summary>
    /// Applies a roulette bonus: shows sansPrefab with a message. For the lives and gold bonuses it
    /// starts the server save at once and keeps the cell's category and column so sansDevam can
    /// open that question. "kategorisec" opens the category picker for free, and "satirgec" waits
    /// for sansDevam to skip the row. Any other value leaves the message blank and changes nothing
    /// else.
    /// </summary>
    public static void SansliKerata(string sans, string kategori, int sutunSira) {
        instance.sansPrefab.SetActive(true);
        string _mesaj = string.Empty;
        switch (sans) {
            case "5":
                _mesaj = "+5 Can\nKazandın!!!";
                instance.canSatinAl(5);
                instance.sansKategori = kategori;
                instance.sansGridPosition = sutunSira;
                break;
            case "10":
                _mesaj = "+10 Can\nKazandın!!!";
                instance.canSatinAl(10);
                instance.sansKategori = kategori;
                instance.sansGridPosition = sutunSira;
                break;
            case "50":
                _mesaj = "+50 Altın\nKazandın!!!";
                instance.altinSatinAlGM(50);
                // The label is set from gameManager.gameSkor before the save coroutine finishes.
                // satinAlinanAltiniKaydetGM adds the bonus to the label once the server confirms
                // it.
                instance.txtGenelAltin.GetComponent<Text>().text = gameManager.gameSkor.ToString();
                instance.sansKategori = kategori;
                instance.sansGridPosition = sutunSira;
                break;
            case "100":
                _mesaj = "+100 Altın\nKazandın!!!";
                instance.altinSatinAlGM(100);
                instance.txtGenelAltin.GetComponent<Text>().text = gameManager.gameSkor.ToString();
                instance.sansKategori = kategori;
                instance.sansGridPosition = sutunSira;
                break;
            case "kategorisec":
                _mesaj = "Bedelsiz\nKategori Seçme\nKazandın!!!";
                instance.sansKategori = "kategorisec";
                instance.sansGridPosition = -1;
                instance.KategoriSectir();
                break;
            case "satirgec":
                _mesaj = "Bedelsiz\nBir Üst Satıra Geç\nKazandın!!!";
                instance.sansKategori = "satirgec";
                instance.sansGridPosition = -1;
                break;
        }
        instance.sansPrefab.transform.FindChild("txtMesaj").transform.GetComponent<Text>().text = _mesaj;
    }

    /// <summary>
    /// Closes the bonus panel and carries the bonus out. A stored column opens its question, while
    /// "satirgec" skips the row free of charge. sansKategori is cleared only after birUstSatiraGec
    /// has read it, because that check is what waives the cost.
    /// </summary>
    public void sansDevam() {
        if (instance.sansKategori != string.Empty && instance.sansGridPosition > -1) {
            StartCoroutine(SoruSor(sansKategori, sansGridPosition));
        } else if (instance.sansKategori == "satirgec") {
            instance.birUstSatiraGec();
            instance.sansKategori = string.Empty;
        }
        sansPrefab.SetActive(false);
    }

    /// <summary>
    /// Checks with the server before a solo or new versus game. Any decoded reply other than the
    /// expected token, or a failed request, loads gameMenu and ends the game.
    /// </summary>
    private IEnumerator hakDus() {
        WWWForm wForm = new WWWForm();
        wForm.AddField("NdPReEKr", aesClass.Sifrele(userData.UserID));

        WWW www = new WWW("http://quiz.example/hakDus.ashx", wForm);

        while (!www.isDone && string.IsNullOrEmpty(www.error)) {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error)) {
            string _getMessage = aesClass.Coz(www.text);

            if (_getMessage != "grBchLJ4") {
                SceneManager.LoadScene("gameMenu");
            }
        } else {
            SceneManager.LoadScene("gameMenu");
        }

    }

    private void SkorYaz() {
        txtGenelAltin.GetComponent<Text>().text = gameManager.gameSkor.ToString();
        txtSeviye.GetComponent<Text>().text = gameManager.oyunSeviye.ToString();
    }

    /// <summary>
    /// Adds to the game score and sets the gold label to gameManager.gameSkor plus only this
    /// increment; gameSkor itself is not changed. Example: with gameSkor 40, skoraEkle(2) shows 42
    /// whatever Skor held before.
    /// </summary>
    private void skoraEkle(int _skorArtimDegeri) {
        Skor += _skorArtimDegeri;
        SkorTabelasi.GetComponent<Text>().text = Skor.ToString();
        txtGenelAltin.GetComponent<Text>().text = (gameManager.gameSkor + _skorArtimDegeri).ToString();
    }

    private void siraBelirle() {

    }

    /// <summary>
    /// Creates five cells for each row from satirBaslangicSayisi up to satirSayisi − 1, named
    /// "Buton{row}_{column}" so that other code finds them with FindChild, each with category
    /// "Empty". Example: (6, 0) makes rows 0–5, 30 cells in all; (oyunSira + 4, oyunSira + 3) makes
    /// a single row. On a fresh board (oyunSira 0) it also starts the roulette for row 0.
    /// </summary>
    private void generateMap(int satirSayisi, int satirBaslangicSayisi) {
        for (int x = satirBaslangicSayisi; x < satirSayisi; x++) {
            for (int y = 0; y < 5; y++) {
                imgKategori obj = Instantiate(imgKategoriPrefab).GetComponent<imgKategori>();
                obj.gridPosition = new Vector2(x, y);
                obj.kategori = "Empty";
                obj.name = "Buton" + x + "_" + y;
                obj.transform.SetParent(kategoriList.transform);
            }
        }

        if (oyunSira == 0) {
            KategorileriKaristir();
        }
    }

    /// <summary>
    /// Serves as both the bar width and the countdown value. geriSay adds 10 per tick and treats
    /// 1040 as the limit. It is reset to 0 by the roulette, by each new meydan question, and by any
    /// tick while an answer is being judged.
    /// </summary>
    float uzunluk;

    /// <summary>
    /// Countdown tick, started with InvokeRepeating when a question opens; offline mode ignores it.
    /// At the limit it hides the question, marks all five cells of the row wrong (except in meydan)
    /// and closes SoruSor. It stops itself and calls anaMenuyeDon only once the audio source is
    /// silent, so while a clip plays it repeats this branch on every tick.
    /// </summary>
    void geriSay() {
        if (gameMode == "internetDown") {
            return;
        } else {
            if (!isYanitVerildi) {
                if (uzunluk >= 1040f) {
                    GameObject sorulaPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("SorulaPanel").gameObject;
                    sorulaPanel.SetActive(false);
                    GameObject _kategoriList = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("kategoriList").gameObject;
                    // Meydan builds no grid, so the loop condition skips the cell lookup in that
                    // mode.
                    for (int i = 0; i < 5 && gameMode != "meydan"; i++) {
                        GameObject buton = _kategoriList.transform.FindChild("Buton" + oyunSira + "_" + i).gameObject;
                        imgKategori ikat = buton.GetComponent<imgKategori>();
                        ikat.sonucBelirle("yanlis");
                    }

                    if (!au_SesKaynagi.isPlaying) {
                        CancelInvoke("geriSay");
                        anaMenuyeDon();
                    }

                    isPressAccept = false;
                } else {
                    uzunluk += 10f;
                    geriSayIMG(uzunluk);
                }
            } else {
                uzunluk = 0f;
                return;
            }
        }
    }

    /// <summary>
    /// Changes only the bar's width and keeps its height.
    /// </summary>
    private void geriSayIMG(float gerisayimDegeri) {
        progressBarIMG.GetComponent<RectTransform>().sizeDelta = new Vector2(gerisayimDegeri, progressBarIMG.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Opens the question for a cell, and does nothing while isPressAccept is false. Offline mode
    /// draws a question and four answers locally, with no right answer and no countdown. Solo and
    /// versus post the category and parse the reply as meydanSoruGetir does. In every mode it
    /// stores the category and column for marking and yeniSoru. These three modes are the only ones
    /// handled here.
    /// </summary>
    public static IEnumerator SoruSor(string Kategori, int sutunSira) {
        if (isPressAccept) {
            instance.progressPrefab.SetActive(true);

            if (gameMode == "internetDown") {
                soruClass = new clsSorular();
                // Each answer is drawn on its own, so the same text can appear on more than one
                // button.
                System.Random r = new System.Random();
                soruClass.KategoriID = 0;
                soruClass.SoruID = 0;
                soruClass.Soru = clsInternetDown.internetDownAbukSorular[r.Next(0, clsInternetDown.internetDownAbukSorular.Length)];
                soruClass.YanitA = clsInternetDown.internetDownAbukYanitlar[r.Next(0, clsInternetDown.internetDownAbukYanitlar.Length)];
                soruClass.YanitB = clsInternetDown.internetDownAbukYanitlar[r.Next(0, clsInternetDown.internetDownAbukYanitlar.Length)];
                soruClass.YanitC = clsInternetDown.internetDownAbukYanitlar[r.Next(0, clsInternetDown.internetDownAbukYanitlar.Length)];
                soruClass.YanitD = clsInternetDown.internetDownAbukYanitlar[r.Next(0, clsInternetDown.internetDownAbukYanitlar.Length)];
                soruID = soruClass.SoruID;
                gameContainer.sutunSira = sutunSira;
                anlikKategori = Kategori;

                GameObject sorulaPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("SorulaPanel").gameObject;
                sorulaPanel.SetActive(true);
                GameObject _kolayliklarButonlari = GameObject.Find("oneNone").transform.FindChild("KolayliklarButonlari").transform.gameObject;
                _kolayliklarButonlari.SetActive(true);
                GameObject _butonlar = GameObject.Find("oneNone").transform.FindChild("Butonlar").transform.gameObject;
                _butonlar.SetActive(false);

                if (sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitA").transform.rotation.y == 0.7071068f) {
                    sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitA").transform.Rotate(0, -90f, 0);
                }

                if (sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitB").transform.rotation.y == 0.7071068f) {
                    sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitB").transform.Rotate(0, -90f, 0);
                }

                if (sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitC").transform.rotation.y == 0.7071068f) {
                    sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitC").transform.Rotate(0, -90f, 0);
                }

                if (sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitD").transform.rotation.y == 0.7071068f) {
                    sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitD").transform.Rotate(0, -90f, 0);
                }

                GameObject txtKategori = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("imgKategori").transform.FindChild("txtKategori").gameObject;
                txtKategori.GetComponent<Text>().text = kategoriGetir(Kategori);

                GameObject txtSoru = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("imgSoruBG").transform.FindChild("txtSoru").gameObject;
                txtSoru.GetComponent<Text>().text = soruClass.Soru + "?";

                GameObject txtYanitA = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitA").transform.FindChild("txtYanitA").gameObject;
                txtYanitA.GetComponent<Text>().text = soruClass.YanitA;
                txtYanitA.GetComponent<Text>().color = Color.black;
                GameObject txtYanitB = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitB").transform.FindChild("txtYanitB").gameObject;
                txtYanitB.GetComponent<Text>().text = soruClass.YanitB;
                txtYanitB.GetComponent<Text>().color = Color.black;
                GameObject txtYanitC = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitC").transform.FindChild("txtYanitC").gameObject;
                txtYanitC.GetComponent<Text>().text = soruClass.YanitC;
                txtYanitC.GetComponent<Text>().color = Color.black;
                GameObject txtYanitD = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitD").transform.FindChild("txtYanitD").gameObject;
                txtYanitD.GetComponent<Text>().text = soruClass.YanitD;
                txtYanitD.GetComponent<Text>().color = Color.black;
                instance.progressPrefab.SetActive(false);
            } else if (gameMode == "oneNone" || gameMode == "versus") {
                WWWForm wForm = new WWWForm();
                wForm.AddField("SN1v3Q49yr", aesClass.Sifrele(Kategori));

                WWW www = new WWW("http://quiz.example/soruGetir.ashx", wForm);

                while (!www.isDone && string.IsNullOrEmpty(www.error)) {
                    yield return null;
                }

                if (string.IsNullOrEmpty(www.error)) {
                    soruClass = new clsSorular();
                    string _getMessage = aesClass.Coz(www.text);
                    string[] mesajParse = _getMessage.Split('•');
                    soruClass.KategoriID = Convert.ToInt32(mesajParse[0]);
                    soruClass.SoruID = Convert.ToInt32(mesajParse[1]);
                    soruClass.Soru = aesClass.Coz(mesajParse[2]);
                    string[] yanitlar = { mesajParse[3], mesajParse[4], mesajParse[5], mesajParse[6] };
                    shuffle(yanitlar);
                    soruClass.YanitA = aesClass.Coz(yanitlar[0]);
                    soruClass.YanitB = aesClass.Coz(yanitlar[1]);
                    soruClass.YanitC = aesClass.Coz(yanitlar[2]);
                    soruClass.YanitD = aesClass.Coz(yanitlar[3]);
                    soruID = soruClass.SoruID;
                    gameContainer.sutunSira = sutunSira;
                    sifreliDogruYanit = mesajParse[3];
                    anlikKategori = Kategori;

                    GameObject sorulaPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("SorulaPanel").gameObject;
                    sorulaPanel.SetActive(true);
                    GameObject _kolayliklarButonlari = GameObject.Find("oneNone").transform.FindChild("KolayliklarButonlari").transform.gameObject;
                    _kolayliklarButonlari.SetActive(true);
                    GameObject _butonlar = GameObject.Find("oneNone").transform.FindChild("Butonlar").transform.gameObject;
                    _butonlar.SetActive(false);

                    if (sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitA").transform.rotation.y == 0.7071068f) {
                        sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitA").transform.Rotate(0, -90f, 0);
                    }

                    if (sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitB").transform.rotation.y == 0.7071068f) {
                        sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitB").transform.Rotate(0, -90f, 0);
                    }

                    if (sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitC").transform.rotation.y == 0.7071068f) {
                        sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitC").transform.Rotate(0, -90f, 0);
                    }

                    if (sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitD").transform.rotation.y == 0.7071068f) {
                        sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitD").transform.Rotate(0, -90f, 0);
                    }

                    GameObject txtKategori = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("imgKategori").transform.FindChild("txtKategori").gameObject;
                    txtKategori.GetComponent<Text>().text = kategoriGetir(Kategori);

                    GameObject txtSoru = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("imgSoruBG").transform.FindChild("txtSoru").gameObject;
                    txtSoru.GetComponent<Text>().text = soruClass.Soru + "?";

                    GameObject txtYanitA = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitA").transform.FindChild("txtYanitA").gameObject;
                    txtYanitA.GetComponent<Text>().text = soruClass.YanitA;
                    txtYanitA.GetComponent<Text>().color = Color.black;
                    GameObject txtYanitB = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitB").transform.FindChild("txtYanitB").gameObject;
                    txtYanitB.GetComponent<Text>().text = soruClass.YanitB;
                    txtYanitB.GetComponent<Text>().color = Color.black;
                    GameObject txtYanitC = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitC").transform.FindChild("txtYanitC").gameObject;
                    txtYanitC.GetComponent<Text>().text = soruClass.YanitC;
                    txtYanitC.GetComponent<Text>().color = Color.black;
                    GameObject txtYanitD = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitD").transform.FindChild("txtYanitD").gameObject;
                    txtYanitD.GetComponent<Text>().text = soruClass.YanitD;
                    txtYanitD.GetComponent<Text>().color = Color.black;

                    // The same tick rates as in meydanSoruGetir. The countdown runs until an
                    // answer, a timeout or zamaniDurdur cancels it.
                    if (instance) {
                        instance.InvokeRepeating("geriSay", 1f, zorlukSeviyesi == 1 ? 0.25f : zorlukSeviyesi == 2 ? 0.2f : 0.1f);
                    }

                    if (sesManager._isSesVar) {
                        // Picks the clip by level: 3, 2, or anything else. geriSay waits for this
                        // clip to stop before it leaves after a timeout.
                        instance.au_SesKaynagi.clip = zorlukSeviyesi == 3 ? instance.au_GeriSayCalinacakSes10 : zorlukSeviyesi == 2 ? instance.au_GeriSayCalinacakSes20 : instance.au_GeriSayCalinacakSes25;
                        instance.au_SesKaynagi.Play();
                    }

                    instance.progressPrefab.SetActive(false);
                } else {
                    // If the request fails, the panel shows the category and the error text in
                    // place of the question, and no countdown starts.
                    GameObject sorulaPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("SorulaPanel").gameObject;
                    sorulaPanel.SetActive(true);
                    GameObject txtKategori = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("imgKategori").transform.FindChild("txtKategori").gameObject;
                    txtKategori.GetComponent<Text>().text = kategoriGetir(Kategori);

                    GameObject txtSoru = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("imgSoruBG").transform.FindChild("txtSoru").gameObject;
                    txtSoru.GetComponent<Text>().text = www.error;
                }
            }
        }
    }

    /// <summary>
    /// Fisher–Yates shuffle in place. With 4 items, k in 0..3 swaps index 3, then k in 0..2 swaps
    /// index 2, then k in 0..1 swaps index 1, and the loop stops at n = 1. Arrays of length 0 or 1
    /// are left unchanged.
    /// </summary>
    public static void shuffle(string[] array) {
        System.Random rng = new System.Random();
        int n = array.Length;
        while (n > 1) {
            int k = rng.Next(n);
            n--;
            var value = array[n];
            array[n] = array[k];
            array[k] = value;
        }
    }

    /// <summary>
    /// Maps four stored category keys to display text. Any other key, "Empty" included, is shown
    /// unchanged.
    /// </summary>
    public static string kategoriGetir(string kategori) {
        string _kategori = kategori;
        switch (kategori) {
            case "Cografya":
                _kategori = "Coğrafya";
                break;
            case "GKultur":
                _kategori = "Genel Kültür";
                break;
            case "Eglence":
                _kategori = "Eğlence";
                break;
            case "Muzik":
                _kategori = "Müzik";
                break;
            default:
                break;
        }
        return _kategori;
    }

    /// <summary>
    /// Starts the free roulette for the current row unless one is already running. Setting
    /// isYanitVerildi holds any countdown at zero, and the bar is emptied.
    /// </summary>
    public void KategorileriKaristir() {
        if (ozellikButonlarinaBasildimi == false) {
            isYanitVerildi = true;
            ozellikButonlarinaBasildimi = true;
            progressBarIMG.GetComponent<RectTransform>().sizeDelta = new Vector2(0, progressBarIMG.GetComponent<RectTransform>().sizeDelta.y);
            StartCoroutine(katKar());
        }
    }

    /// <summary>
    /// Works like KategorileriKaristir, but the player first pays 4 gold through ozellikSatinAl.
    /// Nothing happens if the purchase fails.
    /// </summary>
    public void KategorileriKaristirButonu() {
        if (ozellikButonlarinaBasildimi == false) {
            if (ozellikSatinAl("kategorileriKAristir", 4)) {
                isYanitVerildi = true;
                ozellikButonlarinaBasildimi = true;
                progressBarIMG.GetComponent<RectTransform>().sizeDelta = new Vector2(0, progressBarIMG.GetComponent<RectTransform>().sizeDelta.y);
                StartCoroutine(katKar());
            }
        }
    }

    /// <summary>
    /// Steps left and delay multiplier for the roulette. They are instance fields so that the
    /// chained katKar calls share them, and the last call restores them to 16 and 0.6.
    /// </summary>
    int dongu = 16;
    float dongucarpan = 0.6f;

    /// <summary>
    /// Roulette: each step puts five categories from kategoriAlgoritma.Getir into the current row's
    /// cells, waits 0.1 × dongucarpan seconds, and starts itself again with one step fewer and a
    /// longer delay. Over 16 steps the waits grow from 0.06 s to 0.21 s, about 2.16 s in total. The
    /// call after the last step restores the counters, reopens SoruSor and answering, and zeroes
    /// the countdown. The row keeps the last roll.
    /// </summary>
    public IEnumerator katKar() {
        if (dongu > 0) {
            if (sesManager._isSesVar) {
                au_SesKaynagi.clip = ac_rulet;
                au_SesKaynagi.Play();
            }

            // Set on every step, so the gate closes again even after Start reopens it while the
            // roulette is still spinning.
            isPressAccept = false;
            string[] satirKategori = kategoriAlgoritma.Getir();
            GameObject kategoriList = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("kategoriList").gameObject;

            for (int i = 0; i < 5; i++) {
                GameObject buton = kategoriList.transform.FindChild("Buton" + oyunSira + "_" + i).gameObject;
                imgKategori ikat = buton.GetComponent<imgKategori>();
                ikat.kategori = satirKategori[i];
                ikat.kategoriAyarla();
            }

            yield return new WaitForSeconds(0.1f * dongucarpan);
            dongu--;
            dongucarpan += 0.1f;
            StartCoroutine(katKar());
        } else {
            dongu = 16;
            dongucarpan = 0.6f;
            isPressAccept = true;
            isYanitVerildi = false;
            ozellikButonlarinaBasildimi = false;
            uzunluk = 0f;
        }
    }

    /// <summary>
    /// Judges the clicked answer. yanit is the answer's Text object, whose parent holds imgDogru
    /// and imgYanlis. It stops the countdown and then acts by mode. Offline counts the answer right
    /// while oyunSira is below internetDownYanlis. Solo and versus compare the Sifrele form of the
    /// text with sifreliDogruYanit, and meydan does the same but uses the contest blinks. With
    /// cifteSans active, the first wrong pick turns red and answering opens again.
    /// </summary>
    public void YanitKontrol(GameObject yanit) {
        if (isYanitVerildi) {
            return;
        }

        if (instance) {
            instance.CancelInvoke("geriSay");
        }

        isYanitVerildi = true;
        // Lets ikiYanitEle be used again on the next question.
        ikiYanitElendimi = false;
        string _buttonValue = yanit.GetComponent<Text>().text;
        GameObject sorulaPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("SorulaPanel").gameObject;

        if (gameMode == "internetDown") {
            if (oyunSira < internetDownYanlis) {
                sorulaPanel.SetActive(false);
                GameObject yanitDogruPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("yanitDogru").gameObject;
                yanitDogruPanel.SetActive(true);
                GameObject txtTakilmaca = yanitDogruPanel.transform.FindChild("txtTakilmaca").gameObject;
                txtTakilmaca.GetComponent<Text>().text = abukTakilmacaGetir();
            } else {
                cifteSansVerildimi = false;
                cifteSansYanitSayisi = 0;
                sorulaPanel.SetActive(false);
                GameObject yanitYanlisPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("yanitYanlis").gameObject;
                yanitYanlisPanel.SetActive(true);
                GameObject txtTakilmaca = yanitYanlisPanel.transform.FindChild("txtTakilmaca").gameObject;
                txtTakilmaca.GetComponent<Text>().text = "Neyse!!! Bir dahaki sefere...";
            }
        } else if (gameMode == "oneNone" || gameMode == "versus") {
            if (aesClass.Sifrele(_buttonValue) == sifreliDogruYanit) {
                if (sesManager._isSesVar) {
                    au_SesKaynagi.clip = ac_dogruYanitSes;
                    au_SesKaynagi.Play();
                }

                StartCoroutine(yanitDogruBlink(yanit));
            } else {
                if (sesManager._isSesVar) {
                    au_SesKaynagi.clip = ac_yanlisYanitSes;
                    au_SesKaynagi.Play();
                }

                // Extra try: cifteSansYanitSayisi goes from 0 to 1 on the first miss, so a second
                // miss fails this test and ends the question as usual.
                if (cifteSansVerildimi && cifteSansYanitSayisi < 1) {
                    yanit.GetComponent<Text>().color = Color.red;
                    cifteSansYanitSayisi++;
                    isYanitVerildi = false;
                } else {
                    cifteSansVerildimi = false;
                    cifteSansYanitSayisi = 0;

                    StartCoroutine(yanitYanlisBlink(yanit));
                }
            }
        } else if (gameMode == "meydan") {
            if (aesClass.Sifrele(_buttonValue) == sifreliDogruYanit) {
                if (sesManager._isSesVar) {
                    au_SesKaynagi.clip = ac_dogruYanitSes;
                    au_SesKaynagi.Play();
                }

                StartCoroutine(yanitDogruMOBlink(yanit));
            } else {
                if (sesManager._isSesVar) {
                    au_SesKaynagi.clip = ac_yanlisYanitSes;
                    au_SesKaynagi.Play();
                }

                if (cifteSansVerildimi && cifteSansYanitSayisi < 1) {
                    yanit.GetComponent<Text>().color = Color.red;
                    cifteSansYanitSayisi++;
                    isYanitVerildi = false;
                } else {
                    cifteSansVerildimi = false;
                    cifteSansYanitSayisi = 0;

                    StartCoroutine(yanitYanlisMOBlink(yanit));
                }
            }
        }
    }

    /// <summary>
    /// Wrong meydan answer: shows imgDogru on the button holding the right answer and imgYanlis on
    /// the picked one for 2 s. The buttons are looked up under this object's own transform, so this
    /// GameObject must be SorulaPanel's parent. It then counts the miss and either fetches the next
    /// question or ends the contest after the 20th.
    /// </summary>
    private IEnumerator yanitYanlisMOBlink(GameObject yanit) {
        GameObject _yanitA = transform.FindChild("SorulaPanel").FindChild("butonTasiyici").FindChild("btnYanitA").FindChild("txtYanitA").gameObject;
        GameObject _yanitB = transform.FindChild("SorulaPanel").FindChild("butonTasiyici").FindChild("btnYanitB").FindChild("txtYanitB").gameObject;
        GameObject _yanitC = transform.FindChild("SorulaPanel").FindChild("butonTasiyici").FindChild("btnYanitC").FindChild("txtYanitC").gameObject;
        GameObject _yanitD = transform.FindChild("SorulaPanel").FindChild("butonTasiyici").FindChild("btnYanitD").FindChild("txtYanitD").gameObject;

        if (aesClass.Sifrele(_yanitA.GetComponent<Text>().text) == sifreliDogruYanit) {
            _yanitA.transform.parent.FindChild("imgDogru").gameObject.SetActive(true);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            _yanitA.transform.parent.FindChild("imgDogru").gameObject.SetActive(false);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(false);
        } else if (aesClass.Sifrele(_yanitB.GetComponent<Text>().text) == sifreliDogruYanit) {
            _yanitB.transform.parent.FindChild("imgDogru").gameObject.SetActive(true);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            _yanitB.transform.parent.FindChild("imgDogru").gameObject.SetActive(false);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(false);
        } else if (aesClass.Sifrele(_yanitC.GetComponent<Text>().text) == sifreliDogruYanit) {
            _yanitC.transform.parent.FindChild("imgDogru").gameObject.SetActive(true);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            _yanitC.transform.parent.FindChild("imgDogru").gameObject.SetActive(false);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(false);
        } else if (aesClass.Sifrele(_yanitD.GetComponent<Text>().text) == sifreliDogruYanit) {
            _yanitD.transform.parent.FindChild("imgDogru").gameObject.SetActive(true);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            _yanitD.transform.parent.FindChild("imgDogru").gameObject.SetActive(false);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(false);
        }

        _meydanYanlisYanitSayisi++;
        _meydanSoruSira++;

        // Questions run from 0 to 19. After the 20th answer the counter reaches 20 and the result
        // is saved.
        if (_meydanSoruSira == 20) {
            yarismaBitti();
        } else {
            StartCoroutine(meydanSoruGetir());
        }
    }

    /// <summary>
    /// Right meydan answer: shows the mark for 2 s, adds one point, and adds zorlukSeviyesi to the
    /// score label before the next question or the end.
    /// </summary>
    private IEnumerator yanitDogruMOBlink(GameObject yanit) {
        yanit.transform.parent.FindChild("imgDogru").gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        yanit.transform.parent.FindChild("imgDogru").gameObject.SetActive(false);

        _meydanDogruYanitSayisi++;
        _meydanPuan += 1;
        _meydanSoruSira++;
        skoraEkle(zorlukSeviyesi);

        if (_meydanSoruSira == 20) {
            yarismaBitti();
        } else {
            StartCoroutine(meydanSoruGetir());
        }
    }

    /// <summary>
    /// Wrong solo or versus answer: shows the right button for 3 s and hides the panel. While
    /// ikiSansKalanHak is at least 1, it decrements it and shows the second-chance panel with what
    /// remains. Otherwise it shows the wrong-answer panel with the decoded right answer. Example:
    /// starting from 3, the first three misses show 2, 1 and 0, and the fourth goes straight to the
    /// wrong panel.
    /// </summary>
    private IEnumerator yanitYanlisBlink(GameObject yanit) {
        GameObject sorulaPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("SorulaPanel").gameObject;
        GameObject _yanitA = transform.FindChild("SorulaPanel").FindChild("butonTasiyici").FindChild("btnYanitA").FindChild("txtYanitA").gameObject;
        GameObject _yanitB = transform.FindChild("SorulaPanel").FindChild("butonTasiyici").FindChild("btnYanitB").FindChild("txtYanitB").gameObject;
        GameObject _yanitC = transform.FindChild("SorulaPanel").FindChild("butonTasiyici").FindChild("btnYanitC").FindChild("txtYanitC").gameObject;
        GameObject _yanitD = transform.FindChild("SorulaPanel").FindChild("butonTasiyici").FindChild("btnYanitD").FindChild("txtYanitD").gameObject;

        if (aesClass.Sifrele(_yanitA.GetComponent<Text>().text) == sifreliDogruYanit) {
            _yanitA.transform.parent.FindChild("imgDogru").gameObject.SetActive(true);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(true);
            yield return new WaitForSeconds(3);
            _yanitA.transform.parent.FindChild("imgDogru").gameObject.SetActive(false);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(false);
        } else if (aesClass.Sifrele(_yanitB.GetComponent<Text>().text) == sifreliDogruYanit) {
            _yanitB.transform.parent.FindChild("imgDogru").gameObject.SetActive(true);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(true);
            yield return new WaitForSeconds(3);
            _yanitB.transform.parent.FindChild("imgDogru").gameObject.SetActive(false);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(false);
        } else if (aesClass.Sifrele(_yanitC.GetComponent<Text>().text) == sifreliDogruYanit) {
            _yanitC.transform.parent.FindChild("imgDogru").gameObject.SetActive(true);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(true);
            yield return new WaitForSeconds(3);
            _yanitC.transform.parent.FindChild("imgDogru").gameObject.SetActive(false);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(false);
        } else if (aesClass.Sifrele(_yanitD.GetComponent<Text>().text) == sifreliDogruYanit) {
            _yanitD.transform.parent.FindChild("imgDogru").gameObject.SetActive(true);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(true);
            yield return new WaitForSeconds(3);
            _yanitD.transform.parent.FindChild("imgDogru").gameObject.SetActive(false);
            yanit.transform.parent.FindChild("imgYanlis").gameObject.SetActive(false);
        }

        sorulaPanel.SetActive(false);

        if (ikinciSansKalanHak >= 1) {
            ikinciSansKalanHak--;
            GameObject yanitYanlisPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("yanitYanlisSansi").gameObject;
            yanitYanlisPanel.SetActive(true);
            kisaOyunManager.dikImageGizle();
            yanitYanlisPanel.transform.FindChild("txtHak").GetComponent<Text>().text = ikinciSansKalanHak.ToString();
        } else {
            GameObject yanitYanlisPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("yanitYanlis").gameObject;
            yanitYanlisPanel.SetActive(true);
            GameObject txtDogruYanit = yanitYanlisPanel.transform.FindChild("imgDogruYanit").FindChild("txtDogruYanit").gameObject;
            txtDogruYanit.GetComponent<Text>().text = aesClass.Coz(sifreliDogruYanit);
            GameObject txtTakilmaca = yanitYanlisPanel.transform.FindChild("txtTakilmaca").gameObject;
            txtTakilmaca.GetComponent<Text>().text = "Neyse!!! Bir dahaki sefere...";
        }

        // Reopens answering, which the next question needs.
        isYanitVerildi = false;
    }

    /// <summary>
    /// Right solo or versus answer: marks the button for 2.5 s, then shows the success panel with a
    /// random line from clsTakilmaca. The row only advances when yanitDogruProgress runs, and that
    /// method also hides this panel.
    /// </summary>
    private IEnumerator yanitDogruBlink(GameObject _yanit) {
        GameObject sorulaPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("SorulaPanel").gameObject;
        _yanit.transform.parent.FindChild("imgDogru").gameObject.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        _yanit.transform.parent.FindChild("imgDogru").gameObject.SetActive(false);
        sorulaPanel.SetActive(false);

        GameObject yanitDogruPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("yanitDogru").gameObject;
        yanitDogruPanel.SetActive(true);
        GameObject txtTakilmaca = yanitDogruPanel.transform.FindChild("txtTakilmaca").gameObject;
        txtTakilmaca.GetComponent<Text>().text = abukTakilmacaGetir();

        isYanitVerildi = false;
    }

    /// <summary>
    /// Closes the second-chance panel after 2 s. If both flags are true the question counts as
    /// right through yanitDogruProgress; anything else shows the wrong-answer panel with the
    /// decoded right answer.
    /// </summary>
    public IEnumerator sonucDegerlendir(bool isDik, bool isYatik) {
        yield return new WaitForSeconds(2f);
        GameObject sansPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("yanitYanlisSansi").gameObject;
        sansPanel.SetActive(false);

        if (isDik && isYatik) {
            yanitDogruProgress();
        } else {
            GameObject yanitYanlisPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("yanitYanlis").gameObject;
            yanitYanlisPanel.SetActive(true);
            GameObject txtDogruYanit = yanitYanlisPanel.transform.FindChild("imgDogruYanit").FindChild("txtDogruYanit").gameObject;
            txtDogruYanit.GetComponent<Text>().text = aesClass.Coz(sifreliDogruYanit);
            GameObject txtTakilmaca = yanitYanlisPanel.transform.FindChild("txtTakilmaca").gameObject;
            txtTakilmaca.GetComponent<Text>().text = "Neyse!!! Bir dahaki sefere...";
        }
    }

    /// <summary>
    /// Ends the meydan contest: plays the end clip once, hides the question panel and sends the
    /// tallies.
    /// </summary>
    public void yarismaBitti() {
        if (sesManager._isSesVar) {
            au_SesKaynagi.clip = ac_oyunBitti;
            au_SesKaynagi.loop = false;
            au_SesKaynagi.Play();
        }

        GameObject sorulaPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("SorulaPanel").gameObject;
        sorulaPanel.SetActive(false);

        StartCoroutine(meydanYarismaKaydet());
        isYanitVerildi = false;
    }

    /// <summary>
    /// Sends the contest result: the user's Facebook id, the number right, 20 minus the number
    /// right as wrong, the points with two decimals, and _meydanOkumaID, each through Sifrele. The
    /// reply is compared as received, without Coz, and only the expected token opens the result
    /// panel. Example: 12 right, 3 wrong and then a timeout sends 8 as wrong, while the panel shows
    /// 3.
    /// </summary>
    private IEnumerator meydanYarismaKaydet() {
        WWWForm wForm = new WWWForm();
        wForm.AddField("Yqrytjs2", aesClass.Sifrele(userData.FacebookID));
        wForm.AddField("hBp3ECQa", aesClass.Sifrele(_meydanDogruYanitSayisi.ToString()));
        wForm.AddField("QM88rmdi", aesClass.Sifrele((20 - _meydanDogruYanitSayisi).ToString()));
        wForm.AddField("FwEqBM2P", aesClass.Sifrele(_meydanPuan.ToString("N2")));
        wForm.AddField("XFe5ccf2", aesClass.Sifrele(_meydanOkumaID.ToString()));

        WWW www = new WWW("http://quiz.example/meydanOyunGuncelle.ashx", wForm);

        while (!www.isDone && string.IsNullOrEmpty(www.error)) {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error)) {
            string _getMessage = www.text;

            if (_getMessage == "VUhLULpD") {
                duelloBittiPanel.SetActive(true);
                // "N2" formats with two decimals in the current culture, so a count of 3 shows as
                // "3.00" under an English culture.
                duelloBittiPanel.transform.FindChild("imgSonuc").FindChild("txtPuan").GetComponent<Text>().text = _meydanPuan.ToString("N2");
                duelloBittiPanel.transform.FindChild("imgSonuc").FindChild("txtYanlisAdedi").GetComponent<Text>().text = _meydanYanlisYanitSayisi.ToString("N2");
                duelloBittiPanel.transform.FindChild("imgSonuc").FindChild("txtDogruAdedi").GetComponent<Text>().text = _meydanDogruYanitSayisi.ToString("N2");
                duelloBittiPanel.transform.FindChild("txtDuelloAdSoyad").GetComponent<Text>().text = userData.UserName;
            }
        } else {
            Debug.Log(www.error);
        }
    }

    /// <summary>
    /// Closes the result panel, zeroes the static tallies and returns to gameMenu. An interstitial
    /// is shown on every other call, because the flag flips each time, and the banner is destroyed
    /// before the ad shows.
    /// </summary>
    public void meydanTekilSonucTamam() {
        duelloBittiPanel.SetActive(false);
        _meydanDogruYanitSayisi = 0;
        _meydanYanlisYanitSayisi = 0;
        _meydanPuan = 0;
        if (!gameManager._isReklamGosterildi) {
			GoogleADManager.bannerView.Destroy();
            GoogleADManager.ShowInterstitial();
            gameManager._isReklamGosterildi = true;
        } else {
            gameManager._isReklamGosterildi = false;
        }
        SceneManager.LoadScene("gameMenu");
    }

    private string abukTakilmacaGetir() {
        // Random.Range with int arguments excludes the upper bound, so any index of the array can
        // be picked.
        return clsTakilmaca.abukDogruBilinenler[UnityEngine.Random.Range(0, clsTakilmaca.abukDogruBilinenler.Length)];
    }

    /// <summary>
    /// Advances after a right answer: marks the cell at oyunSira and sutunSira right, records the
    /// row in gdList, adds zorlukSeviyesi to the score and moves to the next row. It then swaps the
    /// button groups back and rolls the new row.
    /// </summary>
    public void yanitDogruProgress() {
        instance.progressPrefab.SetActive(true);
        GameObject yanitDogruPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("yanitDogru").gameObject;
        yanitDogruPanel.SetActive(false);

        GameObject _kategoriList = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("kategoriList").gameObject;
        GameObject buton = _kategoriList.transform.FindChild("Buton" + oyunSira + "_" + sutunSira).gameObject;
        imgKategori ikat = buton.GetComponent<imgKategori>();
        ikat.sonucBelirle("dogru");
        gameDataOlustur(Convert.ToInt32(ikat.gridPosition.y), ikat.kategori, "dogru", oyunSira);
        skoraEkle(zorlukSeviyesi);
        oyunSira += 1;
        // Rows 0–5 exist from the start, so a new row is first needed when oyunSira reaches 3:
        // generateMap(7, 6) builds row 6, and each later row keeps three rows ahead of the current
        // one.
        if (oyunSira > 2) {
            generateMap(oyunSira + 4, oyunSira + 3);
            _kategoriList.GetComponent<RectTransform>().position = new Vector3(_kategoriList.GetComponent<RectTransform>().position.x, _kategoriList.GetComponent<RectTransform>().position.y - 263, _kategoriList.GetComponent<RectTransform>().position.z);
        }

        progressBarIMG.GetComponent<RectTransform>().sizeDelta = new Vector2(0, progressBarIMG.GetComponent<RectTransform>().sizeDelta.y);
        GameObject _kolayliklarButonlari = GameObject.Find("oneNone").transform.FindChild("KolayliklarButonlari").transform.gameObject;
        _kolayliklarButonlari.SetActive(false);
        GameObject _butonlar = GameObject.Find("oneNone").transform.FindChild("Butonlar").transform.gameObject;
        _butonlar.SetActive(true);
        instance.progressPrefab.SetActive(false);
        KategorileriKaristir();
    }

    /// <summary>
    /// Appends five records for a row, one per column. With "hepsiDogru", every column is marked
    /// right with its own category. Otherwise only column _sutunsira gets the given category and
    /// result, and the other columns keep their category with an empty result. All five cells of
    /// the row must exist, since they are looked up by name.
    /// </summary>
    private void gameDataOlustur(int _sutunsira, string _kategori, string _yanit, int _oyunsira) {
        GameObject _kategoriList = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("kategoriList").gameObject;
        for (int i = 0; i < 5; i++) {
            GameObject buton = _kategoriList.transform.FindChild("Buton" + _oyunsira + "_" + i).gameObject;
            imgKategori ikat = buton.GetComponent<imgKategori>();
            clsGameDataProgressXML.xmlSablon xmlSablon = new clsGameDataProgressXML.xmlSablon();
            xmlSablon.OyunSira = _oyunsira;
            xmlSablon.SutunSira = i;

            if (_yanit == "hepsiDogru") {
                xmlSablon.Kategori = ikat.kategori;
                xmlSablon.Yanit = "dogru";
            } else {
                if (i == _sutunsira) {
                    xmlSablon.Kategori = _kategori;
                    xmlSablon.Yanit = _yanit;
                } else {
                    xmlSablon.Kategori = ikat.kategori;
                    xmlSablon.Yanit = string.Empty;
                }
            }

            gdList.Add(xmlSablon);
        }
    }

    /// <summary>
    /// Ends the game after a wrong answer or a timeout: marks the cell wrong, closes SoruSor,
    /// empties the bar and swaps the button groups back. Offline mode then returns to the menu,
    /// while the other modes record the row, write the XML save and post it. The wrong-answer panel
    /// is hidden at the end, and a failed save shows it again with an error line.
    /// </summary>
    public void yanitYanlisProgress() {
        instance.progressPrefab.SetActive(true);
        isPressAccept = false;
        GameObject yanitYanlisPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("yanitYanlis").gameObject;
        GameObject _kategoriList = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("kategoriList").gameObject;
        GameObject buton = _kategoriList.transform.FindChild("Buton" + oyunSira + "_" + sutunSira).gameObject;
        imgKategori ikat = buton.GetComponent<imgKategori>();
        ikat.sonucBelirle("yanlis");
        progressBarIMG.GetComponent<RectTransform>().sizeDelta = new Vector2(0, progressBarIMG.GetComponent<RectTransform>().sizeDelta.y);
        GameObject _kolayliklarButonlari = GameObject.Find("oneNone").transform.FindChild("KolayliklarButonlari").transform.gameObject;
        _kolayliklarButonlari.SetActive(false);
        GameObject _butonlar = GameObject.Find("oneNone").transform.FindChild("Butonlar").transform.gameObject;
        _butonlar.SetActive(true);

        if (gameMode == "internetDown") {
            StartCoroutine(internetDownMenuyeDon());
        } else if (gameMode == "oneNone") {
            gameDataOlustur(Convert.ToInt32(ikat.gridPosition.y), ikat.kategori, "yanlis", oyunSira);
            // gameDataXMLKaydet returns the key that names the save file and is sent with the
            // request. Versus passes "new" or "devam" depending on gameDurum.
            string uniqueKey = clsGameDataProgressXML.gameDataXMLKaydet(gameMode, oyunSira, tur, gdList, "new");
            StartCoroutine(dbOyunKaydet(uniqueKey));
        } else if (gameMode == "versus") {
            if (gameDurum == "new") {
                gameDataOlustur(Convert.ToInt32(ikat.gridPosition.y), ikat.kategori, "yanlis", oyunSira);
                string uniqueKey = clsGameDataProgressXML.gameDataXMLKaydet(gameMode, oyunSira, tur, gdList, "new");
                StartCoroutine(dbVersusOyunKaydet(uniqueKey));
            } else {
                gameDataOlustur(Convert.ToInt32(ikat.gridPosition.y), ikat.kategori, "yanlis", oyunSira);
                string uniqueKey = clsGameDataProgressXML.gameDataXMLKaydet(gameMode, oyunSira, tur, gdList, "devam");
                StartCoroutine(dbVersusOyunKaydet(uniqueKey));
            }
        }
        yanitYanlisPanel.SetActive(false);
    }

    /// <summary>
    /// Saves a versus game. The mode, save key, user id, row reached, gold spent, level, score and
    /// versusOyuncuMode all go through Sifrele, and the opponent id does too, but only for a new
    /// game. The reply is '•'-separated and handled by its prefix. The first token carries a
    /// recipient id and a "true" flag that picks one of two notifications, then it blocks further
    /// play and loads gameMenu. The second token also carries the new level first and shows the
    /// level-up panel instead of leaving.
    /// </summary>
    public static IEnumerator dbVersusOyunKaydet(string uniqueID) {
        WWWForm wForm = new WWWForm();
        wForm.AddField("exprpeJB", aesClass.Sifrele(gameMode));
        wForm.AddField("pakEI7vPNC", aesClass.Sifrele(uniqueID));
        wForm.AddField("BOSggaajlG", aesClass.Sifrele(instance.userData.UserID));
        wForm.AddField("WS2Izjs80i", aesClass.Sifrele(oyunSira.ToString()));
        wForm.AddField("Tqn4weSq", aesClass.Sifrele(instance._oyundaHarcananAltin.ToString()));
        wForm.AddField("wA1Z7158", aesClass.Sifrele(zorlukSeviyesi.ToString()));
        wForm.AddField("gCM1V8nP", aesClass.Sifrele(instance.Skor.ToString()));
        wForm.AddField("expr33peJB", aesClass.Sifrele(versusOyuncuMode));

        if (gameDurum == "new") {
            wForm.AddField("VOPBE9q3", aesClass.Sifrele(gameManager.versusFBID));
        } else {
            wForm.AddField("VOPBE9q3", versusRakipFacebookID);
        }

        WWW www = new WWW("http://quiz.example/versusOyunKaydet.ashx", wForm);

        while (!www.isDone && string.IsNullOrEmpty(www.error)) {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error)) {
            // The recipient list is made new for each reply, so it holds only the id from this
            // reply.
            gameManager.meydanOneSignalUserIDList = new List<string>();
            string _getMessage = www.text;
            if (_getMessage.StartsWith("GOsXL9URtE")) {
                gameManager.meydanOneSignalUserIDList.Add(aesClass.Coz(_getMessage.Split('•')[1]));
                if (_getMessage.Split('•')[2] == "true") {
                    notificationManagerScript.versusNotificationYolla(gameManager.meydanOneSignalUserIDList, "Dülloya hazırmısın? Bilgini sına, cesaretini göster, beni ve diğerlerini geç...");
                } else {
                    notificationManagerScript.versusNotificationYolla(gameManager.meydanOneSignalUserIDList, "Ve Kazanan... Belli oldu.\n " + instance.userData.UserName + " ile oynadığın oyun sona erdi. Oyuna gir ve sonucu gör...");
                }

                // Keeps SoruSor and the power-ups closed until the scene changes.
                isPressAccept = false;
                instance.ozellikButonlarinaBasildimi = true;

                // An interstitial shows on every other finished game because the flag flips each
                // time; the banner is destroyed first.
                if (!gameManager._isReklamGosterildi) {
		            GoogleADManager.bannerView.Destroy();
                    GoogleADManager.ShowInterstitial();
                    gameManager._isReklamGosterildi = true;
                } else {
                    gameManager._isReklamGosterildi = false;
                }

                SceneManager.LoadScene("gameMenu");
            } else if (_getMessage.StartsWith("CQEM1QCWTL")) {
                // The level-up reply stays in this scene; SeviyeAtladinProgress later returns to
                // gameMenu.
                instance.seviyeUp.SetActive(true);
                GameObject _txtYeniSeviye = instance.seviyeUp.transform.FindChild("txtSeviye").gameObject;
                _txtYeniSeviye.GetComponent<Text>().text = _getMessage.Split('•')[1];
                gameManager.meydanOneSignalUserIDList.Add(aesClass.Coz(_getMessage.Split('•')[2]));
                if (_getMessage.Split('•')[3] == "true") {
                    notificationManagerScript.versusNotificationYolla(gameManager.meydanOneSignalUserIDList, "Dülloya hazırmısın? Bilgini sına, cesaretini göster, beni ve diğerlerini geç...");
                } else {
                    notificationManagerScript.versusNotificationYolla(gameManager.meydanOneSignalUserIDList, "Ve Kazanan... Belli oldu.\n " + instance.userData.UserName + " ile oynadığın oyun sona erdi. Oyuna gir ve sonucu gör...");
                }

                isPressAccept = false;
                instance.ozellikButonlarinaBasildimi = true;
                instance.progressPrefab.SetActive(false);
            }
        } else {
            // If the request fails, a new game's save file is deleted, the row's five records are
            // removed from gdList, and the wrong-answer panel shows an error line. A resumed game
            // keeps its file.
            Debug.Log(www.error);
            if (gameDurum == "new") {
                System.IO.File.Delete(Application.persistentDataPath + "/gameData/" + uniqueID + ".xml");
            }
            instance.gdList.RemoveRange(instance.gdList.Count - 5, 5);
            instance.progressPrefab.SetActive(false);
            GameObject yanitYanlisPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("yanitYanlis").gameObject;
            yanitYanlisPanel.SetActive(true);
            yanitYanlisPanel.transform.FindChild("txtTakilmaca").GetComponent<Text>().text = "Upps! Bir sorun var. Lütfen daha sonra dene.";
        }
    }

    /// <summary>
    /// Saves a solo game with the same fields as the versus save, minus the opponent parts. Here
    /// the first token must be the whole reply, while the level-up reply is matched by prefix and
    /// shows the level from field 1. Both success replies delete the local XML save in solo mode,
    /// and a failed request deletes it too before showing the error line.
    /// </summary>
    public static IEnumerator dbOyunKaydet(string uniqueID) {
        WWWForm wForm = new WWWForm();
        wForm.AddField("33exprpeJB", aesClass.Sifrele(gameMode));
        wForm.AddField("pakEI7vPNC", aesClass.Sifrele(uniqueID));
        wForm.AddField("BOSggaajlG", aesClass.Sifrele(instance.userData.UserID));
        wForm.AddField("WS2Izjs80i", aesClass.Sifrele(oyunSira.ToString()));
        wForm.AddField("Tqn4weSq", aesClass.Sifrele(instance._oyundaHarcananAltin.ToString()));
        wForm.AddField("wA1Z7158", aesClass.Sifrele(zorlukSeviyesi.ToString()));
        wForm.AddField("gCM1V8nP", aesClass.Sifrele(instance.Skor.ToString()));

        WWW www = new WWW("http://quiz.example/oyunKaydet.ashx", wForm);

        while (!www.isDone && string.IsNullOrEmpty(www.error)) {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error)) {
            string _getMessage = www.text;
            if (_getMessage == "GOsXL9URtE") {
                if (gameMode == "oneNone") {
                    if (System.IO.File.Exists(Application.persistentDataPath + "/gameData/" + uniqueID + ".xml")) {
                        System.IO.File.Delete(Application.persistentDataPath + "/gameData/" + uniqueID + ".xml");
                    }
                }
                isPressAccept = false;
                instance.ozellikButonlarinaBasildimi = true;

                // Uses the same every-other-game interstitial alternation as the versus save.
                if (!gameManager._isReklamGosterildi) {
		            GoogleADManager.bannerView.Destroy();
                    GoogleADManager.ShowInterstitial();
                    gameManager._isReklamGosterildi = true;
                } else {
                    gameManager._isReklamGosterildi = false;
                }

                SceneManager.LoadScene("gameMenu");
            } else if (_getMessage.StartsWith("CQEM1QCWTL")) {
                instance.seviyeUp.SetActive(true);
                GameObject _txtYeniSeviye = instance.seviyeUp.transform.FindChild("txtSeviye").gameObject;
                _txtYeniSeviye.GetComponent<Text>().text = _getMessage.Split('•')[1];
                if (gameMode == "oneNone") {
                    if (System.IO.File.Exists(Application.persistentDataPath + "/gameData/" + uniqueID + ".xml")) {
                        System.IO.File.Delete(Application.persistentDataPath + "/gameData/" + uniqueID + ".xml");
                    }
                }
                isPressAccept = false;
                instance.ozellikButonlarinaBasildimi = true;
                instance.progressPrefab.SetActive(false);
            }
        } else {
            Debug.Log(www.error);
            System.IO.File.Delete(Application.persistentDataPath + "/gameData/" + uniqueID + ".xml");
            instance.progressPrefab.SetActive(false);
            GameObject yanitYanlisPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("yanitYanlis").gameObject;
            yanitYanlisPanel.SetActive(true);
            yanitYanlisPanel.transform.FindChild("txtTakilmaca").GetComponent<Text>().text = "Upps! Bir sorun var. Lütfen daha sonra dene.";
        }
    }

    public void SeviyeAtladinProgress() {
        SceneManager.LoadScene("gameMenu");
    }

    public IEnumerator internetDownMenuyeDon() {
        yield return new WaitForSeconds(0f);
        SceneManager.LoadScene("gameMenu");
    }

    /// <summary>
    /// Skips the current row as if every cell had been answered right. It is free when the pending
    /// bonus is "satirgec"; otherwise it costs 8, and the || skips the purchase for the bonus. It
    /// adds 1 to the score, records the row with "hepsiDogru", advances, rolls the new row, and
    /// from oyunSira 3 on adds a row as yanitDogruProgress does. The roulette starts before the new
    /// row is built, which works because row oyunSira already exists.
    /// </summary>
    public void birUstSatiraGec() {
        if (ozellikButonlarinaBasildimi == false) {
            if (sansKategori == "satirgec" || ozellikSatinAl("birUstSatiraGec", 8)) {
                Debug.Log("bir üst satıra geç: " + gameManager.gameSkor);
                GameObject _kategoriList = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("kategoriList").gameObject;
                GameObject buton = _kategoriList.transform.FindChild("Buton" + oyunSira + "_0").gameObject;
                imgKategori ikat = buton.GetComponent<imgKategori>();

                for (int i = 0; i < 5; i++) {
                    buton = _kategoriList.transform.FindChild("Buton" + oyunSira + "_" + i).gameObject;
                    ikat = buton.GetComponent<imgKategori>();
                    ikat.sonucBelirle("dogru");
                }

                // With "hepsiDogru", gameDataOlustur ignores the column and category passed here.
                gameDataOlustur(Convert.ToInt32(ikat.gridPosition.y), ikat.kategori, "hepsiDogru", oyunSira);
                skoraEkle(1);
                oyunSira += 1;
                KategorileriKaristir();
                if (oyunSira > 2) {
                    generateMap(oyunSira + 4, oyunSira + 3);
                    _kategoriList.GetComponent<RectTransform>().position = new Vector3(_kategoriList.GetComponent<RectTransform>().position.x, _kategoriList.GetComponent<RectTransform>().position.y - 263, _kategoriList.GetComponent<RectTransform>().position.z);
                }
            }
        }
    }

    /// <summary>
    /// Opens the category picker unless the roulette is running.
    /// </summary>
    public void KategoriSectir() {
        if (ozellikButonlarinaBasildimi == false) {
            GameObject kategoriSec = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("kategoriSec").gameObject;
            kategoriSec.SetActive(true);
        }
    }

    /// <summary>
    /// Puts the picked category on the middle cell (column 2) of the current row and calls that
    /// cell's sanssizSoruGetir. It is free with the "kategorisec" bonus and costs 6 otherwise. The
    /// bonus is cleared so it cannot be used twice.
    /// </summary>
    public void secilenKategoriSoruGetir(string _kategori) {
        if (sansKategori == "kategorisec" || ozellikSatinAl("KategoriSectir", 6)) {
            sansKategori = string.Empty;
            GameObject _kategoriList = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("kategoriList").gameObject;
            GameObject buton = _kategoriList.transform.FindChild("Buton" + oyunSira + "_2").gameObject;
            imgKategori ikat = buton.GetComponent<imgKategori>();
            ikat.kategori = _kategori;
            ikat.kategoriAyarla();
            ikat.sanssizSoruGetir();

            GameObject kategoriSec = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("kategoriSec").gameObject;
            kategoriSec.SetActive(false);
        }
    }

    /// <summary>
    /// Declines the free choice: the bonus is dropped and the picker closes.
    /// </summary>
    public void vazgectimKaderimeRaziyim() {
        sansKategori = string.Empty;
        GameObject kategoriSec = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("kategoriSec").gameObject;
        kategoriSec.SetActive(false);
    }

    /// <summary>
    /// Pays the given amount and stops the countdown for the current question, leaving the bar
    /// where it is.
    /// </summary>
    public void zamaniDurdur(int dusulecekAltinSayisi) {
        if (ozellikButonlarinaBasildimi == false) {
            if (ozellikSatinAl("zamaniDurdur", dusulecekAltinSayisi)) {
                CancelInvoke("geriSay");
            }
        }
    }

    /// <summary>
    /// Pays 3 and hides two wrong answers by turning their buttons 90° about y. It picks random
    /// buttons until it has two hits, refusing the right answer and the button hidden just before,
    /// so the two are different. Example: 2 (wrong) hides C, 2 again is refused, 0 (right) is
    /// refused, and 3 hides D. It can be used once per question.
    /// </summary>
    public void ikiYanitEle() {
        if (ikiYanitElendimi == false) {
            if (ozellikSatinAl("ikiYantEle", 3)) {
                System.Random _rastgele = new System.Random();
                int _adet = 2; //2 YANIT ELE
                // 9 matches no button index, so any button can be picked first.
                int sonEleYanit = 9;

                GameObject sorulaPanel = GameObject.Find("oneNone").transform.FindChild("gameContainer").transform.FindChild("SorulaPanel").gameObject;
                while (_adet > 0) {
                    switch (_rastgele.Next(0, 4)) {
                        case 0:
                            GameObject _yanitA = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitA").transform.FindChild("txtYanitA").gameObject;
                            if (aesClass.Sifrele(_yanitA.GetComponent<Text>().text) != sifreliDogruYanit && sonEleYanit != 0) {
                                sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitA").transform.Rotate(0f, 90f, 0f);
                                _adet -= 1;
                                sonEleYanit = 0;
                                ikiYanitElendimi = true;
                            }
                            break;
                        case 1:
                            GameObject _yanitB = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitB").transform.FindChild("txtYanitB").gameObject;
                            if (aesClass.Sifrele(_yanitB.GetComponent<Text>().text) != sifreliDogruYanit && sonEleYanit != 1) {
                                sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitB").transform.Rotate(0f, 90f, 0f);
                                _adet -= 1;
                                sonEleYanit = 1;
                                ikiYanitElendimi = true;
                            }
                            break;
                        case 2:
                            GameObject _yanitC = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitC").transform.FindChild("txtYanitC").gameObject;
                            if (aesClass.Sifrele(_yanitC.GetComponent<Text>().text) != sifreliDogruYanit && sonEleYanit != 2) {
                                sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitC").transform.Rotate(0f, 90f, 0f);
                                _adet -= 1;
                                sonEleYanit = 2;
                                ikiYanitElendimi = true;
                            }
                            break;
                        case 3:
                            GameObject _yanitD = sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitD").transform.FindChild("txtYanitD").gameObject;
                            if (aesClass.Sifrele(_yanitD.GetComponent<Text>().text) != sifreliDogruYanit && sonEleYanit != 3) {
                                sorulaPanel.transform.FindChild("butonTasiyici").transform.FindChild("btnYanitD").transform.Rotate(0f, 90f, 0f);
                                _adet -= 1;
                                sonEleYanit = 3;
                                ikiYanitElendimi = true;
                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pays 3 to allow one extra wrong pick on this question. YanitKontrol clears it when a wrong
    /// answer ends the question.
    /// </summary>
    public void cifteSans() {
        if (cifteSansVerildimi == false) {
            if (ozellikSatinAl("cifteSans", 3)) {
                cifteSansVerildimi = true;
            }
        }
    }

    /// <summary>
    /// Pays 3 and asks a new question for the same category and cell.
    /// </summary>
    public void yeniSoru() {
        if (ozellikSatinAl("yeniSoru", 3)) {
            StartCoroutine(SoruSor(anlikKategori, sutunSira));
        }
    }

    /// <summary>
    /// Called by geriSay at the time limit. The timeout counts as a wrong answer in solo and versus
    /// and ends a meydan contest.
    /// </summary>
    public void anaMenuyeDon() {
        if (gameMode == "versus" || gameMode == "oneNone") {
            yanitYanlisProgress();
        }

        if (gameMode == "meydan") {
            yarismaBitti();
        }
    }

    /// <summary>
    /// Pays for a power-up from the balance on the gold label, not from gameManager.gameSkor, so
    /// Convert.ToInt32 needs the label to hold an integer. The cost must be strictly below the
    /// balance. With 10 gold, a cost of 4 leaves 6 and adds 4 to _oyundaHarcananAltin; with 4 gold,
    /// a cost of 4 fails and switches to the gold purchase screen.
    /// </summary>
    public bool ozellikSatinAl(string _ozellik, int _dusulecekPuan) {
        int _oyundakiGuncelSkor = Convert.ToInt32(txtGenelAltin.GetComponent<Text>().text);

        if (_dusulecekPuan < _oyundakiGuncelSkor) {
            txtGenelAltin.GetComponent<Text>().text = (_oyundakiGuncelSkor - _dusulecekPuan).ToString();
            gameManager.gameSkor = _oyundakiGuncelSkor - _dusulecekPuan;
            _oyundaHarcananAltin += _dusulecekPuan;
            Debug.Log("Oyun Güncel Altın Sayısı: " + gameManager.gameSkor.ToString());
            return true;
        } else {
            gameManager.instance.oneNone.SetActive(false);
            gameManager.instance.wellcome.SetActive(false);
            gameManager.instance.gameMenu.SetActive(false);
            gameManager.instance.wellcomeASPrefab.SetActive(true);
            return false;
        }
    }

    /// <summary>
    /// Opens the gold purchase screen directly, hiding the game and menu panels the same way a
    /// failed purchase does.
    /// </summary>
    public void altinAlmaProseduru() {
        gameManager.instance.oneNone.SetActive(false);
        gameManager.instance.wellcome.SetActive(false);
        gameManager.instance.gameMenu.SetActive(false);
        gameManager.instance.wellcomeASPrefab.SetActive(true);
    }

    /// <summary>
    /// Gold and lives both go through satinAlinanAltiniKaydetGM; only the kind string differs.
    /// </summary>
    public void altinSatinAlGM(int altin) {
        StartCoroutine(satinAlinanAltiniKaydetGM(altin, "altin"));
    }

    public void canSatinAl(int can) {
        StartCoroutine(satinAlinanAltiniKaydetGM(can, "can"));
    }

    /// <summary>
    /// Records a gold or lives award on the server, sending the amount, the kind and the user id
    /// through Sifrele. On the expected reply, gold is added to the label balance and to
    /// gameManager.gameSkor, lives are added to gameManager.gameCan, and the purchase panel closes.
    /// On an error only a log line is written. The spinner is hidden in every case.
    /// </summary>
    private IEnumerator satinAlinanAltiniKaydetGM(int altin, string madde) {
        progressPrefab.SetActive(true);
        WWWForm wForm = new WWWForm();
        wForm.AddField("gg8jWE5n", aesClass.Sifrele(altin.ToString()));
        wForm.AddField("MhMtacd3", aesClass.Sifrele(madde));
        wForm.AddField("5ESbXXer", aesClass.Sifrele(userData.UserID));

        WWW www = new WWW("http://quiz.example/altinKaydet.ashx", wForm);

        while (!www.isDone && string.IsNullOrEmpty(www.error)) {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error)) {
            string _getMessage = www.text;

            if (_getMessage == "9tM2uEom") {
                if (madde == "altin") {
                    int eldekiAltin = Convert.ToInt32(txtGenelAltin.GetComponent<Text>().text);
                    txtGenelAltin.GetComponent<Text>().text = (eldekiAltin + altin).ToString();
                    gameManager.gameSkor = eldekiAltin + altin;
                } else if (madde == "can") {
                    gameManager.gameCan += altin;
                }

                altinSatinAlPrefab.SetActive(false);
            }
        } else {
            Debug.Log("Altın Kaydedilemedi");
        }

        progressPrefab.SetActive(false);
    }

}
