using UnityEngine;

public class MyMatChangeButton : MonoBehaviour
{
    //index of the material this button applies
    public int matIndex;
}
