/*
 * Serializable entry pairing a transform with a rotation and an alpha kept to 0–1 in the
 * Inspector.
 */
using System;

namespace SyvoVan
{
	[Serializable]
	public class RopeAttach
	{
		public UnityEngine.Transform obj;
		public UnityEngine.Vector3 rot;
		[UnityEngine.Range(0f, 1f)]
		public float alpha = 1f;
	}
}
