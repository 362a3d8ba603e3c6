using UnityEngine;

public class FollowPosition : MonoBehaviour
{
    [SerializeField]
    private Transform ThisObject;

    [SerializeField]
    private Transform ObjectToFollow;

    private void Start()
    {
        if (!ThisObject)
        {
            ThisObject = transform;
        }
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the followed object's movement for this frame has
    /// already happened.
    /// </summary>
    private void LateUpdate()
    {
        if (ObjectToFollow)
        {
            ThisObject.position = ObjectToFollow.position;
        }
    }
}
