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
    /// colour, as a function that is off), input fields in angle brackets, gauges and filled images with their value.
    /// </summary>
    public static class ScreenText
    {
        public static string Render()
        {
            var sb = new StringBuilder();
            sb.AppendLine("== screen: scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", frame " + Time.frameCount + " ==");
            foreach (var root in Host.RootObjects())
                Walk(root.transform, sb);
            return sb.ToString();
        }

        static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

        static void Walk(Transform t, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy || t.gameObject.hideFlags == HideFlags.HideInHierarchy) return;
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
            foreach (Transform child in t) Walk(child, sb);
        }

        /// <summary>One line for an object that shows something, else null.</summary>
        public static string Describe(Transform t)
        {
            var button = t.GetComponent<Button>();
            if (button != null)
            {
                var label = t.GetComponentInChildren<Text>();
                string name = label != null && label.text.Length > 0 ? label.text : t.name;
                bool dim = button.image != null && ((Color32)button.image.color).Equals((Color32)button.colors.disabledColor);
                return "[" + name + "]" + (button.interactable ? "" : " (off)") + (dim ? " (dim)" : "") + (name != t.name ? "  (" + t.name + ")" : "");
            }
            var digital = t.GetComponent<PELLANOR.VehiclePhysics2.VehicleGUI.DigitalGauge>();
            if (digital != null) return t.name + ": " + (string.IsNullOrEmpty(digital.stringValue) ? digital.numericalValue.ToString("0") : digital.stringValue);
            var analog = t.GetComponent<PELLANOR.VehiclePhysics2.VehicleGUI.AnalogGauge>();
            if (analog != null) return t.name + ": " + analog.Value.ToString("0");
            var image = t.GetComponent<Image>();
            if (image != null && image.type == Image.Type.Filled) return t.name + ": " + (image.fillAmount * 100f).ToString("0.#") + "%";
            var input = t.GetComponent<InputField>();
            if (input != null) return "<" + t.name + ": " + input.text + ">";
            var toggle = t.GetComponent<Toggle>();
            if (toggle != null) return "(" + (toggle.isOn ? "x" : " ") + ") " + t.name;
            var slider = t.GetComponent<Slider>();
            if (slider != null) return t.name + ": " + slider.value;
            var dropdown = t.GetComponent<Dropdown>();
            if (dropdown != null) return t.name + ": " + (dropdown.options.Count > dropdown.value ? dropdown.options[dropdown.value].text : dropdown.value.ToString());
            var text = t.GetComponent<Text>();
            if (text != null && text.enabled && text.text.Length > 0 && (t.parent == null || t.parent.GetComponent<Button>() == null && t.parent.GetComponent<InputField>() == null))
                return "\"" + text.text + "\"";
            var raw = t.GetComponent<RawImage>();
            if (raw != null && raw.enabled && raw.texture != null) return "{image " + t.name + ": " + raw.texture.width + "x" + raw.texture.height + "}";
            return null;
        }
    }
}
