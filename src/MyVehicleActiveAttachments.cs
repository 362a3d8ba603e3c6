using PaintIn3D;
using PaintCore;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using System.Linq;
using System.Collections.Generic;
using SImpleCarShow;

/// <summary>
/// This script handles the active attachments on the vehicles
/// </summary>
public class MyVehicleActiveAttachments: MonoBehaviour
{
    /// <summary>
    /// This flag decides which of the truck or trailer references below can be used. Read it before
    /// touching either one.
    /// </summary>
    private bool itsATruck;
    private MyVehicleFunctions myTruckVFScript; // assigned only if vehicle is a truck
    private MyTrailerFunctions myTrailerVFScript; // assigned only if vehicle is a trailer
    /// <summary>
    /// Flat Material arrays are serialized even when hidden, so values set in the editor are kept
    /// with the prefab, unlike the nested arrays below.
    /// </summary>
    [HideInInspector] public Material[] headAndFogLightsMats; // all mats which are emission types are here, for turning on and off when player presses head light button
    /// <summary>
    /// Unity does not serialize jagged arrays, so these nested arrays are never saved with the
    /// prefab and stay empty until filled at runtime. Each level can have its own length, so check
    /// every index against the sub-array it reads.
    /// </summary>
    [HideInInspector] public GameObject[][][][] trucksExtAttachments; // holds all attachment objects of this truck, [attachsection][attachtype][attachmentitself][attachpoint]
    /// <summary>
    /// This is a nested array too, so Unity does not save it with the prefab and it must be filled
    /// at runtime.
    /// </summary>
    [HideInInspector] public GameObject[][] trailersExtAttachments; // holds all attachment objects of this trailer, [attachsection][attachmentitself]
    [HideInInspector] public Material[] bodyAndChasisMats; // holds the body and chasis mats, only for truck
    private Texture2D currAppliedBodySkinTexture; // after choosing our paint mats for truck body, we will show the currently applt texture on body mat
    private Texture2D defaultBodySkinTexture; // this is the default shipped skin texture we assign (what we normally use for garage trucks)
    /// <summary>
    /// Filled at runtime, because Unity will not serialize a nested array.
    /// </summary>
    [HideInInspector] public Material[][] truckExtAttachMats; // array to hold externalattach mats for trucks ^ , will be filled when game starts
    [SerializeField] private Material truckFlagMat; // will only work if we attached it is truck prefab (not trailer where this script usually is)
    [HideInInspector] public GameObject[][] trucksIntAttachments; // holds all Interior attachment objects of this truck, [attachsection][attachmentitself]
    [HideInInspector] public Material[] truckIntAttachMats;
    [HideInInspector] public Material[] truckDefaultSteerWheelMats; // material of trucks steering wheels (selectable by player) every truck can have different ones like volvo, sisu etc
    [HideInInspector] public Material[] truckAttachsSteerWheelsMats; // material of trucks steering wheels for trucks with attachments on them (like big truck with fireEx on it)
    [HideInInspector] public GameObject[] NumOfInstalledIntAttachInEachIntAttachSelection; // parent of the installed attachment in each interior attachment section (its child has MyInstalledAttachment)
    /// <summary>
    /// Check for null before toggling it, since a truck may have no side curtain.
    /// </summary>
    [HideInInspector] public GameObject trucksSideCurtainObj; // every truck prefab has one and only one side curtain if it has,this is sidecurtain object (nullable if truck doesnt have any)
    [HideInInspector] public Light cabinLight; // This will only be assigned on trucks, trailers should leave it as hidden, any car like vehicle doesnt have this thing
    [HideInInspector] public Material[] trailerExtMixMats; // holds the trailers body and chasis(plus other body materials which has a mix of body and chasis) mats array, only for trailers  
    private MyXtraTrailers xtraTrailersScript; // only relevant for trucks
    /// <summary>
    /// Each size group is its own sub-array, so groups can hold different numbers of rim objects.
    /// </summary>
    [HideInInspector] public GameObject[][] allRimsAttachments; // all rim objects, where one rim size group is one sub index
    /// <summary>
    /// Outer index i here pairs with outer index i in allRimsAttachments, so both arrays must have
    /// the same number of size groups.
    /// </summary>
    [HideInInspector] public GameObject[][] allRimBoltsAttachments; // all rim bolts objects, multiple index here is same as rims index, they relate to each other
    /// <summary>
    /// Rims, rim bolts and tyre art all read from this one array, so a material index must be in
    /// range for each of those uses.
    /// </summary>
    [HideInInspector]public Material[] allRimAndBoltsAndTyreArtMats; // all rim mats in one array, this is a shared array for all situation like rimobjects, rimbolt objects, tyreart objects
    [HideInInspector]public GameObject[][] allTyreSizeAttachments; // all tyre attachment objects where each tyre size group is one sub index
    [HideInInspector]public GameObject[][] allTyreArtsAttachments; // all tyre art attachment objects where each tyre art group is one sub index
    [HideInInspector]public GameObject WinchObj; // winch object of the truck (nullable if truck doesnt have any)
    private int myTrailerIndex = -1; // -1 means no trailer is towed
    [HideInInspector]public MyVehicleActiveAttachments mybehaviourVehicleAttachsScript; // attachments script of the vehicle this trailer is connected to
    private VehicleStatus myVehicleFile; // the record this vehicle was set up from, where an installed attachment is written
    
