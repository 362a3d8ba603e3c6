using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hides the button's parent, so the button must sit directly under the menu root; it is hidden
/// along with it, so reopening must go through another object.
/// </summary>
public class CloseThisMenu : MonoBehaviour
{
    [SerializeField] Button closeThisMenuButton;

    //private void Awake()
    //
    //Awake event thats usualy is run before Start scripts event
    private void Awake()
    {
        //assing close this menu buttons callback function
        closeThisMenuButton.onClick.AddListener(delegate { CloseThisMenuNow(); });
    }//private void Awake() end






    //CloseThisMenuNow()
    //
    //close object specified as a closer script component and uses button component as a way to close that object specified
    private void CloseThisMenuNow()
    {
        //close this specified menu by specified close this menu buttons as a close button
        closeThisMenuButton.transform.parent.gameObject.SetActive(false);
    }//CloseThisMenuNow() END
}//public class CloseThisMenu : MonoBehaviour END
