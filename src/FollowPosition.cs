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
    /// The vehicle the driver gets into is followed from now on.
    /// </summary>
    public void ChangeObjectToFollow(Transform newObjectToFollow)
    {
        ObjectToFollow = newObjectToFollow;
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