    void Awake()
    {
        itsATruck = GetComponentInParent<VehicleProfiles>().vehicleType != MyGameManager.VehicleType.Trailer;
        if (itsATruck)
        {
            myTruckVFScript = GetComponent<MyVehicleFunctions>();
        }
        else
        {
            myTrailerVFScript = GetComponentInChildren<MyTrailerFunctions>();
        }
        xtraTrailersScript = GetComponent<MyXtraTrailers>();
    }


    /// <summary>
    /// shows on this vehicle what its record holds: its attachments, rims, colours, skin and parts
    /// (a new record gets its empty attachment tables here, sized to this vehicle)
    /// </summary>
    public void NormalSetup(VehicleStatus myVehicleFile)
    {
        this.myVehicleFile = myVehicleFile;
        if (itsATruck)
        {
            GetTruckHeadAndFogLightsMats();
            GetTruckBodyAndChasisMats();
            GetTrucksIntAttachsAndMats();
            GetTrucksExtAttachmentsAndMats();
        }
        else
        {
            GetTrailersExtAttachmentsAndMats();
        }
        GetAllRimsAndTyreArtsAttachmentsAndMats();

        if (myVehicleFile.rimsAttachmentsStatus == null)
        {
            if (itsATruck)
            {
                myVehicleFile.trucksExtAttachmentsStatus = new int[trucksExtAttachments.Length][][][];
                for (int s = 0; s < trucksExtAttachments.Length; s++)
                {
                    myVehicleFile.trucksExtAttachmentsStatus[s] = new int[trucksExtAttachments[s].Length][][];
                    for (int c = 0; c < trucksExtAttachments[s].Length; c++)
                    {
                        myVehicleFile.trucksExtAttachmentsStatus[s][c] = new int[trucksExtAttachments[s][c].Length][];
                        for (int a = 0; a < trucksExtAttachments[s][c].Length; a++)
                        {
                            myVehicleFile.trucksExtAttachmentsStatus[s][c][a] = new int[trucksExtAttachments[s][c][a].Length];
                        }
                    }
                }
                myVehicleFile.trucksIntAttachmentsStatus = new int[trucksIntAttachments.Length][];
                for (int i = 0; i < trucksIntAttachments.Length; i++)
                {
                    myVehicleFile.trucksIntAttachmentsStatus[i] = new int[trucksIntAttachments[i].Length];
                }
            }
            else
            {
                myVehicleFile.trailersExtAttachmentsStatus = new int[trailersExtAttachments.Length][];
                for (int i = 0; i < trailersExtAttachments.Length; i++)
                {
                    myVehicleFile.trailersExtAttachmentsStatus[i] = new int[trailersExtAttachments[i].Length];
                }
            }
            myVehicleFile.rimsAttachmentsStatus = new int[][] { new int[allRimsAttachments.Length], new int[allRimBoltsAttachments.Length], new int[allTyreArtsAttachments.Length] };
        }

        EnableActiveAttachments(myVehicleFile.trucksExtAttachmentsStatus, myVehicleFile.trucksIntAttachmentsStatus, myVehicleFile.trailersExtAttachmentsStatus, myVehicleFile.rimsAttachmentsStatus);
        ApplyAllInstalledColoursToVehicle(myVehicleFile);
        // its installed parts too, the tyres on the wheels found above
        GetComponent<MyVehicleActiveParts>().NormalSetup(myVehicleFile, this);
    }

    public void SpecialSetup()
    {
      
    }


    
    /// <summary>
    /// get all vehicle head and fog lights emissions mats
    /// </summary>
    void GetTruckHeadAndFogLightsMats()
    {
        headAndFogLightsMats = GetSharedMatsCopies(new GameObject[] { transform.Find("--> HeadLights").gameObject });
    }


    /// <summary>
    /// get all paintable mats for truck body and chasis
    /// </summary>
    void GetTruckBodyAndChasisMats()
    {
        bodyAndChasisMats = GetSharedMatsCopies(new GameObject[] { transform.Find("Body").gameObject });
        // set up again, the vehicle may wear a skin by now
        if (defaultBodySkinTexture == null)
        {
            defaultBodySkinTexture = (Texture2D)bodyAndChasisMats[0].mainTexture;
        }
    }


