using System.IO;
using UnityEngine;

public class sesManager
{
    // Kaydedilen ses tercihi: gameData/KGoESIE6.txt "sesvar" dışında bir şey söylemedikçe ses açık.
    public static bool _isSesVar
    {
        get
        {
            // The file is read and decrypted again on every access. Nothing is cached.
            string _path = Application.persistentDataPath + "/gameData/KGoESIE6.txt";
            return !File.Exists(_path) || aesClass.Coz(File.ReadAllText(_path)) == "sesvar";
        }
    }
}
