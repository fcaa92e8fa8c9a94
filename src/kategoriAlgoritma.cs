/*
 * Picks five different categories out of the eight, in random order, for one grid row by drawing
 * without replacement from a copy of the list.
 */
using System.Collections.Generic;

public class kategoriAlgoritma
{
    private static readonly string[] kategoriler = { "Bilim", "Cografya", "Eglence", "GKultur", "Muzik", "Sanat", "Spor", "Tarih" };

    public static string[] Getir()
    {
        List<string> havuz = new List<string>(kategoriler);
        string[] satirKategori = new string[5];
        for (int i = 0; i < 5; i++)
        {
            // The upper bound is exclusive, so secilen is always a valid index while the pool
            // shrinks from 8 to 4.
            int secilen = UnityEngine.Random.Range(0, havuz.Count);
            satirKategori[i] = havuz[secilen];
            havuz.RemoveAt(secilen);
        }
        return satirKategori;
    }
}