    /// <summary>
    /// get all int attachment objects and their mats
    /// </summary>
    void GetTrucksIntAttachsAndMats()
    {
        // each section's attachments sit under one parent, the one shown there is the installed one
        MyInstalledAttachment[] allIntAttachs = GetComponentsInChildren<MyInstalledAttachment>(true);
        List<GameObject> allIntAttachsHolders = new List<GameObject>();
        for (int i = 0; i < allIntAttachs.Length; i++)
        {
            if (!allIntAttachsHolders.Contains(allIntAttachs[i].transform.parent.gameObject))
            {
                allIntAttachsHolders.Add(allIntAttachs[i].transform.parent.gameObject);
            }
        }
        NumOfInstalledIntAttachInEachIntAttachSelection = allIntAttachsHolders.ToArray();
        trucksIntAttachments = new GameObject[NumOfInstalledIntAttachInEachIntAttachSelection.Length][];
        for (int i = 0; i < NumOfInstalledIntAttachInEachIntAttachSelection.Length; i++)
        {
            List<GameObject> sectionIntAttachs = new List<GameObject>();
            for (int j = 0; j < allIntAttachs.Length; j++)
            {
                if (allIntAttachs[j].transform.parent == NumOfInstalledIntAttachInEachIntAttachSelection[i].transform)
                {
                    sectionIntAttachs.Add(allIntAttachs[j].gameObject);
                }
            }
            trucksIntAttachments[i] = sectionIntAttachs.ToArray();
        }
        // the steering wheel's section (1) offers its wheel materials, the first one is on the wheel
        truckDefaultSteerWheelMats = NumOfInstalledIntAttachInEachIntAttachSelection[1].GetComponent<Renderer>().sharedMaterials;
        truckIntAttachMats = new Material[NumOfInstalledIntAttachInEachIntAttachSelection.Length];
        for (int i = 0; i < NumOfInstalledIntAttachInEachIntAttachSelection.Length; i++)
        {
            truckIntAttachMats[i] = GetSharedMatsCopies(new GameObject[] { NumOfInstalledIntAttachInEachIntAttachSelection[i] })[0];
        }
    }


    /// <summary>
    /// get all trucks exterior attachment objects and their mats
    /// </summary>
    void GetTrucksExtAttachmentsAndMats()
    {
        // on a truck each attachment of a section is a category, whose children are its attachments, each at one point
        MyExtTrailerAttachments.AttachmentSection[] allSections = GetComponent<MyExtTrailerAttachments>().allAttachmentSections;
        trucksExtAttachments = new GameObject[allSections.Length][][][];
        truckExtAttachMats = new Material[allSections.Length][];
        for (int s = 0; s < allSections.Length; s++)
        {
            List<GameObject> sectionExtAttachs = new List<GameObject>();
            trucksExtAttachments[s] = new GameObject[allSections[s].attachment.Length][][];
            for (int c = 0; c < allSections[s].attachment.Length; c++)
            {
                Transform category = allSections[s].attachment[c];
                trucksExtAttachments[s][c] = new GameObject[category.childCount][];
                for (int a = 0; a < category.childCount; a++)
                {
                    trucksExtAttachments[s][c][a] = new GameObject[] { category.GetChild(a).gameObject };
                    sectionExtAttachs.Add(category.GetChild(a).gameObject);
                }
            }
            truckExtAttachMats[s] = GetSharedMatsCopies(sectionExtAttachs);
        }
    }


    /// <summary>
    /// get all trailers exterior attachment objects and their mats
    /// </summary>
    void GetTrailersExtAttachmentsAndMats()
    {
        trailersExtAttachments = GetAttachmentsObjs(GetComponent<MyExtTrailerAttachments>().allAttachmentSections);
        trailerExtMixMats = GetSharedMatsCopies(new GameObject[] { transform.Find("Body").gameObject });
        // set up again, the vehicle may wear a skin by now
        if (defaultBodySkinTexture == null)
        {
            defaultBodySkinTexture = (Texture2D)trailerExtMixMats[0].mainTexture;
        }
        if (xtraTrailersScript)
        {
            xtraTrailersScript.GetTrailersExtAttachmentsForXtraTrailers();
        }
    }


