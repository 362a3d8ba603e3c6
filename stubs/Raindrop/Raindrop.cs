// Stand-in for the Raindrop windshield asset: the player position its shaders read, a plain holder.
using UnityEngine;

namespace Raindrop.Machine
{
    public static class RaindropControlCharacter
    {
        public static Vector3 playerCharacterWorldPos;
    }
}
