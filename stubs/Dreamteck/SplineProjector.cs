// Stand-in for Dreamteck Splines' SplineProjector: a plain component (only its enabled flag is read).
using UnityEngine;

namespace Dreamteck.Splines
{
    public class SplineProjector : MonoBehaviour { }
}