    /// <summary>
    /// this will get all our imported rims , tyre arts, tyre sizes, rim bolts and their mats for when we ask to change them
    /// </summary>
    void GetAllRimsAndTyreArtsAttachmentsAndMats()
    {
        AttachmentOn_BoltsRims rimsAndBoltsScript = GetComponent<AttachmentOn_BoltsRims>();
        allRimsAttachments = GetAttachmentsObjs(rimsAndBoltsScript.RimsAttachments);
        allRimBoltsAttachments = GetAttachmentsObjs(rimsAndBoltsScript.rimBoltsAttachments);
        allTyreArtsAttachments = GetAttachmentsObjs(rimsAndBoltsScript.tyreArtsAttachments);
        allTyreSizeAttachments = GetAttachmentsObjs(GetComponent<TyreSizeChanger>().playerAttachmentSections);
        GameObject[][][] allWheelAttachments = { allRimsAttachments, allRimBoltsAttachments, allTyreArtsAttachments };
        List<GameObject> allWheelAttachmentsObjs = new List<GameObject>();
        for (int i = 0; i < allWheelAttachments.Length; i++)
        {
            for (int j = 0; j < allWheelAttachments[i].Length; j++)
            {
                allWheelAttachmentsObjs.AddRange(allWheelAttachments[i][j]);
            }
        }
        allRimAndBoltsAndTyreArtMats = GetSharedMatsCopies(allWheelAttachmentsObjs);
        if (xtraTrailersScript)
        {
            xtraTrailersScript.GetAllRimsAndTyreArtsAttachmentsForXtraTrailers();
        }
    }


    GameObject[][] GetAttachmentsObjs(MyExtTrailerAttachments.AttachmentSection[] allSections)
    {
        GameObject[][] allAttachmentsObjs = new GameObject[allSections.Length][];
        for (int i = 0; i < allSections.Length; i++)
        {
            allAttachmentsObjs[i] = new GameObject[allSections[i].attachment.Length];
            for (int j = 0; j < allSections[i].attachment.Length; j++)
            {
                allAttachmentsObjs[i][j] = allSections[i].attachment[j].gameObject;
            }
        }
        return allAttachmentsObjs;
    }


    /// <summary>
    /// one copy of each material on these objects, set on all of them, so a colour given to it shows on each object of this vehicle only
    /// </summary>
    Material[] GetSharedMatsCopies(IEnumerable<GameObject> allObjs)
    {
        List<Renderer> allRends = new List<Renderer>();
        foreach (GameObject obj in allObjs)
        {
            allRends.AddRange(obj.GetComponentsInChildren<Renderer>(true));
        }
        List<Material> origMats = new List<Material>();
        for (int i = 0; i < allRends.Count; i++)
        {
            Material[] rendMats = allRends[i].sharedMaterials;
            for (int j = 0; j < rendMats.Length; j++)
            {
                if (!origMats.Contains(rendMats[j]))
                {
                    origMats.Add(rendMats[j]);
                }
            }
        }
        Material[] matsCopies = new Material[origMats.Count];
        for (int i = 0; i < origMats.Count; i++)
        {
            matsCopies[i] = new Material(origMats[i]);
        }
        foreach (Renderer rend in allRends)
        {
            Material[] rendMats = rend.sharedMaterials;
            Material[] rendMatsCopies = new Material[rendMats.Length];
            for (int i = 0; i < rendMats.Length; i++)
            {
                rendMatsCopies[i] = matsCopies[origMats.IndexOf(rendMats[i])];
            }
            rend.sharedMaterials = rendMatsCopies;
        }
        return matsCopies;
    }





    /// <summary>
    /// enable all active attachments on vehicles
    /// ([[ doesnt matter for trailers ]])
    ///
    /// first trucksExtAttachmentsStatus array layer is for how many sections of attachments the truck will have
    /// second trucksExtAttachmentsStatus array layer is for how many categories of attachments each section will have
    /// third trucksExtAttachmentsStatus array layer is for what attachments are installed per category of attachments
    /// fourth trucksExtAttachmentsStatus array layer is for the points each attachment can sit on
    /// value of trucksExtAttachmentsStatus tells the status of each attachment they are representing (0 means attachment is not bought, -1 means its bought and not installed, 1 means its installed)
    ///
    /// first trucksIntAttachmentsStatus array layer is for the sections of interior attachment (up to 2 only)
    /// second trucksIntAttachmentsStatus array layer is for what attachment is installed in that section
    /// integer of trucksIntAttachmentsStatus tells the status of each attachment they are representing (1 means its installed)
    ///
    /// first savedRimsAttachmentStatus array layer is for the rims, the rim bolts and the tyre arts
    /// second savedRimsAttachmentStatus array layer is for each of their attachments (one of each can be installed only, 1 marks it)
    /// </summary>
    /// <param name="trucksExtAttachmentsStatus"></param>
    /// <param name="trucksIntAttachmentsStatus"></param>
    /// <param name="trailersExtAttachmentsStatus"> attachsection,attachmentindex </param>
    /// <param name="savedRimsAttachmentsStatus"></param>
    void EnableActiveAttachments(int[][][][] trucksExtAttachmentsStatus, int[][] trucksIntAttachmentsStatus, 
        int[][] trailersExtAttachmentsStatus, int[][] savedRimsAttachmentsStatus)
    {
        if (itsATruck)
        {
            for (int i = 0; i < trucksExtAttachments.Length; i++)
            {
                EnableInstalledExtAttachmentsInThisSection(i, trucksExtAttachmentsStatus[i], null);
            }
            for (int i = 0; i < trucksIntAttachments.Length; i++)
            {
                EnableInstalledIntAttachmentsInThisSection(i, trucksIntAttachmentsStatus[i]);
            }
        }
        else
        {
            for (int i = 0; i < trailersExtAttachments.Length; i++)
            {
                EnableInstalledExtAttachmentsInThisSection(i, null, trailersExtAttachmentsStatus[i]);
            }
        }

        // rims, rim bolts and tyre arts show the one installed of each, the first one when none is
        GameObject[][][] allWheelAttachments = { allRimsAttachments, allRimBoltsAttachments, allTyreArtsAttachments };
        for (int i = 0; i < allWheelAttachments.Length; i++)
        {
            for (int j = 0; j < allWheelAttachments[i].Length; j++)
            {
                foreach (GameObject attachment in allWheelAttachments[i][j])
                {
                    attachment.SetActive(j == GetActiveAttachmentIndex(savedRimsAttachmentsStatus[i]));
                }
            }
        }
    }


