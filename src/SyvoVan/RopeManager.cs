/*
 * Gathers every Rope once at start, then steps their simulation on each fixed physics tick and
 * renders them each frame.
 */
using UnityEngine;

namespace SyvoVan
{
    public class RopeManager : MonoBehaviour
    {
        private Rope[] ropes;

        private void Start()
        {
            // Ropes created after this call are never simulated or rendered.
            ropes = FindObjectsOfType<Rope>();
        }

        private void Update()
        {
            for (int i = 0; i < ropes.Length; i++)
            {
                ropes[i].Render();
            }
        }

        private void FixedUpdate()
        {
            for (int i = 0; i < ropes.Length; i++)
            {
                ropes[i].Simulate(Time.fixedDeltaTime);
            }
        }
    }
}
