// Stands in for the Unity engine's UI (UnityEngine.UI) and its events (UnityEngine.Events): only the
// members that the game and its host call. The engine itself is not here.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        private Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void RemoveAllListeners() => listeners = null;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private Action<T0> listeners;
        public void AddListener(Action<T0> call) => listeners += call;
        public void RemoveAllListeners() => listeners = null;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        private string value = "";
        public virtual string text { get => value; set => this.value = value; }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : MonoBehaviour
    {
        private bool on;
        private ToggleGroup inGroup;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public ToggleGroup group
        {
            get => inGroup;
            set
            {
                inGroup?.toggles.Remove(this);
                inGroup = value;
                inGroup?.toggles.Add(this);
            }
        }

        /// <summary>A change fires onValueChanged; turning one on turns the others of its group off.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value && inGroup != null) foreach (Toggle t in inGroup.toggles) if (t != this) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>value is kept within minValue and maxValue.</summary>
    public class Slider : MonoBehaviour
    {
        private float v;
        public float minValue;
        public float maxValue = 1;
        public float value { get => v; set => v = Mathf.Clamp(value, minValue, maxValue); }
    }
}
