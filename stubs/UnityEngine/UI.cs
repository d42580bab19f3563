// Stand-in for the Unity UI (no renderer): the state of texts, images, buttons, sliders and layout
// groups, and the button and slider behaviour that the game's scripts rely on.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField]
        private Color graphicColor = Color.white;

        public virtual Color color
        {
            get { return graphicColor; }
            set { graphicColor = value; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField]
        private Sprite imageSprite;
        [SerializeField]
        private float fill = 1;

        public Sprite sprite
        {
            get { return imageSprite; }
            set { imageSprite = value; }
        }

        /// <summary>
        /// Clamped to the 0 to 1 range.
        /// </summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Max(0, Math.Min(1, value)); }
        }
    }

    public class Text : Graphic
    {
        [SerializeField]
        private string content = string.Empty;

        public virtual string text
        {
            get { return content; }
            set { content = value; }
        }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField]
        private bool isInteractable = true;
        [SerializeField]
        private Image targetImage;

        public bool interactable
        {
            get { return isInteractable; }
            set { isInteractable = value; }
        }

        /// <summary>
        /// The image that shows the state: the one set, else the Image on the same object.
        /// </summary>
        public Image image
        {
            get { return targetImage ?? GetComponent<Image>(); }
            set { targetImage = value; }
        }

        public bool IsInteractable()
        {
            return isInteractable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return clicked; }
            set { clicked = value; }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Press();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            Press();
        }

        /// <summary>
        /// Only an active, interactable button calls its listeners.
        /// </summary>
        void Press()
        {
            if (isActiveAndEnabled && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    /// <summary>
    /// A horizontal slider from 0 to 1 over the width of its RectTransform.
    /// </summary>
    public class Slider : Selectable, IDragHandler
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private float sliderValue;
        [SerializeField]
        private SliderEvent valueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        /// <summary>
        /// Clamped to 0..1; listeners hear only a real change.
        /// </summary>
        public virtual float value
        {
            get { return sliderValue; }
            set
            {
                float clamped = Math.Max(0, Math.Min(1, value));
                if (clamped != sliderValue)
                {
                    sliderValue = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }

        /// <summary>
        /// Moves the handle to the pointer, measured across the slider's own rectangle.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !IsInteractable())
            {
                return;
            }
            var rectTransform = (RectTransform)transform;
            value = (eventData.position.x - rectTransform.anchoredPosition.x - rectTransform.rect.x) / rectTransform.rect.width;
        }
    }

    public class LayoutGroup : MonoBehaviour
    {
        [SerializeField]
        private RectOffset layoutPadding = new RectOffset();

        public RectOffset padding
        {
            get { return layoutPadding; }
            set { layoutPadding = value; }
        }
    }

    /// <summary>
    /// Holds the grid settings; there is no renderer to lay the cells out for.
    /// </summary>
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible,
            FixedColumnCount
        }

        public Vector2 cellSize;
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount;
    }
}