    /// <summary>
    /// we are enabling one attachment each time, so we need selected attachment index to make that one enabled, this will return our needed index
    /// </summary>
    /// <param name="savedValuesArray"></param>
    /// <returns></returns>
    int GetActiveAttachmentIndex(int[] savedValuesArray)
    {
        int activeAttachmentIndex = 0;
        for (int i = 0; i < savedValuesArray.Length; i++)
        {
            if (savedValuesArray[i] == 1)
            {
                activeAttachmentIndex = i;
            }
        }

        return activeAttachmentIndex;
    }


    /// <summary>
    /// this is for when we want to enable installed (only for trucks),attachments in this attachment section (int attachments)
    /// </summary>
    /// <param name="thisAttachSectionIndex"></param>
    /// <param name="thisSectionIntAttachStatusForTrucks"></param>
    public void EnableInstalledIntAttachmentsInThisSection(int thisAttachSectionIndex, int[] thisSectionIntAttachStatusForTrucks)
    {
        int installedIndex = GetActiveAttachmentIndex(thisSectionIntAttachStatusForTrucks);
        for (int i = 0; i < trucksIntAttachments[thisAttachSectionIndex].Length; i++)
        {
            DoInteriorAttachmentForTrucks(thisAttachSectionIndex, i, i == installedIndex);
        }
    }



    /// <summary>
    /// this is for when we want to enable installed (only for trucks),attachments in this attachment section (ext attachments)
    /// </summary>
    /// <param name="thisAttachSectionIndex"></param>
    /// <param name="thisSectionExtAttachStatusForTrucks"></param>
    /// <param name="thisSectionExtAttachStatusForTrailers"></param>
    public void EnableInstalledExtAttachmentsInThisSection(int thisAttachSectionIndex, int[][][] thisSectionExtAttachStatusForTrucks, int[] thisSectionExtAttachStatusForTrailers)
    {
        if (itsATruck)
        {
            for (int c = 0; c < thisSectionExtAttachStatusForTrucks.Length; c++)
            {
                for (int a = 0; a < thisSectionExtAttachStatusForTrucks[c].Length; a++)
                {
                    for (int p = 0; p < thisSectionExtAttachStatusForTrucks[c][a].Length; p++)
                    {
                        DoExteriorAttachmentForTrucks(thisAttachSectionIndex, new int[] { c, a, p }, thisSectionExtAttachStatusForTrucks[c][a][p] == 1);
                    }
                }
            }
        }
        else
        {
            for (int a = 0; a < thisSectionExtAttachStatusForTrailers.Length; a++)
            {
                DoExteriorAttachmentForTrailers(thisAttachSectionIndex, a, thisSectionExtAttachStatusForTrailers[a] == 1);
            }
        }
    }



