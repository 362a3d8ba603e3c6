using UnityEngine;

namespace SyvoVan
{
    /// <summary>
    /// One simulated rope; RopeManager steps them and MyTrailerStandAndCables holds the truck's cables.
    /// </summary>
    public class Rope : MonoBehaviour
    {
        public float restLength;

        /// <summary>
        /// What the rope's far end is fastened to.
        /// </summary>
        public Transform endPoint;
    }
}
