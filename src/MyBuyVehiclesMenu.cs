using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Singleton menu for buying new and used trucks and trailers. The first instance to wake keeps the
/// static reference and any later copy destroys its own GameObject.
/// </summary>
public class MyBuyVehiclesMenu : MonoBehaviour
{
    //This is a allBuyVehiclesMenuScript.
   public static MyBuyVehiclesMenu instance;

    [SerializeField] private CustomizationSceneManager customizationManagerScript;

    [SerializeField] private GameObject buyVehiclesMainMenu; //This is the Main Menu on top of the screen
    [SerializeField] private Button[] allBuyVehiclesMenuButts;
    private int activeBuyVehiclesMenuIndex;

    [SerializeField] private Button closeCurrSectionMenuButt;

    [SerializeField] private GameObject universalButtsObj; //This is a child of the buyVehiclesMainMenu, it contains the Exit&Rotate buttons.

    [SerializeField] private GameObject trucksTypeButtsObj; //This is the TrucksType button list (Semi or Rigid)
    [SerializeField] private Button[] trucksTypeButts;
    private int activeTrucksTypeListIndex;
    [SerializeField] private GameObject semiTrucksModelVariantButtsObj; //This is the Semi Trucks List. ModelVariant refers to a list of trucks from 1 brand/model
    [SerializeField] private Button[] semiTrucksModelVariantButts;
    private int currSemiTruckModelVariantOnDisplayIndex; //This determines which list of semitrailer trucks is displayed in the upper left part of the screen.
    private int[][] newSemiTrucksIndexesLists; //The give the truck list to be displayed.
    private int currNewSemiTruckBrandArrayIndex; //The gives the truck within the brand to be display on screen.
    private int[] newRigidTrucksIndexesLists; //The give the truck list to be displayed.
    private int[] usedSemiTrucksIndexesList; //The used semi-trucks available to the player.
    private int[] usedRigidTrucksIndexesList; //The used rigid-trucks available to the player.
    private int[] trucksIndexesListToReShuffle; //Used to temporarily store the truck list to be re-organized by order acquisition.

    [SerializeField] private GameObject usedTrucksMenuItemsObj; //Will enable item to help choose used trucks

    [SerializeField] private GameObject trailersModelVariantButtsObj; //This is the Trailers List. ModelVariant refers to a list of trucks from 1 brand/model
    [SerializeField] private Button[] trailersModelVariantButts;
    private int currTrailerModelVariantOnDisplayIndex; //This determines which list of trailers is displayed in the upper left part of the screen.
    private int[][] trailersIndexesLists; //The give the trailers list to be displayed.
    private int currTrailerBrandArrayIndex; //The again give the trailer within the brand to be display on screen.

    [HideInInspector] public bool buyVehiclesMenuOpensTruckSelect; //Set by CustomizationSceneManager while this menu picks a truck for a job.

    //NOTE: To make all this data available through out the game, it must be saved/read to/from the customer save file. See CustomerDataSerialize.cs code.



    private void OnEnable()
    {
        // Shows again what OnDisable hid, with the last opened section.
        buyVehiclesMainMenu.SetActive(true);
        universalButtsObj.SetActive(true);
        OpenNewBuyVehiclesMenu(activeBuyVehiclesMenuIndex);
    }

    private void OnDisable()
    {
        // The close calls must run before the panels are hidden. CloseCurrTrailersList returns
        // early once its panel is inactive, which would leave the shown trailer button
        // non-interactable.
        CloseCurrTruckTypeList();
        CloseCurrTrailersList();

        universalButtsObj.SetActive(false);
        trucksTypeButtsObj.SetActive(false);
        semiTrucksModelVariantButtsObj.SetActive(false);
        usedTrucksMenuItemsObj.SetActive(false);
        trailersModelVariantButtsObj.SetActive(false);

        buyVehiclesMainMenu.SetActive(false);
    }


