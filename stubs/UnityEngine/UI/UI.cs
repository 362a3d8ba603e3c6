// Stand-in for Unity's UnityEngine.UI: the graphics hold what is set on them (text, colour, sprite, fill); the controls
// behave as Unity's do where the game reads them back: a click runs onClick's listeners in order, setting a slider,
// toggle, dropdown or input field value fires its onValueChanged (the WithoutNotify setters do not).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Type type;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class RawImage : MaskableGraphic { public Texture texture; }

    public class Outline : UIBehaviour { public Color effectColor = new Color(0f, 0f, 0f, 0.5f); }

    public class Text : MaskableGraphic
    {
        string value = "";
        public int fontSize = 14;
        public Font font;
        public FontStyle fontStyle;
        public virtual string text { get { return value; } set { this.value = value ?? ""; } }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
                    selectedColor = new Color(0.96f, 0.96f, 0.96f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f
                };
            }
        }
    }

    /// <summary>Interactable only when it and every CanvasGroup above it (up to one that ignores its parents) allow it.</summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] bool m_Interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (g.enabled && !g.interactable) return false;
                    if (g.enabled && g.ignoreParentGroups) return true;
                }
            return true;
        }
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
        /// <summary>
        /// Selects on any pointer button, because eventData is unused; Unity's selects only on a
        /// left-button press, and not when the navigation mode is None.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { if (IsActive() && IsInteractable()) Select(); }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick;
        public ButtonClickedEvent onClick { get { return Own(this, ref m_OnClick); } set { m_OnClick = value; value.owner = this; } }
        /// <summary>A click: runs onClick when the button is active and interactable, as Unity's does.</summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        ToggleEvent m_OnValueChanged;
        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged { get { return Own(this, ref m_OnValueChanged); } set { m_OnValueChanged = value; value.owner = this; } }
        public bool isOn { get { return m_IsOn; } set { Set(value); } }
        void Set(bool value)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            onValueChanged.Invoke(m_IsOn);
        }
        /// <summary>
        /// Toggles on any pointer button; Unity's Toggle acts only on the left button, and this
        /// stub has no toggle group to switch the other toggles off.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        SliderEvent m_OnValueChanged;
        [SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
        [SerializeField] bool m_WholeNumbers;
        public SliderEvent onValueChanged { get { return Own(this, ref m_OnValueChanged); } set { m_OnValueChanged = value; value.owner = this; } }
        public float minValue { get { return m_MinValue; } set { if (m_MinValue != value) { m_MinValue = value; Set(m_Value, true); } } }
        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value, true); } } }
        public virtual float value { get { return m_Value; } set { Set(value, true); } }

        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        DropdownEvent m_OnValueChanged;
        [SerializeField] int m_Value;
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        public DropdownEvent onValueChanged { get { return Own(this, ref m_OnValueChanged); } set { m_OnValueChanged = value; value.owner = this; } }
        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }
        public int value { get { return m_Value; } set { Set(value, true); } }

        /// <summary>As Unity's: nothing happens when the value is unchanged or there are no options; else it is clamped.</summary>
        void Set(int input, bool notify)
        {
            if (input == m_Value || m_Options.Count == 0) return;
            m_Value = Mathf.Clamp(input, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (notify) onValueChanged.Invoke(m_Value);
        }
        /// <summary>
        /// The body is empty here, so the caption shows nothing of the chosen option; Unity's
        /// copies the selected option's text and image into the caption.
        /// </summary>
        public void RefreshShownValue() { }
    }

    /// <summary>Typing is the host's: it activates the field, sets text (onValueChanged fires) and deactivates it (onEndEdit fires).</summary>
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        OnChangeEvent m_OnValueChanged;
        SubmitEvent m_OnEndEdit;
        [SerializeField] string m_Text = "";
        public Text textComponent;
        public OnChangeEvent onValueChanged { get { return Own(this, ref m_OnValueChanged); } set { m_OnValueChanged = value; value.owner = this; } }
        public SubmitEvent onEndEdit { get { return Own(this, ref m_OnEndEdit); } set { m_OnEndEdit = value; value.owner = this; } }
        public string text { get { return m_Text; } set { SetText(value, true); } }

        /// <summary>
        /// Stores the text as given: Unity's also applies the character limit, content-type
        /// validation and single-line removal of line breaks, and fills the label through its own
        /// update.
        /// </summary>
        void SetText(string input, bool notify)
        {
            input = input ?? "";
            if (m_Text == input) return;
            m_Text = input;
            if (textComponent != null) textComponent.text = input;
            if (notify) onValueChanged.Invoke(input);
        }
    }

}
