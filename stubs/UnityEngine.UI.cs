// Stand-in for Unity's UI (UnityEngine.UI), its event system (UnityEngine.EventSystems) and its
// events (UnityEngine.Events): only what src/ and the example call. Engine.Screen draws them.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// How a scene joins a button to the methods it calls.
    /// </summary>
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public virtual Texture mainTexture
        {
            get { return null; }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        /// <summary>
        /// The sprite's texture; null without a sprite.
        /// </summary>
        public override Texture mainTexture
        {
            get { return sprite == null ? null : sprite.texture; }
        }
    }

    public class Outline : Behaviour
    {
    }

    /// <summary>
    /// The height controls the width: each canvas update sets the width to height × aspectRatio.
    /// </summary>
    public class AspectRatioFitter : Behaviour
    {
        public float aspectRatio = 1f;

        internal void Apply()
        {
            var rect = (RectTransform)transform;
            rect.sizeDelta = new Vector2(rect.sizeDelta.y * aspectRatio, rect.sizeDelta.y);
        }
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }
}
