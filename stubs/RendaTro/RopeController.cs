// Stand-in for RendaTro's rope controller (the winch): holds whether the winch is engaged.
using UnityEngine;

namespace RendaTro
{
    public class RopeController : MonoBehaviour
    {
        public bool winchEngaged;
        public void EngageWinch(bool engage) { winchEngaged = engage; }
    }
}