    /// <summary>
    /// all selected colours must be first applied to all the info records we store them to
    ///
    /// we dont store exact colour from the picker, we store a texture which is the colour first picture texture's exact same colour
    /// so when we use it we just request colour from given texture (or sets it to that texture size)
    /// </summary>
    /// <param name="myVehicleFile"></param>
    void ApplyAllInstalledColoursToVehicle(VehicleStatus myVehicleFile) 
    {
        // The body skin is applied to trucks and trailers alike, always before the truck-only flag
        // step.
        ShowNewBodySkinTexture(myVehicleFile.playerMadeBodySkinTexture);

        // Trailers skip the flag step, so a trailer without truckFlagMat assigned never reaches
        // it.
        if (itsATruck)
        {
            ShowNewflagTexture();
        }

        // the colours are written to the record all together, a record never saved keeps the shipped ones
        if (myVehicleFile.allRimAndBoltsAndTyreArtCols == null)
        {
            return;
        }
        if (itsATruck)
        {
            SetMatsColours(bodyAndChasisMats, myVehicleFile.truckBodyAndChasisCols, myVehicleFile.truckBodyAndChasisColsFloats);
            SetMatsColours(truckIntAttachMats, myVehicleFile.trucksIntAttachmentsCols, null);
            for (int i = 0; i < truckExtAttachMats.Length; i++)
            {
                SetMatsColours(truckExtAttachMats[i], myVehicleFile.trucksExtAttachCols[i], myVehicleFile.trucksExtAttachColsFloats[i]);
            }
            SetMatsColours(headAndFogLightsMats, myVehicleFile.trucksHeadAndFogLightsEmmisionCols, null);
            foreach (Material lightMat in headAndFogLightsMats)
            {
                lightMat.SetColor("_EmissionColor", GetEmmissionColWithOurIntensity(lightMat.color));
            }
        }
        else
        {
            SetMatsColours(trailerExtMixMats, myVehicleFile.trailersMixMatsCols, new float[][] { myVehicleFile.trailerBodyColsFloats, myVehicleFile.trailerChasisColsFloats });
        }
        SetMatsColours(allRimAndBoltsAndTyreArtMats, myVehicleFile.allRimAndBoltsAndTyreArtCols, myVehicleFile.allRimAndBoltsAndTyreArtColsFloats);
    }


    void SetMatsColours(Material[] allMats, byte[][] allCols, float[][] allColsFloats)
    {
        for (int i = 0; i < allMats.Length; i++)
        {
            allMats[i].color = MyGameManager.instance.GetColourFromByteArray(allCols[i]);
            if (allColsFloats != null && allColsFloats[i] != null)
            {
                allMats[i].SetFloat("_Metallic", allColsFloats[i][0]);
                allMats[i].SetFloat("_Glossiness", allColsFloats[i][1]);
            }
        }
    }


    byte[][] GetMatsColours(Material[] allMats)
    {
        byte[][] allCols = new byte[allMats.Length][];
        for (int i = 0; i < allMats.Length; i++)
        {
            allCols[i] = MyGameManager.instance.GetByteArrayFromColour(allMats[i].color);
        }
        return allCols;
    }


    float[][] GetMatsFloats(Material[] allMats)
    {
        float[][] allColsFloats = new float[allMats.Length][];
        for (int i = 0; i < allMats.Length; i++)
        {
            allColsFloats[i] = new float[] { allMats[i].GetFloat("_Metallic"), allMats[i].GetFloat("_Glossiness") };
        }
        return allColsFloats;
    }


    /// <summary>
    /// just changing the visibility of one rim obj to another, one of them will be visible another one will be deactivated
    /// </summary>
    public void ChangeRimsAttachmentStatus(int prevRimsAttachmentIndex, int newRimsAttachmentIndex)
    {
        SwapShownAttachments(allRimsAttachments, prevRimsAttachmentIndex, newRimsAttachmentIndex);
        if (xtraTrailersScript)
        {
            xtraTrailersScript.ChangeRimsAttachmentStatus(prevRimsAttachmentIndex, newRimsAttachmentIndex);
        }
    }

    /// <summary>
    /// just changing the visibility of one rimart obj(tyreart) to another, one of them will be visible another one will be deactivated
    /// </summary>
    public void ChangeTyreArtAttachmentStatus(int prevAttachmentIndex, int newAttachmentIndex)
    {
        SwapShownAttachments(allTyreArtsAttachments, prevAttachmentIndex, newAttachmentIndex);
        if (xtraTrailersScript)
        {
            xtraTrailersScript.ChangeTyreArtAttachmentStatus(prevAttachmentIndex, newAttachmentIndex);
        }
    }


    /// <summary>
    /// just changing the visibility of one rim bolt obj to another, one of them will be visible another one will be deactivated
    /// </summary>
    public void ChangeRimBoltsAttachmentStatus(int prevAttachmentIndex, int newAttachmentIndex)
    {
        SwapShownAttachments(allRimBoltsAttachments, prevAttachmentIndex, newAttachmentIndex);
        if (xtraTrailersScript)
        {
            xtraTrailersScript.ChangeRimBoltsAttachmentStatus(prevAttachmentIndex, newAttachmentIndex);
        }
    }


    void SwapShownAttachments(GameObject[][] allAttachments, int prevAttachmentIndex, int newAttachmentIndex)
    {
        foreach (GameObject attachment in allAttachments[prevAttachmentIndex])
        {
            attachment.SetActive(false);
        }
        foreach (GameObject attachment in allAttachments[newAttachmentIndex])
        {
            attachment.SetActive(true);
        }
    }