    private void Awake() //so this script (object) is ready before the CustomizationSceneManager.cs script's Start() occurs.
    {
        if (instance == null)
        {
           instance = this;
        }
        else
        {
            if (instance != this)
            {
               Destroy(gameObject);
            }
        }

        // The fallback is read in Awake, so CustomizationSceneManager.instance must already be set
        // here. Otherwise the field stays null and Start fails when it reads it.
        if(customizationManagerScript == null)
        customizationManagerScript = CustomizationSceneManager.instance;

        for (int i = 0; i < semiTrucksModelVariantButts.Length; i++)
        {
            // Copy the loop variable so each listener captures its own index. Capturing i itself
            // would give every button the final value of i.
            int NewIndex = i;
            semiTrucksModelVariantButts[i].onClick.AddListener(() => { ShowNewSemiTruckModelVariant(NewIndex);});
        }
        for (int i = 0; i < trailersModelVariantButts.Length; i++)
        {
            int NewIndex = i;
            trailersModelVariantButts[i].onClick.AddListener(() => { ShowNewTrailerModelVariant(NewIndex); });
        }
        for (int i = 0; i < allBuyVehiclesMenuButts.Length; i++)
        {
            int NewIndex = i;
            allBuyVehiclesMenuButts[i].onClick.AddListener(() => { OpenNewBuyVehiclesMenu(NewIndex); });
        }
        for (int i = 0; i < trucksTypeButts.Length; i++)
        {
            int NewIndex = i;
            trucksTypeButts[i].onClick.AddListener(() => { OpenTrucksTypeList(NewIndex); });
        }
        closeCurrSectionMenuButt.onClick.AddListener(ExitThisMenu);
    }

    private void Start()
    {
        // The lists must exist before SupplyNewSemiTruckModelVariantsList or
        // SupplyNewTrailerModelVariantsList runs, because both read the lists' lengths.
        OrganizeTrucksLists();
        OrganizeTrailersLists();

        if(customizationManagerScript.isIndependentCabSelectionMenu == true) //Specifically for the IndependentCabDraggedItems scene.
        {
            // The cab selection buttons map to truck type 0 (semi), truck type 1 (rigid) and buy
            // menu 3 (trailers).
            customizationManagerScript.semiTrucksButtonInCabSelection.onClick.AddListener(() => { OpenTrucksTypeList(0); });
            customizationManagerScript.rigidTrucksButtonInCabSelection.onClick.AddListener(() => { OpenTrucksTypeList(1); });
            customizationManagerScript.trailersButtonInCabSelection.onClick.AddListener(() => { OpenNewBuyVehiclesMenu(3); });
        }
    }



    private void ExitThisMenu()
    {
        buyVehiclesMainMenu.SetActive(false);

        customizationManagerScript.ClosebuyVehicleMenu(); //Since, in the prev(parent) method I disabled all buttons, I now enable all of them below.
    }

    
    /// <summary>
    /// Menu indexes 0 to 3 open truck types, used trucks, semi brands or trailers. Any index still
    /// has to be valid for allBuyVehiclesMenuButts. The tab for the open menu is disabled so it
    /// cannot be reopened while showing.
    /// </summary>
    private void OpenNewBuyVehiclesMenu(int newMenuIndex)
    {
        CloseCurrBuyVehiclesMenu();

        switch(newMenuIndex)
        {
            case 0: trucksTypeButtsObj.SetActive(true); break;
            case 1: usedTrucksMenuItemsObj.SetActive(true); break;
            case 2: semiTrucksModelVariantButtsObj.SetActive(true); break;
            case 3: trailersModelVariantButtsObj.SetActive(true); break;
        }

        activeBuyVehiclesMenuIndex = newMenuIndex;
        allBuyVehiclesMenuButts[activeBuyVehiclesMenuIndex].interactable = false;
    }

