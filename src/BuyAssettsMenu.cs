using UnityEngine;
using UnityEngine.UI;

//opens and closes buy interface panels
public class BuyAssettsMenu : MonoBehaviour
{
    //all possible buy interfaces ui buttons script references that we need to be able to open and close
    [SerializeField] Button[] allAssettsListMenuButts;

    //all possible buy interfaces ui objects (buttons pivot objects) references that we need to able to open and close.
    //They are a bit difference from buttons because buttons refrences only refer to buttons and if we set parent of that button
    //to inactive, button itself going to be inactive as well so we cant open that parent again through those button references
    //to fix that we need to store references to those pivot objects
    [SerializeField] GameObject[] allAssettsListMenuObjs;


    //this is used to get lock and unlock bool status
    [SerializeField] AssettsListMenu[] allAssettsListMenuScripts;

    /// <summary>
    /// Defaults to 0 and is never reset, so OnEnable first closes the panel left open before the
    /// menu was hidden, which CloseThisMenu already closed, and then opens panel 0. The three panel
    /// arrays must therefore be non-empty, the same length and in the same order.
    /// </summary>
    int currOpenedAssettListIndex;

    //refreces to confirm purchase and reject empty money and money menu objects menus and buttons
    [SerializeField] GameObject confirmPurchaseMenuObj;
    /// <summary>
    /// Element 0 confirms the purchase and element 1 only hides the confirm window, so at least two
    /// buttons are required in that order.
    /// </summary>
    [SerializeField] Button[] confirmPurchaseMenuButts;
    /// <summary>
    /// Both reject windows are only ever shown by the two public methods below; nothing in this
    /// class hides them again.
    /// </summary>
    [SerializeField] GameObject rejectPurchaseForMoneyObj;
    [SerializeField] GameObject rejectPurchaseForXPObj;


    //button to close this menu
    [SerializeField] Button closeThisMenuButt;


    //used to set sprite colors on buttons throug script
    Color disabledColor = new Color32(255, 255, 255, 125);
    Color enabledColor = new Color32(255, 255, 255, 255);



    //return multiDimentastional array to access all disposable instance count in the game
    public int[][] GetAllAssettsCount()
    {
        // Each inner array lines up by index with the same row of GetAllAssettsPrices, rows being
        // cars, trailers, garages; for example the third garage entry is 2 here and 300 there. New
        // arrays are built on each call, so a caller may change the result without affecting later
        // calls.
        int[] cars = { 0, 1, 3, 7, 10 };
        int[] trailers = { 0, 1, 3, 7, 10 };
        int[] garages = { 0, 1, 2 };

        return new int[][] { cars, trailers, garages };
    }//public int[][] GetAllAssettsCount() end




    //return multiDimentastional array to access all disposable instance costs in the game (prices)
    public int[][] GetAllAssettsPrices()
    {
        //cars and trailers dont need money value. their value only in xp
        int[] cars = { 2, 5, 6, 8, 10 };
        // Rows must keep the same order and lengths as GetAllAssettsCount, because entries are
        // paired by index.
        int[] trailers = { 5, 6, 7, 8, 10 };

        int[] garages = { 100, 200, 300 };

        return new int[][] { cars, trailers, garages };
    }//public int[][] GetAllAssettsPrices() end



    //return all game garages max buy vehicle capacity numbers
    public int[] GetAllGaragesMaxBuyVehicleCapacityNumbers()
    {
        //int number of array elements must be equal to each garage type generated on map and also max buy value for each opposite garage (0 means reaching max value)
        int[] garages = { 6, 4, 3 };

        // Only the first three entries are copied out, so adding a garage type means adding an
        // element here as well.
        return new int[] { garages[0], garages[1], garages[2] };
    }//public int[] GetAllGaragesMaxBuyVehicleCapacityNumbers() end



    //private void OnEnable()
    //
    //OnEnable event that called after each time after object become inactive and active 
    private void OnEnable()
    {
        //open first buy interface window as first time its object become active before we open any opther window
        OpenNewAssettsList(0);
    }//private void OnEnable() end




