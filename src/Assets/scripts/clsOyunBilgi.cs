/*
 * Mutable record for one entry of game data: game, user and order numbers, five category names, an
 * answer column order and two correctness flags. Every property passes straight through to its
 * private field without validation. A new instance therefore holds 0 in the int fields, false in
 * both flags and null in every string.
 */
namespace Assets.scripts
{
    public class clsOyunBilgi
    {
        #region MEMBERS

        /// <summary>
        /// Unlike OyunID and UserID, this identifier is a string, so it keeps its exact text,
        /// leading zeros included, and compares as text rather than as a number.
        /// </summary>
        private string _oyunBilgiID;
        private int _oyunID;
        private int _userID;
        private int _oyunSira;
        /// <summary>
        /// Five separate category slots rather than an array, so code that walks them must name
        /// each property. A slot left unset stays null, not empty.
        /// </summary>
        private string _kategori1;
        private string _kategori2;
        private string _kategori3;
        private string _kategori4;
        private string _kategori5;
        private int _yanitSutunSira;
        private bool _isYanitDogru;
        private bool _isKompleDogrumu;

        #endregion

        #region PROPERTIES

        public bool IsKompleDogrumu
        {
            get { return _isKompleDogrumu; }
            set { _isKompleDogrumu = value; }
        }

        public bool IsYanitDogru
        {
            get { return _isYanitDogru; }
            set { _isYanitDogru = value; }
        }

        public int YanitSutunSira
        {
            get { return _yanitSutunSira; }
            set { _yanitSutunSira = value; }
        }

        public string Kategori5
        {
            get { return _kategori5; }
            set { _kategori5 = value; }
        }

        public string Kategori4
        {
            get { return _kategori4; }
            set { _kategori4 = value; }
        }

        public string Kategori3
        {
            get { return _kategori3; }
            set { _kategori3 = value; }
        }

        public string Kategori2
        {
            get { return _kategori2; }
            set { _kategori2 = value; }
        }

        public string Kategori1
        {
            get { return _kategori1; }
            set { _kategori1 = value; }
        }


        public int OyunSira
        {
            get { return _oyunSira; }
            set { _oyunSira = value; }
        }

        public int UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        public int OyunID
        {
            get { return _oyunID; }
            set { _oyunID = value; }
        }

        public string OyunBilgiID
        {
            get { return _oyunBilgiID; }
            set { _oyunBilgiID = value; }
        }

        #endregion
    }
}
