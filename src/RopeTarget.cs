using UnityEngine;
using PaintIn3D;

public class RopeTarget : MonoBehaviour
{
    public SyvoVan.Rope rope;
    public float minLength = 0.1f;
    public float maxLength = 1.0f;

    private float currLength;
    public float length = 1;
    private float lengthVelocity;
    public float damp = 10;
    public float speed = 10;

    // Start is called before the first frame update
    private void Start()
    {
        // Starts 50% past the rope's rest length: rest 2 gives 3. minLength and maxLength aren't
        // applied here.
        length = rope.restLength * 1.5f;
        currLength = rope.restLength;
    }


    // Update is called once per frame
    private void Update()
    {
        // The target length is kept within its limits, and the rope eases toward it.
        length = Mathf.Clamp(length, minLength, maxLength);
        currLength = Mathf.SmoothDamp(currLength, length, ref lengthVelocity, 1f / damp, speed);
        rope.restLength = currLength;
    }
}