    /// <summary>
    /// every vehicle has its own rims which has this custom rim chasis colour mat
    /// not a livery , we are just changing its texture
    /// </summary>
    /// <param name="newTexture"></param>
    public void ChangeTyres(UnityEngine.Texture newTexture)
    {
        for (int i = 0; i < allTyreSizeAttachments.Length; i++)
        {
            for (int j = 0; j < allTyreSizeAttachments[i].Length; j++)
            {
                foreach (Renderer tyreRend in allTyreSizeAttachments[i][j].GetComponentsInChildren<Renderer>(true))
                {
                    tyreRend.material.mainTexture = newTexture;
                }
            }
        }
    }



    /// <summary>
    /// for exterior attachments on truck, applies needed attachment and its children to their parents
    /// ,making them only visible to player when they wanted to do it
    /// </summary>
    public void DoExteriorAttachmentForTrucks(int selectedAttachSectionIndex, int[] attachmentIndexesProfile, bool newStatus)
    {
        GetTruckAttachmentObjT(selectedAttachSectionIndex, attachmentIndexesProfile).gameObject.SetActive(newStatus);
    }




    /// <summary>
    /// for interior attachments on truck, applies needed attachment and its children to their parents
    /// ,making them only visible to player when they wanted to do it
    /// </summary>
    /// <param name="selectedAttachSectionIndex"></param>
    /// <param name="attachmentIndex"></param>
    /// <param name="newStatus"></param>
    public void DoInteriorAttachmentForTrucks(int selectedAttachSectionIndex, int attachmentIndex, bool newStatus)
    {
        trucksIntAttachments[selectedAttachSectionIndex][attachmentIndex].SetActive(newStatus);
    }

    /// <summary>
    /// installs the interior attachment of this index, bought at this price, in the interior attachments menu's open section
    /// </summary>
    public void InstallIntAttachment(int attachmentPrice, int attachmentIndex)
    {
        // the open section is the one whose installed attachment the menu has just hidden
        for (int i = 0; i < NumOfInstalledIntAttachInEachIntAttachSelection.Length; i++)
        {
            if (NumOfInstalledIntAttachInEachIntAttachSelection[i].GetComponentInChildren<MyInstalledAttachment>() == null)
            {
                myVehicleFile.trucksIntAttachmentsStatus[i] = new int[trucksIntAttachments[i].Length];
                myVehicleFile.trucksIntAttachmentsStatus[i][attachmentIndex] = 1;
                EnableInstalledIntAttachmentsInThisSection(i, myVehicleFile.trucksIntAttachmentsStatus[i]);
                SaveLoadSystem.SaveVehicleFile(UpdateAllCurrAppliedColoursInRecord(myVehicleFile));
                return;
            }
        }
    }


    /// <summary>
    /// checks if this attachment is a fixed light from the additional attachments
    /// </summary>
    /// <param name="activeAttachsectionIndex"></param>
    /// <param name="attachAddress"></param>
    /// <returns></returns>
    public bool CheckIfThisAttachIsAFixedLightFromAdditionalAttachs(int activeAttachsectionIndex, int[] attachAddress)
    {
        return GetTruckAttachmentObjT(activeAttachsectionIndex, attachAddress).GetComponentInChildren<Light>(true) != null;
    }


    /// <summary>
    /// gets the needed attachment obj for moving
    /// </summary>
    /// <param name="activeAttachsectionIndex"></param>
    /// <param name="attachAddress"></param>
    /// <returns></returns>
    public Transform GetTruckAttachmentObjT(int activeAttachsectionIndex, int[] attachAddress)
    {
        return trucksExtAttachments[activeAttachsectionIndex][attachAddress[0]][attachAddress[1]][attachAddress[2]].transform;
    }

    /// <summary>
    /// for exterior attachments on trailer, applies needed attachment and its children to their parents
    /// ,making them only visible to player when they wanted to do it
    /// </summary>
    /// <param name="selectedAttachSectionIndex"></param>
    /// <param name="attachmentIndex"></param>
    /// <param name="newStatus"></param>
    public void DoExteriorAttachmentForTrailers(int selectedAttachSectionIndex, int attachmentIndex, bool newStatus)
    {
        trailersExtAttachments[selectedAttachSectionIndex][attachmentIndex].SetActive(newStatus);
        if (xtraTrailersScript)
        {
            xtraTrailersScript.DoExteriorAttachmentForTrailers(selectedAttachSectionIndex, attachmentIndex, newStatus);
        }
    }


    /// <summary>
    /// every vehicle has its own body mat which has this custom colour mat 
    /// </summary>
    /// <param name="NewTextureInBytes"></param>
    public void ShowNewBodySkinTexture(byte[] NewTextureInBytes)
    {
        if (NewTextureInBytes == null || NewTextureInBytes.Length == 0)
        {
            ClearCurrBodySkinTexture();
            return;
        }
        currAppliedBodySkinTexture = new Texture2D(2, 2);
        currAppliedBodySkinTexture.LoadImage(NewTextureInBytes);
        (itsATruck ? bodyAndChasisMats : trailerExtMixMats)[0].mainTexture = currAppliedBodySkinTexture;
    }


