using System;
using UnityEngine;

namespace SyvoVan
{
	// Token: 0x020003C1 RID: 961
	[Flags]
	public enum RopeNum
	{
		// Token: 0x04001B11 RID: 6929
		One = 1,
		// Token: 0x04001B12 RID: 6930
		Two = 2,
		// Token: 0x04001B13 RID: 6931
		Four = 4,
		// Token: 0x04001B14 RID: 6932
		Six = 8,
		// Token: 0x04001B15 RID: 6933
		All = 0xFF
	}
	// Token: 0x020003C5 RID: 965
	[CreateAssetMenu(menuName = "SyvoVan/Rope Type")]
	public class RopeType : ScriptableObject
	{
		// Token: 0x04001B23 RID: 6947
		public Mesh mesh;
		// Token: 0x04001B24 RID: 6948
		public Material material;
		// Token: 0x04001B25 RID: 6949
		public RopeNum ropeNum = RopeNum.All;
	}
}
