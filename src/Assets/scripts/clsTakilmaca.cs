/*
 * Keeps one public static array of Turkish praise lines for a correctly answered question. Each
 * line ends with a smiley.
 */
namespace Assets.scripts
{
    public class clsTakilmaca
    {
        /// <summary>
        /// There are 13 entries, so valid indices run from 0 to 12. The field is not readonly, so
        /// writing an element, or assigning a new array, changes the lines for every later reader
        /// in the process.
        /// </summary>
        public static string[] abukDogruBilinenler = {   
                                                        "Yoksa.. Einstein'ın dil çıkardığı kişi siz misiniz :)"
                                                       ,"İlber Hocam gıptayla baktı :)"
                                                       ,"Şimdi dooooğru laboratuara... :)"
                                                       ,"Göbek adınız Zeki/Zekiye olmalı... :)"
                                                       ,"Bu soruyu bilen 156.256ncı kişisiniz. Sıkıntı Yok :)"
                                                       ,"Şampiyonlar liginde finale emin adımlarla yürüyoruz. Böyle devam, böyle devam... :)"
                                                       ,"Kolaydı ki :)"
                                                       ,"Sorun soruyu bilmek değil, Bu gururu asaletle taşımakta. İşte bütün mesele bu :)"
                                                       ,"Vayyyy. Bir dahaki sefere görüşürüz Rocky. Kolay oldu bu... :)"
                                                       ,"Evet bu sensin. Sensin bu EVETTT... :)"
                                                       ,"Nobele aday olmanı sağlayacağım. Ödülü kırışırız :)"
                                                       ,"Bulunmaz Hint Kumaşısın. Ama biz Kot giyiyoruz :)"
                                                       ,"Evet yeni bir gezegen keşfetmiş gibi gülmenizden belli, bu soruyu daha önce bilen milyonların oluşunu bilmediğiniz :)"
                                                };
    }
}
