/*
 * Asset pairing a rope mesh and material with a RopeNum flags mask, All by default.
 */
using System;
using UnityEngine;

namespace SyvoVan
{
	[Flags]
	public enum RopeNum
	{
		One = 1,
		Two = 2,
		Four = 4,
		Six = 8,
		/// <summary>
		/// 0xFF sets eight bits: the four named values plus four unnamed ones.
		/// </summary>
		All = 0xFF
	}
	[CreateAssetMenu(menuName = "SyvoVan/Rope Type")]
	public class RopeType : ScriptableObject
	{
		public Mesh mesh;
		public Material material;
		public RopeNum ropeNum = RopeNum.All;
	}
}
