/*
 * Holds three public static arrays of Turkish text for play without an internet connection: 18
 * joke question texts, 17 joke answer options and 10 category names. The fields are neither
 * readonly nor copied on read, so code that writes an element changes that text for every later
 * reader. Nothing here pairs the arrays by index.
 */
namespace Assets.scripts
{
    public class clsInternetDown
    {
        /// <summary>
        /// Joke question texts, 18 entries at indices 0 to 17. Several of them talk about the
        /// missing connection or tell the player to press any option, so none of them holds a real
        /// correct answer.
        /// </summary>
        public static string[]  internetDownAbukSorular = 
                                  {
                                      "Şimdi internet te yok. Ne sorsam ki? Sen boşver soruyu. f şıkkına bas bence"
                                      ,"İnternet olmayınca ne kadar zevksiz değil mi? Kafana göre bas bir şıkka"
                                      ,"Uğraştırma beni. bas kafana göre"
                                      ,"Kategoriye uygun bir soru bulamadım. Umarım sen de doğru yanıt diye birşey bulama"
                                      ,"Aradığınız oyuna ulaşılamıyor. Lütfen internete bağlanıp tekrar deneyiniz. Şimdi doğru yanıt için sinyal sesini beklemeyebilirsiniz"
                                      ,"Sinyal sesinden önce acil bir şıkka basınız"
                                      ,"Soru sormadığımız durumlarda, aşağıdakilerden hangisi doğru yanıttır"
                                      ,"İnternetsiz oyun, balkonsuz daltonlara benzer. Bu durumda, elimde kaç yaş üzüm kaldı"
                                      ,"Ayağını internetine göre uzat cümlesindeki uzat fiili gizli özneden ne kadar uzaktadır"
                                      ,"İnternet gerçek mi? Uzaylılar oyun oynayabilmek için dünyayı istila edecekler mi"
                                      ,"İnternetsiz oyun, aküsü bitmiş araba gibi itilirse çalışır mı"
                                      ,"İnternet almak için A noktasından B noktasına gitmeye gerek olmadığı durumlar nelerdir"
                                      ,"Napolyon, İnternet İnternet İnternet derken saatler kaçı gösteriyordu"
                                      ,"İnternet neyi ile meşhurdur"
                                      ,"Hadi soruyu tahmin et ve doğru yanıta bas :)"
                                      ,"İnternet olduğundan ve oyun oynamak için gerekli olduğundan haberi olmayan dünya üzerinde kaç insan vardır"
                                      ,"Bu kategori internetsiz cihazlar için soru içermiyor. O halde basacağın yanıt aşağıdakilerden hangisidir"
                                      ,"Doğru yanıtın üstünde en az iki şık daha var. Ayrıca altında da bir şık var. Ama kendisi doğru olduğunu bilmiyor. Peki doğru şık hangisi"
                                };

        /// <summary>
        /// Joke answer options, 17 entries at indices 0 to 16, one fewer than the questions, so an
        /// index that is valid for one array is not always valid for the other: index 17 exists
        /// only for questions. Entries 3 to 6 name options A to D only as text, and nothing here
        /// ties them to actual option slots.
        /// </summary>
        public static string [] internetDownAbukYanitlar = 
                                    {
                                        "Doğru yanıt benim"
                                        ,"İtiraf ediyorum doğru değilim"
                                        ,"Bir doğru var benden dışarı"
                                        ,"Yanıt A şıkkı"
                                        ,"Yanıt B şıkkı"
                                        ,"Yanıt C şıkkı"
                                        ,"Yanıt D şıkkı"
                                        ,"Bende bilmiyorum yanıtı"
                                        ,"Bu soruyu duymuştum daha önce"
                                        ,"İnternetin yalanları bunlar"
                                        ,"Bence kalbinin sesini dinle bas birimize"
                                        ,"Mesuliyet alamam"
                                        ,"O şık doğru, ben de katılıyorum"
                                        ,"Çok zor. Büyük bir yük"
                                        ,"Aslında yanıtı biliyorsun"
                                        ,"Bu soruyu bilirsen bir daha ki soruda gel yardımcı olucam"
                                        ,"Bak ellerim titriyor"
                                };

        /// <summary>
        /// Category names, 10 entries, all in upper case. BİLİM, BİLMECE, GENEL KÜLTÜR, MATEMATİK,
        /// SİNEMA and TARİH use the Turkish dotted capital İ. Upper-casing "bilim" with the
        /// invariant culture gives BILIM, which an ordinal comparison does not match. Upper-casing
        /// under the Turkish culture gives the spelling used here.
        /// </summary>
        public static string [] internetDownAbukKategoriler = 
                                    {
                                        "BİLİM"
                                        ,"BİLMECE"
                                        ,"COĞRAFYA"
                                        ,"GENEL KÜLTÜR"
                                        ,"KELİMELER"
                                        ,"MATEMATİK"
                                        ,"SANAT"
                                        ,"SİNEMA"
                                        ,"SPOR"
                                        ,"TARİH"
                                    };
    }
}
