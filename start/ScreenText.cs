/*
 * Turns the live scene into plain text. Render walks each root from Host.RootObjects depth first
 * and, under every active transform's full path, lists one line for each active child that
 * Describe recognises. Describe tests components in a fixed order and the first match decides the
 * line. Look answers a query about one object, or about the sky, from its transform and
 * components. Nothing is kept between calls, so each result reflects the frame it runs in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// The screen as text: every active object that shows something, under the path of the menu that holds it.
    /// Texts in quotes, buttons in brackets (with "(off)" when not interactable, "(dim)" when drawn in their disabled
    /// colour, as a function that is off, or tinted faded, as a settings tab not chosen), input fields in angle brackets, gauges and filled images with their value.
    /// </summary>
    public static class ScreenText
    {
        public static string Render()
        {
            var sb = new StringBuilder();
            // The scene name and frame count let two dumps taken at different moments be told
            // apart.
            sb.AppendLine("== screen: scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", frame " + Time.frameCount + " ==");
            foreach (var root in Host.RootObjects())
                Walk(root.transform, sb);
            return sb.ToString();
        }

        /// <summary>
        /// Builds the path by recursing up to the root, so Play under Menu under Canvas gives
        /// "Canvas/Menu/Play".
        /// </summary>
        static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

        static void Walk(Transform t, StringBuilder sb)
        {
            // An inactive object ends the walk of its whole subtree, because activeInHierarchy is
            // false for all its descendants too; the flag test is an exact equality, so only
            // objects whose hideFlags are exactly HideInHierarchy are skipped.
            if (!t.gameObject.activeInHierarchy || t.gameObject.hideFlags == HideFlags.HideInHierarchy) return;
            // Lines are gathered first so a path header is written only when at least one child
            // shows something; an object's own line therefore appears under its parent's path.
            var lines = new List<string>();
            foreach (Transform child in t)
            {
                if (!child.gameObject.activeInHierarchy || child.gameObject.hideFlags == HideFlags.HideInHierarchy) continue;
                string line = Describe(child);
                if (line != null) lines.Add(line);
            }
            if (lines.Count > 0)
            {
                sb.AppendLine(Path(t));
                foreach (string l in lines) sb.AppendLine("  " + l);
            }
            // Every child is walked again, described or not, so the contents of a panel are listed
            // under the panel's own path.
            foreach (Transform child in t) Walk(child, sb);
        }

        /// <summary>How the world looks: with no name the sky (fog, sun, reflections, shadow distance); else the object of
        /// that name (a shown one first) or path from its root, shown or hidden, where it stands, how it is turned and scaled,
        /// how fast its body goes, and what its particles, light, renderer, materials (their colours, textures and the dirt on them),
        /// sound, camera and line do.</summary>
        public static string Look(string name)
        {
            // An empty name selects the sky report; the fog density appears only while fog is on.
            if (name.Length == 0)
                return "sky: fog " + (RenderSettings.fog ? "on, density " + RenderSettings.fogDensity.ToString("0.00") : "off") + ", sun " + (RenderSettings.sun != null ? RenderSettings.sun.intensity.ToString("0.00") : "none")
                    + ", reflections " + RenderSettings.reflectionIntensity.ToString("0.00") + ", shadows to " + QualitySettings.shadowDistance + " m\n";
            // The split keeps at most two parts, so "Canvas/Menu/Play" looks for a root named
            // "Canvas" and then hands "Menu/Play" to Transform.Find; a name without a slash
            // searches every object for an exact match, preferring an active one.
            string[] path = name.Split(new[] { '/' }, 2);
            GameObject g = path.Length > 1 ? Host.RootObjects().Where(o => o.name == path[0]).Select(o => o.transform.Find(path[1])).FirstOrDefault(t => t != null)?.gameObject
                : Host.AllObjects().Where(o => o.name == name).OrderByDescending(o => o.activeInHierarchy).FirstOrDefault();
            if (g == null) throw new System.ArgumentException("no object '" + name + "'");
            var sb = new StringBuilder(name + ": " + (g.activeInHierarchy ? "shown" : "hidden") + " at " + g.transform.position + ", turned " + g.transform.localEulerAngles);
            var particles = g.GetComponent<ParticleSystem>();
            if (particles != null) sb.Append(", particles " + (particles.isPlaying ? particles.emission.rateOverTime.constantMin + "-" + particles.emission.rateOverTime.constantMax + "/s" : "stopped"));
            var light = g.GetComponent<Light>();
            if (light != null) sb.Append(", light " + (light.enabled ? light.intensity.ToString("0.00") : "off"));
            var renderer = g.GetComponent<Renderer>();
            // Each material reports its colour only when it is not pure white, and reports dirt
            // only when _FinishOpacity is above zero, so 0.25 prints "(dirt 25.00%)".
            if (renderer != null) sb.Append(", materials " + string.Join(" ", renderer.sharedMaterials.Select(m => m == null ? "none" : m.name + (m.color != Color.white ? " (colour " + Hex(m.color) + ")" : "") + (m.mainTexture != null ? (" (texture " + m.mainTexture.name).TrimEnd() + " " + m.mainTexture.width + "x" + m.mainTexture.height + ")" : "") + (m.GetFloat("_FinishOpacity") > 0f ? " (dirt " + (m.GetFloat("_FinishOpacity") * 100f).ToString("0.00") + "%)" : ""))));
            if (renderer != null) sb.Append(", renderer " + (renderer.enabled ? "on" : "off"));
            var sound = g.GetComponent<AudioSource>();
            // A source reads as playing only when it is both enabled and playing; otherwise it
            // reads "off".
            if (sound != null) sb.Append(", sound " + (sound.isPlaying && sound.enabled ? "playing" + (sound.clip != null ? " " + sound.clip.name : "") : "off"));
            if (g.transform.localScale != Vector3.one) sb.Append(", scaled " + g.transform.localScale);
            var body = g.GetComponent<Rigidbody>();
            // Kinematic bodies are skipped, since the physics engine does not drive their
            // velocity.
            if (body != null && !body.isKinematic) sb.Append(", speed " + body.velocity.magnitude.ToString("0.0") + " m/s");
            var camera = g.GetComponent<Camera>();
            if (camera != null) sb.Append(", camera view " + camera.fieldOfView + ", size " + camera.orthographicSize);
            var line = g.GetComponent<LineRenderer>();
            if (line != null) sb.Append(", line " + line.startWidth + " wide:" + string.Concat(Enumerable.Range(0, line.positionCount).Select(i => " " + line.GetPosition(i))));
            return sb.AppendLine().ToString();
        }

        /// <summary>
        /// The Color argument converts to Color32, so each channel becomes a byte from 0 to 255 and
        /// alpha is dropped; red (1, 0, 0) gives "#FF0000".
        /// </summary>
        static string Hex(Color32 c) { return "#" + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2"); }

        /// <summary>One line for an object that shows something, else null.</summary>
        public static string Describe(Transform t)
        {
            // Button is tested first so a button's own Image or Text never produces a second line
            // for the same object.
            var button = t.GetComponent<Button>();
            if (button != null)
            {
                var label = t.GetComponentInChildren<Text>();
                // The caption is the first Text found on the button or below it; when it is empty
                // the object name is used, and when the two differ the object name follows in
                // parentheses.
                string name = label != null && label.text.Length > 0 ? label.text : t.name;
                // && binds tighter than ||, so a button is dim when its image colour matches the
                // disabled colour byte for byte, or when its normal colour is partly transparent.
                bool dim = button.image != null && ((Color32)button.image.color).Equals((Color32)button.colors.disabledColor) || button.colors.normalColor.a < 1f;
                return "[" + name + "]" + (button.interactable ? "" : " (off)") + (dim ? " (dim)" : "") + (name != t.name ? "  (" + t.name + ")" : "");
            }
            var digital = t.GetComponent<PELLANOR.VehiclePhysics2.VehicleGUI.DigitalGauge>();
            // A non-empty string value wins; otherwise the number is shown with no decimals, so
            // 87.6 prints "88".
            if (digital != null) return t.name + ": " + (string.IsNullOrEmpty(digital.stringValue) ? digital.numericalValue.ToString("0") : digital.stringValue);
            var analog = t.GetComponent<PELLANOR.VehiclePhysics2.VehicleGUI.AnalogGauge>();
            if (analog != null) return t.name + ": " + analog.Value.ToString("0");
            var image = t.GetComponent<Image>();
            // Only filled images report a value: a fill of 0.375 prints "37.5%" and 0.5 prints
            // "50%".
            if (image != null && image.type == Image.Type.Filled) return t.name + ": " + (image.fillAmount * 100f).ToString("0.#") + "%";
            var input = t.GetComponent<InputField>();
            if (input != null) return "<" + t.name + ": " + input.text + ">";
            var toggle = t.GetComponent<Toggle>();
            if (toggle != null) return "(" + (toggle.isOn ? "x" : " ") + ") " + t.name;
            var slider = t.GetComponent<Slider>();
            if (slider != null) return t.name + ": " + slider.value;
            var dropdown = t.GetComponent<Dropdown>();
            // When the selected index lies past the end of the options list, the raw index is
            // printed instead of its text.
            if (dropdown != null) return t.name + ": " + (dropdown.options.Count > dropdown.value ? dropdown.options[dropdown.value].text : dropdown.value.ToString());
            var text = t.GetComponent<Text>();
            // A text directly under a button or an input field is skipped, because that parent's
            // line already shows it; a root text has no parent to check.
            if (text != null && text.enabled && text.text.Length > 0 && (t.parent == null || t.parent.GetComponent<Button>() == null && t.parent.GetComponent<InputField>() == null))
                return "\"" + text.text + "\"";
            var raw = t.GetComponent<RawImage>();
            if (raw != null && raw.enabled && raw.texture != null) return "{image " + t.name + ": " + raw.texture.width + "x" + raw.texture.height + "}";
            return null;
        }
    }
}
