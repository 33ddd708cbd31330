// Stand-in for UnityEngine.UI: Image, Text, Button, Toggle and ToggleGroup as data holders with
// their events; the host presses a button or turns a toggle on for the player.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;

        public bool IsInteractable() => interactable && enabled;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        bool on;
        public ToggleGroup group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                // Turning a toggle off is always allowed here; in Unity a group without
                // allowSwitchOff turns its last lit toggle back on.
                if (value && group != null)
                    foreach (var other in group.Toggles().Where(t => t != this)) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        internal IEnumerable<Toggle> Toggles() =>
            Engine.SceneObjects().SelectMany(g => g.components.OfType<Toggle>()).Where(t => t.group == this);

        public bool AnyTogglesOn() => Toggles().Any(t => t.isOn);
        public IEnumerable<Toggle> ActiveToggles() => Toggles().Where(t => t.isOn);
    }
}
