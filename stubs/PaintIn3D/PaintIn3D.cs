// Stand-in for Paint in 3D (namespaces PaintIn3D and PaintCore): the dirt brushes and the paint settings hold what is
// set on them; the paint shop's brushes are in CwPainting.cs.
using UnityEngine;

namespace PaintIn3D
{
    public class P3dPaintDecal : MonoBehaviour
    {
        public float Radius = 1f, Opacity = 1f;
        public bool Erase, WhiteOnly;
        public void Refresh() { }
    }

    public class HandPainter : MonoBehaviour
    {
        public int MaxPaints;
        public bool Erase;
        public void Refresh() { }
        public void ErasePaint() { }
    }

    public class Paint
    {
        public static readonly Paint CutBlendMode = new Paint();
    }

    public class Config
    {
        public static Config Current { get; } = new Config();
        public float Radius, Softness;
        public Paint BlendMode;
        public int MaxPaints;
    }
}
