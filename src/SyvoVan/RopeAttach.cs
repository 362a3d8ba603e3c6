using System;

namespace SyvoVan
{
	// Token: 0x020003BF RID: 959
	[Serializable]
	public class RopeAttach
	{
		// Token: 0x04001AD2 RID: 6866
		public UnityEngine.Transform obj;
		// Token: 0x04001AD3 RID: 6867
		public UnityEngine.Vector3 rot;
		// Token: 0x04001AD4 RID: 6868
		[UnityEngine.Range(0f, 1f)]
		public float alpha = 1f;
	}
}
