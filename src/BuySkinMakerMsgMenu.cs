using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Offers the paint shop purchase. Closing it hides this object and shows the shop menu buttons
/// again only when the main menu's active menu ID is 2; otherwise they stay as they are.
/// </summary>
public class BuySkinMakerMsgMenu : MonoBehaviour
{

  // Some More UI Objects
  [SerializeField] private Button BuyPaintShopButton, CloseThisMenuButton;

  // Some More UI Scripts Component
  [SerializeField] private CustomizationSceneManager CustomizationManagerScript;

  // Start Function
  private void Start() {

     // Check For Buy Paint Shop Button's Click
     BuyPaintShopButton.onClick.AddListener(BuyPaintShop);

     // Check For Close This Menu Button's Click
     CloseThisMenuButton.onClick.AddListener(Closethismenu);
  }

  // Buy Paint Shop Function
  private void BuyPaintShop() {

     // Buy Paint Shop Item By Calling Function From Customization Manager Script
     CustomizationManagerScript.BuySkinMakerShop();
  }

  // Close This Menu Function
  private void Closethismenu() {
   // Deactive This Menu Object
   this.gameObject.SetActive(false);

   // Check If Horse Customization Menu Is Open Or Not
   if (CustomizationManagerScript.GetActiveMenuID() == 2) {

   // Enable Back Horse Customization Menu
   CustomizationManagerScript.ToggleShopMenuButtons(true);
   }
  }

}
