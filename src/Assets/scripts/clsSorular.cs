/*
 * Mutable record for one question: its ID, its category ID, the question text and four answer
 * texts. The properties read and write their fields directly without checks, so a fresh instance
 * has 0 for both IDs and null for each text. It matches clsMeydanSoruClass except for the category
 * name that class adds.
 */
namespace Assets.scripts
{
    public class clsSorular
    {
        #region MEMBERS

        private int _soruID;
        private int _kategoriID;
        private string _soru;
        private string _yanitA;
        private string _yanitB;
        private string _yanitC;
        private string _yanitD;

        #endregion

        #region PROPERTIES

        public string YanitD
        {
            get { return _yanitD; }
            set { _yanitD = value; }
        }

        public string YanitC
        {
            get { return _yanitC; }
            set { _yanitC = value; }
        }

        public string YanitB
        {
            get { return _yanitB; }
            set { _yanitB = value; }
        }

        public string YanitA
        {
            get { return _yanitA; }
            set { _yanitA = value; }
        }

        public string Soru
        {
            get { return _soru; }
            set { _soru = value; }
        }
        public int KategoriID
        {
            get { return _kategoriID; }
            set { _kategoriID = value; }
        }

        public int SoruID
        {
            get { return _soruID; }
            set { _soruID = value; }
        }
        #endregion
    }
}
