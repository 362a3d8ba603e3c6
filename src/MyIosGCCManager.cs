/*
 * Unity component holding a cloud menu's panel, buttons, result text objects and status text,
 * assigned in the Inspector, plus save state.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MyIosGCCManager : MonoBehaviour
{
    /// <summary>
    /// Like isSaving and cloudFileSaveName, this field is private without SerializeField, so Unity
    /// does not serialize it and it starts null.
    /// </summary>
    private string myIOSLeaderBoardID;

    [SerializeField]
    private GameObject cloudMenuObj;

    [SerializeField]
    private Button closeCloudMenuButton;

    [SerializeField]
    private Button saveOnCloudButton;

    [SerializeField]
    private Button loadFromCloudButton;

    [SerializeField]
    private Button signInButton;

    [SerializeField]
    private GameObject saveLoadGameButtsObj;

    [SerializeField]
    private GameObject successTextObj;

    [SerializeField]
    private GameObject failedTextObj;

    private bool isSaving;

    private string cloudFileSaveName;

    [SerializeField]
    private Text statusText;
}