    //private void Awake()
    //
    //Awake event thats usualy is run before Start scripts event
    private void Awake()
    {
        //assign applycart and edit cart butons listeners events that call functions below
        confirmPurchaseMenuButts[0].onClick.AddListener(delegate { BuySelectedAssett(); });
        // Cancelling only hides the confirm window, so that a buy button opens it again; no panel
        // refresh follows because nothing was bought.
        confirmPurchaseMenuButts[1].onClick.AddListener(delegate { ChangeConfirmPurcaseMenuStatus(false); MyGameManager.instance.ResetButtonPressedStatus(); });

        //assign all buy interface panels buttons events that call function below
        for (int a = 0; a < allAssettsListMenuButts.Length; a++)
        {
            //temporarly save the currecnt loop index
            int newButtIndex = a;

            //assign function  callings here
            allAssettsListMenuButts[a].onClick.AddListener(delegate { OpenNewAssettsList(newButtIndex); });
        }//for (int a = 0; a < allAssettsListMenuButts.Length; a++) end



        //assing close this menu buttons callback function
        closeThisMenuButt.onClick.AddListener(delegate { CloseThisMenu(); });
    }//private void Awake() end




    //private void OpenNewAssettsList(int newAssettListIndex)
    //
    //opens new index buy interface window by speific index number
    //also this does set right index button to disabled state this prevents further clicks after interface already opened
    private void OpenNewAssettsList(int newAssettListIndex)
    {
        //close prev opened buy interface window and all closing actions that come with it
        ClosePrevAssettsList();


        //change boy interface show status of new selected interface index
        allAssettsListMenuObjs[newAssettListIndex].SetActive(true);


        //change boy interface lock status of new selected interface index
        allAssettsListMenuScripts[newAssettListIndex].ChangeInterfaceLockStatus(true, false, false);


        //save currently opened window index for future usage
        currOpenedAssettListIndex = newAssettListIndex;


        //change ui button color to represent clicable and unclickable states
        allAssettsListMenuButts[currOpenedAssettListIndex].targetGraphic.color = disabledColor;
        // The open panel's tab is dimmed to alpha 125 of 255 and made non-interactable, so
        // clicking it cannot close and reopen the panel already shown.
        allAssettsListMenuButts[currOpenedAssettListIndex].interactable = false;
    }//private void OpenNewAssettsList(int newAssettListIndex) end




    //private void ClosePrevAssettsList()
    //
    //closes prev selected buy interface window
    private void ClosePrevAssettsList()
    {
        //change boy interface lock status of prev selected interface index
        allAssettsListMenuScripts[currOpenedAssettListIndex].ChangeInterfaceLockStatus(false, false, false);


        //change boy interface show status of prev selected interface index
        allAssettsListMenuObjs[currOpenedAssettListIndex].SetActive(false);


        //change ui button color to represent clicable and unclickable states
        allAssettsListMenuButts[currOpenedAssettListIndex].targetGraphic.color = enabledColor;
        // Restoring the tab before the next panel opens lets OpenNewAssettsList reopen the same
        // index: the tab is re-enabled here and disabled again right after, which
        // BuySelectedAssett relies on to refresh the counts.
        allAssettsListMenuButts[currOpenedAssettListIndex].interactable = true;
    }//private void ClosePrevAssettsList() end




    //private void BuySelectedAssett()
    //
    //buys selected in confirm purchase menu assett 
    private void BuySelectedAssett()
    {
        //call opened buy interface window function that does actual purchase work
        allAssettsListMenuScripts[currOpenedAssettListIndex].BuySelectedAssettFromConfirm();


        //reopen same buy interface window to refresh assetts count of buttons
        OpenNewAssettsList(currOpenedAssettListIndex);
    }//private void BuySelectedAssett() end




    //public void ChangeConfirmPurcaseMenuStatus(bool newStatus)
    //
    //changes confirm equipment purchase status by this script function calling from AssettsListMenu script or from this script awake function
    public void ChangeConfirmPurcaseMenuStatus(bool newStatus)
    {
        //set this screen status of new status
        confirmPurchaseMenuObj.SetActive(newStatus);
    }//public void ChangeConfirmPurcaseMenuStatus(bool newStatus) end




    //public void OpenRejectPurcaseForMoneyMenu()
    //
    //opens reject purchase menu for not having enough of money to buy selected option
    public void OpenRejectPurcaseForMoneyMenu()
    {
        //set reject interface text and buttons
        rejectPurchaseForMoneyObj.SetActive(true);
    }//public void OpenRejectPurcaseForMoneyMenu() end



    //public void OpenRejectPurcaseForXPMenu()
    //
    //opens reject purchase menu for not having enough of xp to buy selected option
    public void OpenRejectPurcaseForXPMenu()
    {
        //set reject interface text and buttons
        rejectPurchaseForXPObj.SetActive(true);
    }//public void OpenRejectPurcaseForXPMenu() end





    //private void CloseThisMenu()
    //
    //use to close this game object
    private void CloseThisMenu()
    {
        //close prev opened buy interface window and all closing actions that come with it
        ClosePrevAssettsList();


        //close this object
        gameObject.SetActive(false);
    }//private void CloseThisMenu() end
}
