/*
 * Writes one game's progress as an XML file in a gameData folder under
 * Application.persistentDataPath and returns the file's key for later lookups. Cells are written
 * in list order. A cell whose SutunSira is 0 opens a new Satir element, and each later cell is
 * appended to the row opened last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

namespace Assets.scripts
{
    public class clsGameDataProgressXML
    {
        public class xmlSablon
        {
            public int OyunSira { get; set; }
            public int SutunSira { get; set; }
            public string Kategori { get; set; }
            public string Yanit { get; set; }
        }

        // Oyunun ilerleyişini gameData/ANAHTAR.xml olarak yazar: her satır için beş hücrenin SutunSira, Kategori, Yanit'ı.
        public static string gameDataXMLKaydet(string _gameMode, int _oyunSira, int _tur, List<xmlSablon> _gdList, string _durum)
        {
            // For "devam" the key is gameContainer.versusUniqueID, so the same file is
            // overwritten. Any other _durum gets a fresh GUID written as 32 hex digits with no
            // dashes.
            string _anahtar = _durum == "devam" ? gameContainer.versusUniqueID : Guid.NewGuid().ToString("N");
            string _path = Application.persistentDataPath + "/gameData";
            Directory.CreateDirectory(_path);

            XmlDocument _xmlDoc = new XmlDocument();
            XmlElement _eRoot = _xmlDoc.CreateElement("GameData");
            _eRoot.SetAttribute("Mode", _gameMode);
            _eRoot.SetAttribute("OyunSira", _oyunSira.ToString());
            _eRoot.SetAttribute("Tur", _tur.ToString());
            _xmlDoc.AppendChild(_eRoot);

            XmlElement _eSatir = null;
            foreach (xmlSablon _hucre in _gdList)
            {
                // The first cell must have SutunSira 0, or _eSatir is still null and AppendChild
                // throws NullReferenceException. Example: SutunSira 0,1,2,3,4,0,1 gives two rows,
                // of five cells and of two.
                if (_hucre.SutunSira == 0)
                {
                    _eSatir = _xmlDoc.CreateElement("Satir");
                    _eRoot.AppendChild(_eSatir);
                }

                string[,] _alanlar = { { "SutunSira", _hucre.SutunSira.ToString() }, { "Kategori", _hucre.Kategori }, { "Yanit", _hucre.Yanit } };
                for (int i = 0; i < 3; i++)
                {
                    XmlElement _eAlan = _xmlDoc.CreateElement(_alanlar[i, 0]);
                    _eAlan.InnerText = _alanlar[i, 1];
                    _eSatir.AppendChild(_eAlan);
                }
            }

            // WriteAllText replaces any file already saved under this key.
            File.WriteAllText(_path + "/" + _anahtar + ".xml", _xmlDoc.OuterXml);
            return _anahtar;
        }
    }
}