    private void CloseCurrBuyVehiclesMenu()
    {
        // activeBuyVehiclesMenuIndex starts at 0, so the first call closes the truck type panel
        // and re-enables tab 0.
        switch (activeBuyVehiclesMenuIndex)
        {
            case 0: trucksTypeButtsObj.SetActive(false); break;
            case 1: usedTrucksMenuItemsObj.SetActive(false); break;
            case 2: semiTrucksModelVariantButtsObj.SetActive(false); break;
            case 3: trailersModelVariantButtsObj.SetActive(false); break;
        }

        allBuyVehiclesMenuButts[activeBuyVehiclesMenuIndex].interactable = true;
    }


    //Both OpenTrucksTypeList(60 and CloseCurrTruckTypeList are specifically only "trucksTypeButts" list below:
    private void OpenTrucksTypeList(int newTruckTypeListIndex) //Either semi-trucks(0) or rigid-trucks(1)
    {
        // The previous type is closed first so exactly one type button is non-interactable. Type 0
        // shows the semi brand list and type 1 shows usedTrucksMenuItemsObj.
        CloseCurrTruckTypeList();

        trucksTypeButts[newTruckTypeListIndex].interactable = false;

        if (newTruckTypeListIndex == 0)
        semiTrucksModelVariantButtsObj.SetActive(true);

        if(newTruckTypeListIndex == 1)
        usedTrucksMenuItemsObj.SetActive(true);

        activeTrucksTypeListIndex = newTruckTypeListIndex;
    }

    private void CloseCurrTruckTypeList()
    {
        trucksTypeButts[activeTrucksTypeListIndex].interactable = true;

        if (activeTrucksTypeListIndex == 0)
        semiTrucksModelVariantButtsObj.SetActive(false);

        if (activeTrucksTypeListIndex == 1)
        usedTrucksMenuItemsObj.SetActive(false);
    }




    //These two methods are specifically for the semi-trailering trucks lists:
    public void SupplyNewSemiTruckModelVariantsList(int nextOrPrevious) //This and the method below, will activate after pressing the left or right button is pressed. Each time a model list should change,
    {
        allBuyVehiclesMenuButts[2].interactable = false; //This preempts the next method to run when called - ShowNewTruckModelVariant() - to be interrupted by the player.
                                                                    //This prevents "I don't know how this happened, but" sometimes, the .DOTween animation below is interrupter!!!
                                                                    //That is, the ShowNewIndependentCabModelVariant() ends abruptly and semiTrucksModelVariantButtsObj remains disabled,
                                                                    //with the interactable = false attribute, (so the player cannot never re-enable it).

            semiTrucksModelVariantButtsObj.transform.DORotate(new Vector3(0, 0, -180f), 0.2f).SetEase(Ease.Linear).OnComplete(() =>
            {
                // The list flips to -180 degrees in 0.2 s, switches brand at that point, then
                // turns back to 0 over 0.4 s.
                semiTrucksModelVariantButtsObj.transform.DORotate(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.Linear);

                // This wraps over the three semi brand lists, so semiTrucksModelVariantButts needs
                // at least that many buttons.
                ShowNewSemiTruckModelVariant(GetValidatedIndex(nextOrPrevious, 
                                                               currSemiTruckModelVariantOnDisplayIndex, 
                                                               newSemiTrucksIndexesLists.Length));

                // The tab is re-enabled only in OnComplete, so no second flip can start mid-tween.
                allBuyVehiclesMenuButts[2].interactable = true;
            });
    }

    private void ShowNewSemiTruckModelVariant(int newModelVarientIndex)
    {
        // Only the brand on display stays non-interactable. The previously shown brand's button is
        // re-enabled and becomes the current one.
        semiTrucksModelVariantButts[newModelVarientIndex].interactable = false; //Disabling the truck brand being shown on screen now.

        semiTrucksModelVariantButts[currSemiTruckModelVariantOnDisplayIndex].interactable = true; //Enabling the truck brand previously being shown on screen.
        currSemiTruckModelVariantOnDisplayIndex = newModelVarientIndex;

        // Semi trucks are their map numbers plus 50, counted in the trucks (showroom list 0).
        ShowListInShowroom(newSemiTrucksIndexesLists[newModelVarientIndex], 50, 0);
    }


