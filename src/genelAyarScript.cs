/*
 * On start, shows the sound setting held in sesManager._isSesVar by switching the sesleriCal
 * toggle to imgYes or imgNo.
 */
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class genelAyarScript : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        GameObject pnlGenelAyarlar = GameObject.Find("ayarlar").transform.FindChild("ayarlarBG").FindChild("pnlAyarlar").FindChild("pnlAyarlarContainer").FindChild("pnlGenelAyarlar").gameObject;
        // Read once in Start; later changes to _isSesVar are not reflected by this script.
        if (sesManager._isSesVar)
        {
            pnlGenelAyarlar.transform.FindChild("sesleriCal").FindChild("imgToggle").FindChild("imgYes").gameObject.SetActive(true);
            pnlGenelAyarlar.transform.FindChild("sesleriCal").FindChild("imgToggle").FindChild("imgNo").gameObject.SetActive(false);
        }
        else
        {
            pnlGenelAyarlar.transform.FindChild("sesleriCal").FindChild("imgToggle").FindChild("imgYes").gameObject.SetActive(false);
            pnlGenelAyarlar.transform.FindChild("sesleriCal").FindChild("imgToggle").FindChild("imgNo").gameObject.SetActive(true);
        }
    }
}
