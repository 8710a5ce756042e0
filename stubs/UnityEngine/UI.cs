// Stand-in for Unity's UI package: UnityEngine.UI components (values held, nothing drawn).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>
        /// A plain field here; Unity's setter also refreshes the button's transition visuals.
        /// </summary>
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class Outline : Behaviour
    {
    }
}