    /// <summary>
    /// Steps one place and wraps at either end, so nextOrPrevious is expected to be +1 or -1.
    /// Example with length 3: index 2 plus 1 gives 0, and index 0 minus 1 gives 2.
    /// </summary>
    private int GetValidatedIndex(int nextOrPrevious, int arrayIndexToCheck, int arrayLength)
    {
        ///Since newIndex directly follows arrayIndexToCheck (prev or next), but may or may not not go beyond the array range,
        ///we test to see if this new index and out of bounds and should, in fact, equal the end of the array by skipping it or start from the beginning.

        int newIndex = arrayIndexToCheck + nextOrPrevious; 

        int nextIndexToCheck = newIndex < 0//Check to see if newIndex is out of bounds
                               ? arrayLength - 1//minus 1 is needed to get correct array index
                               : newIndex >= arrayLength
                               ? 0
                               : newIndex;

        return nextIndexToCheck;
    }





    //These two methods are specifically for the trailering trailers lists:
    public void SupplyNewTrailerModelVariantsList(int nextOrPrevious)
    {
        allBuyVehiclesMenuButts[3].interactable = false; //Save as above.

        trailersModelVariantButtsObj.transform.DORotate(new Vector3(0, 0, -180f), 0.2f).SetEase(Ease.Linear).OnComplete(() =>
        {
            trailersModelVariantButtsObj.transform.DORotate(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.Linear);

            // This wraps over the nine trailer lists, which can exceed the number of trailer
            // buttons.
            int nextIndexToCheck = GetValidatedIndex(nextOrPrevious,
                                                 currTrailerModelVariantOnDisplayIndex,
                                                 trailersIndexesLists.Length);

            //This prevents the method below, if abruptly interrupted, from running erroneous code by passing an index that's not really there.
            if (nextIndexToCheck >= trailersModelVariantButts.Length)
            {
                // When there are fewer buttons than lists, the step is skipped but the tab is
                // still re-enabled so the menu does not stay locked.
                allBuyVehiclesMenuButts[3].interactable = true;
                return;
            }

            ShowNewTrailerModelVariant(nextIndexToCheck);
            allBuyVehiclesMenuButts[3].interactable = true;        
        });

    }

    private void ShowNewTrailerModelVariant(int newModelVarientIndex)
    {
        trailersModelVariantButts[newModelVarientIndex].interactable = false;

        trailersModelVariantButts[currTrailerModelVariantOnDisplayIndex].interactable = true;
        currTrailerModelVariantOnDisplayIndex = newModelVarientIndex;

        // Trailers are their map numbers plus 32, counted in the semi trailers (showroom list 1).
        ShowListInShowroom(trailersIndexesLists[newModelVarientIndex], 32, 1);
    }

    /// <summary>
    /// Hands a brand's list to the showroom in the global vehicle indexes: the map number (a list's number less
    /// mapNumberBase) counts from the start of the showroom list's block (trucks, or semi trailers). Only the
    /// vehicles of that block the garage holds a prefab of go; a brand with none of them leaves the showroom as it is.
    /// </summary>
    private void ShowListInShowroom(int[] brandIndexesList, int mapNumberBase, int showroomListType)
    {
        int blockStart = showroomListType == 0 ? 0 : MyGameManager.trucksTotalLenght;
        int blockLength = showroomListType == 0 ? MyGameManager.trucksTotalLenght : MyGameManager.semiTrailersTotalLenght;

        List<int> showroomList = new List<int>();
        for (int i = 0; i < brandIndexesList.Length; i++)
        {
            int mapNumber = brandIndexesList[i] - mapNumberBase;
            if (mapNumber >= 0 && mapNumber < blockLength && MyGameManager.instance.GetVehicleProfile(blockStart + mapNumber) != null)
            {
                showroomList.Add(blockStart + mapNumber);
            }
        }

        if (showroomList.Count > 0)
        {
            customizationManagerScript.UnloadPreviousVehiclesList();
            customizationManagerScript.AssignNewListToSelector(showroomList.ToArray(), showroomListType, false);
        }
    }