    /// <summary>
    /// returns to deafult body skin textures
    /// </summary>
    public void ClearCurrBodySkinTexture()
    {
        currAppliedBodySkinTexture = null;
        (itsATruck ? bodyAndChasisMats : trailerExtMixMats)[0].mainTexture = defaultBodySkinTexture;
    }


    /// <summary>
    /// if our vehicle is a truck, it has a truck flag we needs to be changed but its not important in trailer, so its only called when we have a truck
    /// </summary>
    public void ShowNewflagTexture()
    {
        truckFlagMat.mainTexture = MyGameManager.instance.currFlagsSkinTexture;
    }


    /// <summary>
    /// returns the emission colour for the given colour with our intensity
    /// </summary>
    Color GetEmmissionColWithOurIntensity(Color currentColor)
    {
        // the lights glow at twice their colour
        return currentColor * 2f;
    }




    /// <summary>
    /// it will update everything in vehicle file and make it ready to save to memory
    ///
    /// we need to update all the info in vehicle file
    /// we do this whenever a colour, material or attachment is applied, so all what we have on our vehicle will be saved to file
    /// </summary>
    public VehicleStatus UpdateAllCurrAppliedColoursInRecord(VehicleStatus newVehicleFile)
    {
        //#here we are updating all our current selectable values in their perfered variables
        newVehicleFile.currChosenRimType = GetActiveAttachmentIndex(newVehicleFile.rimsAttachmentsStatus[0]);
        if (itsATruck)
        {
            newVehicleFile.truckBodyAndChasisCols = GetMatsColours(bodyAndChasisMats);
            newVehicleFile.truckBodyAndChasisColsFloats = GetMatsFloats(bodyAndChasisMats);
            newVehicleFile.trucksIntAttachmentsCols = GetMatsColours(truckIntAttachMats);
            newVehicleFile.trucksExtAttachCols = new byte[truckExtAttachMats.Length][][];
            newVehicleFile.trucksExtAttachColsFloats = new float[truckExtAttachMats.Length][][];
            for (int i = 0; i < truckExtAttachMats.Length; i++)
            {
                newVehicleFile.trucksExtAttachCols[i] = GetMatsColours(truckExtAttachMats[i]);
                newVehicleFile.trucksExtAttachColsFloats[i] = GetMatsFloats(truckExtAttachMats[i]);
            }
            newVehicleFile.trucksHeadAndFogLightsEmmisionCols = GetMatsColours(headAndFogLightsMats);
        }
        else
        {
            newVehicleFile.trailersMixMatsCols = GetMatsColours(trailerExtMixMats);
            newVehicleFile.trailerBodyColsFloats = GetMatsFloats(trailerExtMixMats)[0];
            newVehicleFile.trailerChasisColsFloats = GetMatsFloats(trailerExtMixMats)[1];
        }
        newVehicleFile.allRimAndBoltsAndTyreArtCols = GetMatsColours(allRimAndBoltsAndTyreArtMats);
        newVehicleFile.allRimAndBoltsAndTyreArtColsFloats = GetMatsFloats(allRimAndBoltsAndTyreArtMats);
        newVehicleFile.playerMadeBodySkinTexture = currAppliedBodySkinTexture == null ? null : currAppliedBodySkinTexture.EncodeToPNG();
       
        // Callers should keep the returned record, since it is the one that holds the updated
        // values.
        return newVehicleFile;
    }


    /// <summary>
    /// sets the index of the trailer this vehicle tows, -1 for none
    /// </summary>
    public void SetMyTrailer(int newTrailerIndex)
    {
        myTrailerIndex = newTrailerIndex;
    }

    public bool IsMyVehicleTowing()
    {
        return myTrailerIndex != -1;
    }

    public void AssignMainVehicleBehaviourAttachmentScript(MyVehicleActiveAttachments newMainVehicleAttachsScript)
    {
        mybehaviourVehicleAttachsScript = newMainVehicleAttachsScript;
    }

    /// <summary>
    /// applies the attachments saved in the trailer file to this trailer
    /// </summary>
    public void EqualiseIncomingSingleTruckAttachmentsToFile(PELLANOR.VehiclePhysics2.VehicleController thisVCScript, VehicleProfiles thisVPScript, int[][] trailersExtAttachmentsStatus)
    {
        trailersExtAttachments = GetAttachmentsObjs(thisVPScript.GetComponent<MyExtTrailerAttachments>().allAttachmentSections);
        for (int i = 0; i < trailersExtAttachments.Length; i++)
        {
            EnableInstalledExtAttachmentsInThisSection(i, null, trailersExtAttachmentsStatus[i]);
        }
    }
}
