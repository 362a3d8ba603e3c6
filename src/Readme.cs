using System;
using UnityEngine;

// Token: 0x02000149 RID: 329
public class Readme : ScriptableObject
{
    // Token: 0x04000B36 RID: 2870
    public Texture2D icon;

    // Token: 0x04000B37 RID: 2871
    public string title;

    // Token: 0x04000B38 RID: 2872
    public Readme.Section[] sections;

    // Token: 0x04000B39 RID: 2873
    public bool loadedLayout;

    // Token: 0x0200014A RID: 330
    [Serializable]
    public class Section
    {
        // Token: 0x04000B3A RID: 2874
        public string heading;

        // Token: 0x04000B3B RID: 2875
        public string text;

        // Token: 0x04000B3C RID: 2876
        public string linkText;

        // Token: 0x04000B3D RID: 2877
        public string url;
    }
}
