/*
 * A component that only holds an inspector-set GameObject array, Attachs_var.
 */
using UnityEngine;

public class MRAssetRequest : MonoBehaviour
{
    public GameObject[] Attachs_var;
}
