// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.Events): Graphic, Text, Image, Selectable, Button, ColorBlock, GraphicRaycaster, UnityEvent.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// Listener lists, a button that fires them on click, and property holders for graphics, text,
    /// images and colors; nothing is drawn.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        // The listeners wired to it, as the Inspector shows them: each one's target and method.
        public int GetPersistentEventCount() => calls.Count;
        public Object GetPersistentTarget(int index) => calls[index].Target as Object;
        public string GetPersistentMethodName(int index) => calls[index].Method.Name;
        public void Invoke()
        {
            foreach (var c in calls.ToArray())
                try { c(); } catch (Exception e) { Engine.Error(e); }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : UIBehaviour
    {
        Color c = Color.white;
        public virtual Color color { get => c; set => c = value; }
        public bool raycastTarget { get; set; } = true;
        /// <summary>
        /// Sets color's alpha at once and ignores duration and ignoreTimeScale, unlike Unity, which
        /// fades the rendered alpha over time and leaves color unchanged.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { var k = color; k.a = alpha; color = k; }
    }

    public abstract class MaskableGraphic : Graphic { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Text : MaskableGraphic
    {
        string t = "";
        public virtual string text { get => t; set => t = value ?? ""; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        float fill = 1f;
        public Sprite sprite { get; set; }
        /// <summary>
        /// Reads and writes sprite itself, unlike Unity, where the override is a separate sprite
        /// shown in its place.
        /// </summary>
        public Sprite overrideSprite { get => sprite; set => sprite = value; }
        public Type type { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public bool preserveAspect { get; set; }
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = new Color(1, 1, 1, 1), highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1),
            pressedColor = new Color(0.7843137f, 0.7843137f, 0.7843137f, 1), selectedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1),
            disabledColor = new Color(0.7843137f, 0.7843137f, 0.7843137f, 0.5f), colorMultiplier = 1, fadeDuration = 0.1f,
        };
    }

    public class Selectable : UIBehaviour
    {
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        public bool IsInteractable() => interactable;
    }

    // The host "clicks" with onClick.Invoke() or through IPointerClickHandler.
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && interactable) onClick.Invoke(); }
    }

    public class GraphicRaycaster : BaseRaycaster { }
}