    private void CloseCurrTrailersList()
    {
        // The shown trailer button is only re-enabled while the trailer panel is active.
        if (trailersModelVariantButtsObj.active == false)
        return;

        trailersModelVariantButts[currTrailerModelVariantOnDisplayIndex].interactable = true;
    }




    //These two methods are specifically for the semi-trailering trucks lists:
    private void SupplyUsedSemiTrucksOrigIndexesList()
    {
        usedSemiTrucksIndexesList = new int[GameDataManager.instance.savedUsedSemiTrucksOrigIndexesList.Length];
        usedSemiTrucksIndexesList = GameDataManager.instance.savedUsedSemiTrucksOrigIndexesList;
    }

    private void SupplyNewRigidTrucksOrigIndexesList()
    {
        newRigidTrucksIndexesLists = new int[1];
    }

    private void SupplyUsedRigidTrucksIndexesList()
    {
        usedRigidTrucksIndexesList = new int[1];
    }





    private void OrganizeTrucksLists()
    {
        //Upon date reccovered, read the save array semiTrucksIndexesListBeingUsed or rigidTrucksIndexesListBeingUsed
        //and add them to this trucksIndexesListToReShuffle array.

        //2) The following tasks can be done after initialization, maybe only during assembly!
        //Recovered from the save data the semiTrucksIndexesListBeingUsed/rigidTrucksIndexesListBeingUsed and this recovered
        //array will be used to re-size the list array below. In this await-order, the recovered
        //data will now be able to populate the sized array by searching the prefabTruckIndexesListToReShuffle.
        //Example: If value for index '1' of the sorted array is zero, as found in step 1, then search the 
        //trucksIndexesListToReShuffle for that zero value and assign the index at which that value was found
        //to the index '1' of the sorted array below. If the value was found at index 52, then
        //Sorted array index '1' = 52;
        //The trucksIndexesListToReShuffle is ready to populate the lists by the correct index. More ambiguously,
        //the data for indexes x,y,z,etc. of the sorted list can be acquired by searching the trucksIndexesListToReShuffle
        //for the specific values of semiTrucksIndexesListBeingUsed/rigidTrucksIndexesListBeingUsed at index x,y,z, etc.
        //Then, the indexes at which they x,y,z are found are assigned to the same indexes x,y,z of the sorted array.
        //This is a roundabout way of performing a two-pivot sorting mechanism.

        SupplyUsedSemiTrucksOrigIndexesList();
        SupplyNewRigidTrucksOrigIndexesList();
        SupplyUsedRigidTrucksIndexesList();

        // Each inner array holds one brand's prefab indexes in display order. Each value is its
        // map number plus 50, for example map 05 gives 55 and map 18 gives 68.
        newSemiTrucksIndexesLists = new int[3][]
        {
            //NOTE: The original unsorted map matches that of the prefabTruckIndexesListToShuffle, since the unsorted map or the
            //prefabTruckIndexesListToShuffle is ass. To both lists, at start, zero values at index x represent that no truck
            //has been acquired from the respective index list being suggested. For example: If all trucks in both lists are
            //new, then all indexes in both lists should contain zero values.

            //Map of set 'new semi Volvo trucks' by order of acquisition: 
            //00, 01, 02, 03, 05, 04, 06, 07, 08, 09, 10, 11; total=12
            new int[12] {50, 51, 52, 53, 55, 54, 56, 57, 58, 59, 60, 61},

            //Map of set 'new semi Peterbilt trucks' by order of acquisition: 
            //18, 15, 16, 17, 19, 20, 21, 22, 23, 24, 25, 26; total=12
            new int[12] {68, 65, 66, 67, 69, 70, 71, 72, 73, 74, 75, 76},

            //Map of set 'new semi Mack trucks' by order of acquisition: 
            //27, 28, 29, 12, 13, 14; total=06
            new int[06] {77, 78, 79, 62, 63, 64},

        };

        // Zero means nothing has been acquired, so only a non-zero first saved entry triggers
        // loading the used semi list.
        if(GameDataManager.instance.savedBanksSemiTrucksIndexesListBeingUsed[0] != 0)
        {
            usedSemiTrucksIndexesList = new int[GameDataManager.instance.savedBanksSemiTrucksIndexesListBeingUsed.Length];
            trucksIndexesListToReShuffle = new int[GameDataManager.instance.savedBanksSemiTrucksIndexesListBeingUsed.Length];
            Debug.Log("Loading data into sorted semi trucks names");

            for (int f = 0; f < GameDataManager.instance.savedBanksSemiTrucksIndexesListBeingUsed.Length; f++)
            {
                // Entries whose prefab value is zero are skipped and keep the array default of 0.
                if (LoadTrucksTrailersData.instance.prefabTruckIndexesListToShuffle[f] != 0)
                trucksIndexesListToReShuffle[f] = LoadTrucksTrailersData.instance.searchNumInList(LoadTrucksTrailersData.instance.prefabTruckIndexesListToShuffle,
                                                                                                    GameDataManager.instance.savedBanksSemiTrucksIndexesListBeingUsed[f]);
            }

            for (int f = 0; f < usedSemiTrucksIndexesList.Length; f++)
            {
                usedSemiTrucksIndexesList[f] = trucksIndexesListToReShuffle[f];
                Debug.Log("Semi trucks names = " + usedSemiTrucksIndexesList[f]);
            }
        }


        //Map of set 'new rigid Kenworth trucks' by order of acquisition: 
        //17, 18, 19, 20, 21, 22; total=06
        newRigidTrucksIndexesLists = new int[06] {95, 96, 97, 98, 99, 100};

        if(usedRigidTrucksIndexesList.Length > 0)
        {
            for (int f = 0; f < usedRigidTrucksIndexesList.Length; f++)
            {
                usedRigidTrucksIndexesList[f] = LoadTrucksTrailersData.instance.prefabTruckIndexesListToShuffle[usedRigidTrucksIndexesList[f]];
            }
        }
    }

