/*
 * Keeps a vehicle's dirt look in step with its saved record. It binds the dirt materials to those
 * the vehicle renders, then sets or fades their _FinishOpacity and runs a wash sequence. Awake
 * must run first, because SetReqdDirtOpacity and the fade coroutines write into the record array
 * and index that Awake finds. CleanTheVehicle erases paint and starts WashThisVehicle, which holds
 * washingInProgress so StartCheckingDirtOpacity starts no fade during a wash.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;
using System.Linq;

using Dreamteck.Splines;
using EasyBuildSystem.Features.Famous.Car;

using PaintIn3D;

using Random = UnityEngine.Random;

using UnityCore;

using UnityEngine.Events;
using System.Collections;
using PELLANOR.VehiclePhysics2;

public class MyVehicleDirtManager : MonoBehaviour
{
    /// <summary>
    /// Inspector dirt materials, which Awake replaces with same-named materials found on the
    /// vehicle's renderers.
    /// </summary>
    [SerializeField] private Material[] allVehicleDirtMats;
    private bool washingInProgress;

    /// <summary>
    /// Used together with thisVehicleTypeDirtOpacitySavedRecord. That record stays null when the
    /// vehicle is not owned, so saved writes are skipped.
    /// </summary>
    private int thisVehicleIndexInOwnedVehiclesList;
    private float[] thisVehicleTypeDirtOpacitySavedRecord;

    /// <summary>
    /// The vehicle's place among the player's owned trucks or trailers, where the player's record
    /// keeps its dirt; -1 (and no record) while the player does not own it, or has no vehicles yet.
    /// </summary>
    void Awake()
    {
        VehicleProfiles thisVProfScript = GetComponentInParent<VehicleProfiles>();
        PlayerStatus playerRecord = MyGameManager.instance.playerRecordFile;
        bool itsATrailer = thisVProfScript.vehicleType == MyGameManager.VehicleType.Trailer;
        List<int> ownedVehiclesOrigIndexes = itsATrailer ? playerRecord.allOrigTrailersIndexes : playerRecord.allOrigTrucksIndexes;

        // A missing list counts as not owned, and IndexOf gives -1 when the original index is
        // absent.
        thisVehicleIndexInOwnedVehiclesList = ownedVehiclesOrigIndexes != null ? ownedVehiclesOrigIndexes.IndexOf(thisVProfScript.ThisVehicleOrigArrayIndex) : -1;
        if (thisVehicleIndexInOwnedVehiclesList != -1)
        {
            thisVehicleTypeDirtOpacitySavedRecord = itsATrailer ? playerRecord.ownedTrailersDirtOpacity : playerRecord.ownedTrucksDirtOpacity;
        }
        // A vehicle set up from its file wears its own copies of its paints (MyVehicleActiveAttachments): the dirt goes on those.
        Renderer[] allRends = GetComponentsInChildren<Renderer>(true);
        // Collects every material on all child renderers, inactive ones included.
        List<Material> shownMats = new List<Material>();
        for (int i = 0; i < allRends.Length; i++)
        {
            shownMats.AddRange(allRends[i].sharedMaterials);
        }
        // Each slot keeps its inspector material unless a shown material has the same name. The
        // first match wins, and empty material slots are passed over.
        Material[] shownDirtMats = new Material[allVehicleDirtMats.Length];
        for (int i = 0; i < allVehicleDirtMats.Length; i++)
        {
            shownDirtMats[i] = allVehicleDirtMats[i];
            for (int j = 0; j < shownMats.Count; j++)
            {
                if (shownMats[j] != null && shownMats[j].name == allVehicleDirtMats[i].name)
                {
                    shownDirtMats[i] = shownMats[j];
                    break;
                }
            }
        }
        allVehicleDirtMats = shownDirtMats;
    }

    public float GetCurrDirtOpacity()
    {
        // The current opacity is read from the parent VehicleController, not from the materials.
        return GetComponentInParent<VehicleController>().CurrentPaintMaterialFinishOpacity;
    }

    public void SetReqdDirtOpacity(float newDirtEffectOpacity)
    {
        GetComponentInParent<VehicleController>().CurrentPaintMaterialFinishOpacity = newDirtEffectOpacity;

        foreach(var mat in allVehicleDirtMats)
        {
            mat.SetFloat("_FinishOpacity", newDirtEffectOpacity);
        }
        // The saved record is written only when one has been assigned, at the vehicle's index in
        // it.
        if (thisVehicleTypeDirtOpacitySavedRecord != null)
            thisVehicleTypeDirtOpacitySavedRecord[thisVehicleIndexInOwnedVehiclesList] = newDirtEffectOpacity;
    }

    public void CleanTheVehicle()
    {
        var thisSplineProjectionScript = GetComponent<SplineProjector>(); 
        // Cleaning happens only while an enabled SplineProjector is on this object.
        if (thisSplineProjectionScript && thisSplineProjectionScript.enabled)
        {            
            var paintConfig = Config.Current;
            paintConfig.Radius = 1;
            paintConfig.Softness = 3.21f;
            paintConfig.BlendMode = Paint.CutBlendMode;
            paintConfig.MaxPaints = 364000;
            
            // A HandPainter here has its strokes erased and is switched to erase mode with a paint
            // allowance of 0.
            if(GetComponent("HandPainter"))
            {
                var paintBrush = GetComponent<HandPainter>();
                paintBrush.Refresh();
                paintBrush.ErasePaint();
                paintBrush.MaxPaints = 0;
                paintBrush.Erase = true;
            }

            foreach(var thisPaintMaterial in allVehicleDirtMats)
            {
                // Only transparent-shader materials are cleared: opacity goes to 0, then the
                // finish colour becomes white with alpha 1 − 0 = 1.
                if(thisPaintMaterial.shader.name.Contains("Transparent"))
                {
                    thisPaintMaterial.SetFloat("_FinishOpacity",0);
                    thisPaintMaterial.SetColor("_FinishColor",
                        new Color(1f, 1f, 1f, (1f-thisPaintMaterial.GetFloat("_FinishOpacity"))));
                }
            }
            StartWashSystemRoutine(); 
        }
    }

    public void StartWashSystemRoutine()
    {
        washingInProgress = true;
        StartCoroutine(this.WashThisVehicle());
    }

    IEnumerator WashThisVehicle()
    {
        var thisVC = GetComponentInParent<VehicleController>();

        var mainLightReference = Global.MainLight;

        var colorWhite = Color.white;
        var colorBlack = Color.black;

        // There are three outcomes. An active index past the fixed camera points, a stuck vehicle
        // or one on the ground only flashes the light white, black, white in 0.1 s steps. A
        // visible first-person object is blinked instead. Otherwise the dirt is erased with
        // decals.
        if( Global.ActiveVehicleIndex >= Camera_Follow_Player.instance.CamFixedPointsParent.Length
                            || thisVC.isStuck
                                || thisVC.MyAllript.IsOnGround)
        {
            for(var i=0;i<3;i++)
            {
                if(i%2==0)
                {
                    mainLightReference.color = colorWhite;
                    yield return new WaitForSeconds(0.1f);
                }
                else
                {
                    mainLightReference.color = colorBlack;
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
        else if(thisVC.CanPlayFirstPersonGraphics && thisVC.FirstPerson1stOBJ && thisVC.FirstPerson1stOBJ.activeInHierarchy)
        {
           // The first-person object is toggled off, on, off, on, 0.1 s apart, so it ends shown.
           for(var i=0;i<4;i++)
            {
                if(i%2==0)
                {
                    Debug.Log("Different Activation System For First Person Enabled Vans");
                    thisVC.FirstPerson1stOBJ.SetActive(false);                
                    yield return new WaitForSeconds(0.1f);
                }
                else
                {
                    thisVC.FirstPerson1stOBJ.SetActive(true);                  
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
        else
        {
            thisVC.MyAllript.ResetOwnedVehicleData();  // Resetting Path, and Erasing Qn UI

            var paintConfig = Config.Current;
            paintConfig.Radius = 1;
            paintConfig.Softness = 3.21f;
            paintConfig.BlendMode = Paint.CutBlendMode;
            paintConfig.MaxPaints = 364000;

            var decalLocalY = 1f;
            
            // Ten passes run 0.05 s apart. Each nudges the decal height by −0.004 to +0.006, so it
            // drifts upward on average and ends between 0.96 and 1.06.
            for(var i=0;i<10;i++)
            {
                decalLocalY += Random.Range(-0.004f,0.006f);

                // Each child under BodyMaterialHoldingParent supplies its P3dPaintDecal, which
                // becomes a wide erasing strip at a fixed world angle of (45, 180, 0) that erases
                // only white.
                for(var j=0; j<thisVC.BodyMaterialHoldingParent.childCount; j++) 
                {
                    var paintDrawReference = thisVC.BodyMaterialHoldingParent.GetChild(j).GetComponentInChildren<P3dPaintDecal>();

                    paintDrawReference.Refresh();

                    paintDrawReference.Radius = 1f;

                    var newLocalPos = paintDrawReference.transform.localPosition;
                    newLocalPos.y = decalLocalY;
                    paintDrawReference.transform.localPosition = newLocalPos;

                    var newScale = paintDrawReference.transform.localScale;
                    newScale.x = 160;
                    newScale.y = 4.5f;
                    newScale.z = 4.5f;
                    paintDrawReference.transform.localScale = newScale;

                    var newEulerRot = paintDrawReference.transform.eulerAngles;

                    newEulerRot.x = 45;
                    newEulerRot.y = 180;
                    newEulerRot.z = 0;
                    paintDrawReference.transform.eulerAngles = newEulerRot;

                    paintDrawReference.Opacity = 1.0f;
                    
                    paintDrawReference.Erase = true;

                    paintDrawReference.WhiteOnly = true;
                }

                yield return new WaitForSeconds(0.05f);
            }

            // Ten flashes at 0.1 s start white and end black on the last pass, so the light is set
            // back to white afterwards.
            for(var i=0;i<10;i++)
            {
                if(i%2==0)
                {
                    mainLightReference.color = colorWhite;
                    yield return new WaitForSeconds(0.1f);
                }
                else
                {
                    mainLightReference.color = colorBlack;
                    yield return new WaitForSeconds(0.1f);
                }
            }
            mainLightReference.color = colorWhite;
        }
        // One more frame passes before the flag clears, so no fade can start in the wash's final
        // frame.
        yield return null;
        washingInProgress = false;
    }
    
    public void StartCheckingDirtOpacity()
    {
        // A request made during a wash is dropped, not queued.
        if(!washingInProgress)
            StartCoroutine(this.CheckDirtOpacity());
    }

    IEnumerator CheckDirtOpacity()
    {
        var thisVC = GetComponentInParent<VehicleController>();
        // With a paint effects material, its opacity drives the loop and each 5 s step removes
        // 0.01, so a fade from 1 takes 100 steps, about 500 s.
        if(thisVC.ThisPaintEffectsMaterial)
        {
            while(thisVC.ThisPaintEffectsMaterial.GetFloat("_FinishOpacity")>0)
            {
                yield return new WaitForSeconds(5);
                var decreaseDirtLevel = thisVC.ThisPaintEffectsMaterial.GetFloat("_FinishOpacity")-0.01f;
                foreach(var thisPaintMaterial in allVehicleDirtMats)
                {
                    thisPaintMaterial.SetFloat("_FinishOpacity",
                                    decreaseDirtLevel);
                }
                // The saved record follows each step when one exists.
                if (thisVehicleTypeDirtOpacitySavedRecord != null)
                    thisVehicleTypeDirtOpacitySavedRecord[thisVehicleIndexInOwnedVehiclesList] = decreaseDirtLevel;
            }
        }
        else
        {
            // Without a paint effects material, the first dirt material drives the loop in steps
            // of 0.15. For example, 0.3 fades to 0.15 and then 0 over 10 s, and the loop stops
            // once the value is no longer above 0.
            while(allVehicleDirtMats[0].GetFloat("_FinishOpacity")>0)
            {
                yield return new WaitForSeconds(5);
                var decreaseDirtLevel = allVehicleDirtMats[0].GetFloat("_FinishOpacity")-0.15f;
                foreach(var thisPaintMaterial in allVehicleDirtMats)
                {
                    thisPaintMaterial.SetFloat("_FinishOpacity",
                                    decreaseDirtLevel);
                }
                if (thisVehicleTypeDirtOpacitySavedRecord != null)
                    thisVehicleTypeDirtOpacitySavedRecord[thisVehicleIndexInOwnedVehiclesList] = decreaseDirtLevel;
            }
        }
        yield return null;
    }
}
