using UnityEngine;

namespace SyvoVan
{
    /// <summary>
    /// Unity finds Start, Update and FixedUpdate by name, so they must stay parameterless.
    /// </summary>
    public class RopeManager : MonoBehaviour
    {
        /// <summary>
        /// Private without SerializeField, so Unity neither saves nor shows this in the Inspector.
        /// </summary>
        private Rope[] ropes;

        private void Start()
        {
        }

        private void Update()
        {
        }

        private void FixedUpdate()
        {
        }
    }
}