    private void OrganizeTrailersLists()
    {
        // There are nine brand lists, in the order the trailer buttons cycle. Each value is its
        // map number plus 32, for example 00 gives 32 and 17 gives 49.
        trailersIndexesLists = new int[9][]
        {
            //NOTE: As above...

            //Map of set 'dump Brenar trailers' by order of acquisition: 
            //00, 01, 02, 03, 04; total=05
            new int[05] {32, 33, 34, 35, 36},
            //Map of set 'dump Fruehauf trailers by order of acquisition: 
            //.06,07,08
            new int[03] {38, 39, 40},
            //Map of set 'dump GoldenCraft trailers' by order of acquisition: 
            //.09
            new int[01] {41},
            //Map of set 'dump Timpte trailers' by order of acquisition: 
            //.10
            new int[01] {42},
            //Map of set 'dump Trail King/Transcraft trailers' by order of acquisition: 
            //.11,12
            new int[02] {43, 44},
            //Map of set 'dump Truck Craft trailers' by order of acquisition:
            //.13
            new int[01] {45},
            //Map of set 'dump Utility trailers' by order of acquisition:
            //.17,18,19,20,21
            new int[05] {49, 50, 51, 52, 53},
            
            //Map of set 'step deck Manac Trailers' by order of acquisition:
            //.14,15, total=2
            new int[02] {46, 47},
            //Map of set 'step deck Strick Trailers' by order of acquisition:
            //.16 total=1
            new int[01] {48},




        };
    }

    public void CalculateCurrentMaxBuyableVehiclesIndexes(bool newStatus)
    {
    }
}
