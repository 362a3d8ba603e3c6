/*
 * Connects the consent menu's two buttons to the scene's MyAdsManager. One records granted
 * consent, which hides the menu and initializes ads. The other opens the privacy policy link.
 */
using UnityEngine;
using UnityEngine.UI;
public class AdsConsentAndAppTracking : MonoBehaviour
{
    [SerializeField] private Button permissionGrantedButton;
    [SerializeField] private Button privayPolicyButton;


    // Start is called before the first frame update
    void Start()
    {
        // An unassigned button is skipped by the ?. operator instead of throwing.
        permissionGrantedButton?.onClick.AddListener(()=> SetUserConsent(true));
        privayPolicyButton?.onClick.AddListener(OpenPrivacyPolicyUrlPage);
    }


    //Acknowledging ConsentStatus
    void SetUserConsent(bool userConsentStatus)
    {
       // The manager is looked up at click time, so one must be active in the scene.
       FindObjectOfType<MyAdsManager>().SetUserConsent(userConsentStatus);
        print("//////////---------ConsentStatus>" + userConsentStatus);
    }


    //If User wants to see Privacy Policy
    void OpenPrivacyPolicyUrlPage()
    {
        OpenAdsManagerPrivacyPolicyPage();

    }

    void OpenAdsManagerPrivacyPolicyPage()
    {
        FindObjectOfType<MyAdsManager>().OpenPrivacyPolicyUrlPage();
    }
}
