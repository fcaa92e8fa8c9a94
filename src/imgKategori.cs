/*
 * Handles taps on one category cell of the game grid. A tap counts only when gridPosition.x equals
 * gameContainer.oyunSira. About one tap in ten triggers one of six bonus outcomes through
 * gameContainer.SansliKerata. Otherwise the cell starts gameContainer.SoruSor for its category and
 * column (gridPosition.y).
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class imgKategori : MonoBehaviour, IPointerDownHandler
{
    public Vector2 gridPosition;
    public string kategori;

    private static readonly string[] sanslar = { "5", "10", "50", "100", "kategorisec", "satirgec" };

    public void kategoriAyarla()
    {
        transform.FindChild("txtKategori").GetComponent<Text>().text = gameContainer.kategoriGetir(kategori);
    }

    public void sonucBelirle(string sonuc)
    {
        kategoriAyarla();
        // Any sonuc other than "dogru" or "yanlis" hides both marks.
        transform.FindChild("imgDogru").gameObject.SetActive(sonuc == "dogru");
        transform.FindChild("imgYanlis").gameObject.SetActive(sonuc == "yanlis");
    }

    public void sanssizSoruGetir()
    {
        StartCoroutine(gameContainer.SoruSor(kategori, (int)gridPosition.y));
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if ((int)gridPosition.x != gameContainer.oyunSira)
        {
            return;
        }

        // Range(0, 10) gives 0 to 9, so 0 comes up one time in ten.
        if (Random.Range(0, 10) == 0)
        {
            // Each of the six entries is equally likely.
            gameContainer.SansliKerata(sanslar[Random.Range(0, sanslar.Length)], kategori, (int)gridPosition.y);
        }
        else
        {
            sanssizSoruGetir();
        }
    }
}
