/*
 * Runs a two-tap timing round. The first tap stops the horizontal bar and checks its world-space x
 * against -95..95, then reveals the vertical bar; the second stops that bar and checks its y is
 * within 100 units of merkez. oyunSira alternates between 1 and 2, and after the second tap both
 * results go to gameContainer.sonucDegerlendir. The static dikImageGizle clears the bar and
 * markers for the next round through the instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class kisaOyunManager : MonoBehaviour, IPointerDownHandler
{
    public static kisaOyunManager instance;
    createUserLoginXML.userLoginData usr;

    public GameObject dikImage, yatikImage;
    public GameObject merkez;

    private Animator yatikAnim;
    private Animator dikAnim;
    private int oyunSira = 1;

    private bool isDikAnimBasarili;
    private bool isYatikAnimBasarili;

    private void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start ()
    {
        dikAnim = dikImage.GetComponent<Animator>();
        // Speed grows with level, e.g. oyunSeviye 20 gives 1.3 + 0.1 = 1.4.
        dikAnim.speed = 1.3f + gameManager.oyunSeviye * 0.005f;
        dikImage.SetActive(false);
        
        yatikAnim = yatikImage.GetComponent<Animator>();
        yatikAnim.speed = 1.3f + gameManager.oyunSeviye * 0.005f;
    }
	
    public void OnPointerDown(PointerEventData eventData)
    {
        if (oyunSira == 1)
        {
            yatikAnim.Stop();
            // Bounds are inclusive: x = 95 counts as a hit, 95.1 as a miss.
            if (yatikImage.transform.GetComponent<RectTransform>().position.x >= -95f && yatikImage.transform.GetComponent<RectTransform>().position.x <= 95f)
            {
                transform.FindChild("solImageOK").gameObject.SetActive(true);
                isYatikAnimBasarili = true;
            }
            else
            {
                transform.FindChild("solImageNOTOK").gameObject.SetActive(true);
                isYatikAnimBasarili = false;
            }

            dikImage.SetActive(true);
            oyunSira++;
        }
        else if (oyunSira == 2)
        {
            dikAnim.Stop();
            // dikAnim.transform is the dikImage transform, so this checks the vertical bar against
            // merkez ± 100, e.g. merkez at y = 300 accepts 200..400.
            if ((dikAnim.transform.GetComponent<RectTransform>().position.y <= merkez.transform.position.y + 100f) && (dikAnim.transform.GetComponent<RectTransform>().position.y >= merkez.transform.position.y - 100f))
            {
                transform.FindChild("sagImageOK").gameObject.SetActive(true);
                isDikAnimBasarili = true;
            }
            else
            {
                transform.FindChild("sagImageNOTOK").gameObject.SetActive(true);
                isDikAnimBasarili = false;
            }

            // Reset before the result coroutine starts, so the next tap begins a new round.
            oyunSira = 1;
            StartCoroutine(gameContainer.instance.sonucDegerlendir(isDikAnimBasarili, isYatikAnimBasarili));
        }
    }

    public static void dikImageGizle()
    {
        instance.dikImage.SetActive(false);
        instance.transform.FindChild("solImageOK").gameObject.SetActive(false);
        instance.transform.FindChild("solImageNOTOK").gameObject.SetActive(false);
        instance.transform.FindChild("sagImageOK").gameObject.SetActive(false);
        instance.transform.FindChild("sagImageNOTOK").gameObject.SetActive(false);
    }
}
