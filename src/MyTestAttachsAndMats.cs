/*
 * Shows chosen slices of nested attachment and material tables in the Inspector when a test button
 * is pressed. Start wires the button to TestAttachments, which runs three copy steps. Each step
 * reads an index set in the Inspector (a section index or a wheel index) and writes into
 * serialized result fields. Only the exterior and rim steps use these indices; the tyre results
 * always come from fixed positions.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class MyTestAttachsAndMats : MonoBehaviour
{
    /// <summary>
    /// Button whose click runs the whole copy pass; it must be assigned in the Inspector, or Start
    /// fails when it registers the listener.
    /// </summary>
    [SerializeField] Button attachmentsTestButton;

    [Header("Supply Below The Attachment Section Index To Check")]
    [SerializeField] int extAttachSectionIndex;
    [SerializeField] Material[] extAttachSectionMatsResult;
    [SerializeField] List<GameObject> extAttachSectionResult;

    /// <summary>
    /// Nested as section, entry, then two further levels; only element [0][0] of each entry is read
    /// here.
    /// </summary>
    GameObject[][][][] allExtAttachments;
    Material[][] allExtAttachMats;

    [Header("Supply Below The Wheel Index To Check")]
    [Space(10)]
    [SerializeField] int wheelAttachSectionIndex;
    [SerializeField] GameObject[] rimsAttachmentResult;
    [SerializeField] GameObject[] rimBoltsAttachmentResult;
    [SerializeField] Material[] rimAndBoltsMatsResult;
    [SerializeField] GameObject[] tyreSizeSmallAttachsResult;
    [SerializeField] GameObject[] tyreSizeBigAttachsResult;
    [SerializeField] GameObject[] tyreArtAttachsResult;
    GameObject[][] allRimsAttachments;
    GameObject[][] allRimBoltsAttachments;
    Material[] allRimAndBoltsMats;
    GameObject[][] allTyreSizeAttachments;
    GameObject[][] allTyreArtsAttachments;

    void Start()
    {
        attachmentsTestButton.onClick.AddListener(TestAttachments);
    }

    void TestAttachments()
    {
        GetSelectedSectionExtAttachments();
        GetSelectedSectionExtMaterials();
        GetSelectedIndexRimsBoltsTyresArts();
    }

    /// <summary>
    /// Builds a fresh list each time, so results from an earlier press are dropped. For example, if
    /// the chosen section holds 3 entries, the list gets the [0][0] object of each, in order.
    /// </summary>
    void GetSelectedSectionExtAttachments()
    {
        int sectionEntriesCount = allExtAttachments[extAttachSectionIndex].Length;

        extAttachSectionResult = new List<GameObject>();

        for (int a = 0; a < sectionEntriesCount; a++)
        {
            extAttachSectionResult.Add
                (allExtAttachments[extAttachSectionIndex][a][0][0]);
        }
    }

    void GetSelectedSectionExtMaterials()
    {
        // Shares the stored material array for the section rather than copying it.
        extAttachSectionMatsResult = allExtAttachMats[extAttachSectionIndex];
    }

    void GetSelectedIndexRimsBoltsTyresArts()
    {
        // The rim and bolt results follow the wheel index, while the tyre size and tyre art
        // results below ignore it.
        rimsAttachmentResult = allRimsAttachments[wheelAttachSectionIndex];
        rimBoltsAttachmentResult = allRimBoltsAttachments[wheelAttachSectionIndex];

        rimAndBoltsMatsResult = allRimAndBoltsMats;

        // Slot 0 is shown as the small tyre size and slot 1 as the big one.
        tyreSizeSmallAttachsResult = allTyreSizeAttachments[0];
        tyreSizeBigAttachsResult = allTyreSizeAttachments[1];

        tyreArtAttachsResult = allTyreArtsAttachments[1];
    }
}
