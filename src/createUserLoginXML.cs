/*
 * Saves and loads a small XML login file, userData.xml, in a gameData folder under
 * Application.persistentDataPath. CreateUserXML replaces any existing file with a user element
 * holding seven text child elements. getUserLoginData reads that file back into a userLoginData
 * object, matching children by element name. The two sides share only the path and the element
 * names, so renaming an element on one side makes the other silently skip it.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class createUserLoginXML : MonoBehaviour {
    public static void CreateUserXML( string _email, string _pass, string _platform, string _id,string _profileID,string _profileNameLastName,string _iTermsOK)
    {
       
        // The folder is created first because File.WriteAllText does not create missing
        // directories.
        string _path = Application.persistentDataPath;
        if (!Directory.Exists(_path + "/gameData"))
        {
            Directory.CreateDirectory(_path + "/gameData");
        }

        // The old file is deleted before the new document is built, so an exception between here
        // and the write leaves no userData.xml at all.
        if (File.Exists(_path + "/gameData/userData.xml"))
        {
            File.Delete(_path + "/gameData/userData.xml");
        }

        XmlDocument _xmlDoc = new XmlDocument();
       
        XmlElement _eRoot = _xmlDoc.CreateElement("user");
        _xmlDoc.AppendChild(_eRoot);

       

        XmlElement _eUser = _xmlDoc.CreateElement("email");
        _eUser.InnerText = _email;
        _eRoot.AppendChild(_eUser);

        _eUser = _xmlDoc.CreateElement("pass");
        _eUser.InnerText = string.Empty;
        _eRoot.AppendChild(_eUser);

        _eUser = _xmlDoc.CreateElement("platform");
        _eUser.InnerText = _platform;
        _eRoot.AppendChild(_eUser);


        _eUser = _xmlDoc.CreateElement("id");
        _eUser.InnerText = _id;
        _eRoot.AppendChild(_eUser);

        _eUser = _xmlDoc.CreateElement("fbProfileID");
        _eUser.InnerText = _profileID;
        _eRoot.AppendChild(_eUser);

        _eUser = _xmlDoc.CreateElement("fbProfileName");
        _eUser.InnerText = _profileNameLastName;
        _eRoot.AppendChild(_eUser);

        // Stored exactly as passed. The reader counts only the exact text True as true, so the
        // "false" passed by emailGirisKayit, or a lowercase "true", both read back as false.
        _eUser = _xmlDoc.CreateElement("isTermsOK");
        _eUser.InnerText = _iTermsOK;
        _eRoot.AppendChild(_eUser);

        _xmlDoc.AppendChild(_eRoot);
       
        File.WriteAllText(_path + "/gameData/userData.xml", _xmlDoc.OuterXml);
    }
    /// <summary>
    /// Returns a new userLoginData. When the folder or the file is missing, every field keeps its
    /// default (null strings, Id 0, IsTermsOK false), and those defaults are the only sign that
    /// nothing was loaded.
    /// </summary>
    public static userLoginData getUserLoginData()
    {
        userLoginData  _userLoginData = new userLoginData();
        string _path = Application.persistentDataPath;

        if (Directory.Exists(_path + "/gameData") && File.Exists(_path + "/gameData/userData.xml"))
        {
            XmlDocument _xmlDoc = new XmlDocument();
            // With XmlResolver set to null, Load does not fetch external DTDs or entities that the
            // file refers to.
            _xmlDoc.XmlResolver = null;
            _xmlDoc.Load(_path + "/gameData/userData.xml");

            // Every user element is visited. If there is more than one, values from later elements
            // overwrite earlier ones field by field.
            XmlNodeList _xUser = _xmlDoc.GetElementsByTagName("user");

            foreach (XmlNode _x in _xUser)
            {
                XmlNodeList _xu = _x.ChildNodes;
                foreach (XmlNode _xmlNode in _xu)
                {
                    if (_xmlNode.Name == "email")
                    {
                        _userLoginData.Mail = _xmlNode.InnerText;
                    }
                    else if (_xmlNode.Name == "pass")
                    {
                        _userLoginData.Pass = _xmlNode.InnerText;

                    }
                    else if (_xmlNode.Name == "platform")
                    {
                        _userLoginData.Platform = _xmlNode.InnerText;

                    }
                    else if (_xmlNode.Name == "id")
                    {
                        // "42" becomes 42. An empty or non-numeric id makes XmlConvert.ToInt32
                        // throw a FormatException, which ends the whole load.
                        _userLoginData.Id = XmlConvert.ToInt32(_xmlNode.InnerText);
                    }
                    else if (_xmlNode.Name == "fbProfileID")
                    {
                        _userLoginData.FPID = _xmlNode.InnerText;
                    }
                    else if (_xmlNode.Name == "fbProfileName")
                    {
                        _userLoginData.FPN = _xmlNode.InnerText;
                    }
                    else if (_xmlNode.Name == "isTermsOK")
                    {
                        // The match is exact and case-sensitive: "True" gives true, while "true",
                        // "false" or an empty element give false.
                        if (_xmlNode.InnerText == "True")
                            _userLoginData.IsTermsOK = true;
                        else
                            _userLoginData.IsTermsOK = false;
                    }

                }

            }
        }
        return _userLoginData;


    }

    /// <summary>
    /// Plain holder for the values read from the file. FPID and FPN take the fbProfileID and
    /// fbProfileName elements, and Pass takes the pass element.
    /// </summary>
    public class userLoginData
    {
        private string _platform;
        private string _mail;
        private string _pass;
        private string _FPID;
        private string _FPN;
        private int _id;
        private bool _isTermsOK;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string FPN
        {
            get { return _FPN; }
            set { _FPN = value; }
        }
        public string FPID
        {
            get { return _FPID; }
            set { _FPID = value; }
        }
        public string Pass
        {
            get { return _pass; }
            set { _pass = value; }
        }
        public string Mail
        {
            get { return _mail; }
            set { _mail = value; }
        }
        public string Platform
        {
            get { return _platform; }
            set { _platform = value; }
        }
        public bool IsTermsOK
        {
            get { return _isTermsOK; }
            set { _isTermsOK = value; }
        }
    }
}
