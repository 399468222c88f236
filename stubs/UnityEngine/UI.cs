// A stand-in of the Unity engine's UI and of TextMesh Pro, not the real packages: widgets that hold
// their values, and a click that the host calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float own;

        public float maxValue = 1;

        /// <summary>Kept within 0..maxValue.</summary>
        public float value
        {
            get { return own; }
            set { own = Math.Clamp(value, 0, maxValue); }
        }

        public float normalizedValue => maxValue == 0 ? 0 : value / maxValue;
    }

    public class Image : Behaviour
    {
        float fill = 1;

        public Color color = new Color(1, 1, 1);

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke() => listeners.ForEach(call => call());
        }

        public bool interactable = true;

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>Stand-in only: a click, heard only while the button is up and interactable.</summary>
        public bool Click()
        {
            if (!isActiveAndEnabled || !interactable)
                return false;
            onClick.Invoke();
            return true;
        }
    }
}

namespace TMPro
{
    public abstract class TMP_InputValidator : UnityEngine.ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    public class TMP_InputField : UnityEngine.Behaviour
    {
        public string text = "";
        public int caretPosition;
        public TMP_InputValidator inputValidator;
    }

    public class TMP_Dropdown : UnityEngine.Behaviour
    {
        public int value;
    }

    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
