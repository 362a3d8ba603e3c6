// Stand-in for Paint in 3D (namespaces PaintIn3D and PaintCore): the brushes, the hit points and the paint settings
// hold what is set on them; nothing is painted.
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

    public class CwPaintSphere : MonoBehaviour
    {
        public enum ToolType { Paint }
        public float Radius = 1f, Opacity = 1f;
        public Texture Texture;
        public ToolType Tool;
    }

    public class CwPaintDecal : MonoBehaviour
    {
        public float Scale = 1f, Angle;
        public Texture Graphic;
        public Color Color = Color.white;
    }

    public class CwHitScreen : MonoBehaviour { public Vector2 Position; }

    public class Config
    {
        public static Config Current { get; } = new Config();
        public float Radius, Softness;
        public Paint BlendMode;
        public int MaxPaints;
    }
}

namespace PaintCore
{
    public class CwPaintableTexture : MonoBehaviour { }
}
