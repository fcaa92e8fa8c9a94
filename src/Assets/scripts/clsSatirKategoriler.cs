/*
 * Holds one private category name field that no member reads or writes.
 */
namespace Assets.scripts
{
    public class clsSatirKategoriler
    {
        private string kategoriAd;
    }
}
