// Stand-in for Paint in 3D's painting (namespaces PaintCore and PaintIn3D): a paintable texture holds real pixels, and
// the brushes change them. The painted body fills the screen as the garage camera shows it, so a point of the screen is
// the same point of the texture (x / Screen.width, y / Screen.height), and sizes are in screen pixels. A hit comes from
// each finger on the screen, or from HitNow at the hit component's Position; it paints every active paintable texture
// with the brushes on the hit component's object.
using System;
using PaintCore;
using UnityEngine;

namespace PaintCore
{
    /// <summary>The painted copy of the texture it starts from (Texture, else its object's material's main texture),
    /// shown as the main texture of the material its renderer holds (not an instance of it, as Paint in 3D paints).</summary>
    public class CwPaintableTexture : MonoBehaviour
    {
        public Texture Texture;
        Texture2D current;

        public Texture2D Current
        {
            get
            {
                if (current == null)
                {
                    Renderer body = GetComponent<Renderer>();
                    Texture start = Texture != null ? Texture : body != null && body.material != null ? body.material.mainTexture : null;
                    current = new Texture2D(start != null ? start.width : 256, start != null ? start.height : 256);
                    Replace(start, Color.white);
                }
                return current;
            }
        }

        /// <summary>The whole texture becomes this one, stretched to its size, times the tint; no texture gives the tint.</summary>
        public void Replace(Texture texture, Color tint)
        {
            Texture2D target = Current, source = texture as Texture2D;
            var pixels = new Color[target.width * target.height];
            for (int y = 0; y < target.height; y++)
                for (int x = 0; x < target.width; x++)
                    pixels[y * target.width + x] = (source != null ? source.GetPixel(x * source.width / target.width, y * source.height / target.height) : Color.white) * tint;
            target.SetPixels(pixels);
            Changed();
        }

        public byte[] GetPngData() { return Current.EncodeToPNG(); }

        void Changed()
        {
            Renderer body = GetComponent<Renderer>();
            if (body != null && body.sharedMaterial != null) body.sharedMaterial.mainTexture = current;
        }

        /// <summary>Runs the paint over the texels whose centres lie within this many screen pixels of the point: each
        /// gets the colour that paint gives for its place (x, y from the point, turned back by the angle), blended by its
        /// alpha times the opacity.</summary>
        internal void Paint(Vector2 point, float reach, float angle, float opacity, Func<float, float, int, int, Color?> paint)
        {
            Texture2D target = Current;
            float sx = (float)Screen.width / target.width, sy = (float)Screen.height / target.height;
            float cos = Mathf.Cos(angle * Mathf.Deg2Rad), sin = Mathf.Sin(angle * Mathf.Deg2Rad);
            for (int y = Math.Max(0, (int)((point.y - reach) / sy)); y <= Math.Min(target.height - 1, (int)((point.y + reach) / sy)); y++)
                for (int x = Math.Max(0, (int)((point.x - reach) / sx)); x <= Math.Min(target.width - 1, (int)((point.x + reach) / sx)); x++)
                {
                    float dx = (x + 0.5f) * sx - point.x, dy = (y + 0.5f) * sy - point.y;
                    Color? colour = paint(dx * cos + dy * sin, dy * cos - dx * sin, x, y);
                    if (colour == null) continue;
                    Color c = colour.Value;
                    target.SetPixel(x, y, Color.Lerp(target.GetPixel(x, y), new Color(c.r, c.g, c.b, 1f), c.a * Mathf.Clamp01(opacity)));
                }
            Changed();
        }
    }
}

namespace PaintIn3D
{
    /// <summary>Paints a round spot of its colour, or of its texture tiled over the paintable times its colour.</summary>
    public class CwPaintSphere : MonoBehaviour
    {
        public enum ToolType { Paint }
        public float Radius = 1f, Opacity = 1f;
        public Texture Texture;
        public ToolType Tool;
        public Color Color = Color.white;

        internal void HandleHitPoint(CwPaintableTexture paintable, Vector2 point)
        {
            Texture2D pattern = Texture as Texture2D;
            paintable.Paint(point, Radius, 0f, Opacity, (x, y, tx, ty) =>
                x * x + y * y > Radius * Radius ? (Color?)null : (pattern != null ? pattern.GetPixel(tx % pattern.width, ty % pattern.height) : Color.white) * Color);
        }
    }

    /// <summary>Stamps its graphic times its colour, Scale pixels wide, turned by Angle degrees.</summary>
    public class CwPaintDecal : MonoBehaviour
    {
        public float Scale = 1f, Angle;
        public Texture Graphic;
        public Color Color = Color.white;

        internal void HandleHitPoint(CwPaintableTexture paintable, Vector2 point)
        {
            Texture2D graphic = Graphic as Texture2D;
            if (graphic == null) return;
            float width = Scale, height = Scale * graphic.height / graphic.width;
            paintable.Paint(point, (width + height) / 2f, Angle, 1f, (x, y, tx, ty) =>
            {
                float u = x / width + 0.5f, v = y / height + 0.5f;
                return u < 0f || u >= 1f || v < 0f || v >= 1f ? (Color?)null : graphic.GetPixel((int)(u * graphic.width), (int)(v * graphic.height)) * Color;
            });
        }
    }

    /// <summary>Hits where a finger is on the screen, each frame; HitNow hits once at Position.</summary>
    public class CwHitScreen : MonoBehaviour
    {
        public Vector2 Position;

        void Update()
        {
            foreach (Touch touch in Input.touches)
                if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) Hit(touch.position);
        }

        public void HitNow() { Hit(Position); }

        void Hit(Vector2 point)
        {
            foreach (CwPaintableTexture paintable in FindObjectsOfType<CwPaintableTexture>())
            {
                foreach (CwPaintSphere sphere in GetComponents<CwPaintSphere>()) if (sphere.enabled) sphere.HandleHitPoint(paintable, point);
                foreach (CwPaintDecal decal in GetComponents<CwPaintDecal>()) if (decal.enabled) decal.HandleHitPoint(paintable, point);
            }
        }
    }
}
