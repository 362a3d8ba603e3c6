// Stand-in for Unluck's animated-mesh component (the waving flags); a plain component, no animation.
using UnityEngine;

public class UnluckAnimatedMesh : MonoBehaviour { }
