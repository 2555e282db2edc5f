// Stand-in for the Unity engine's UI (UnityEngine.UI) and CanvasGroup: components that keep what the game
// sets on them; a host clicks a button with onClick.Invoke() and moves a slider by setting value.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Something drawn on a canvas, with a colour.</summary>
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    /// <summary>A graphic that a mask can clip.</summary>
    public class MaskableGraphic : Graphic { }

    /// <summary>A line of text.</summary>
    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    /// <summary>A sprite, possibly shown partly filled.</summary>
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        [SerializeField] float m_FillAmount = 1f;

        /// <summary>Kept in 0..1.</summary>
        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }
    }

    /// <summary>A control the player can use while interactable.</summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    /// <summary>A pressable button.</summary>
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>A value between minValue and maxValue; a change is reported to onValueChanged.</summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        public float minValue = 0f;
        public float maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float m_Value;

        public float value
        {
            get => m_Value;
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped == m_Value)
                    return;
                m_Value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}

namespace UnityEngine
{
    /// <summary>Fades a group of UI and switches its input on or off.</summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
