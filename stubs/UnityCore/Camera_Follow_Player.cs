// Stand-in for UnityCore's follow camera: the instance and the camera's fixed points, held as set.
using UnityEngine;

namespace UnityCore
{
    public class Camera_Follow_Player : MonoBehaviour
    {
        public static Camera_Follow_Player instance;
        public Transform[] CamFixedPointsParent = new Transform[0];
        void Awake() { instance = this; }
    }
}
