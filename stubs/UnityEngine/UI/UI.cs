// Stand-in for the Unity engine's UI (UnityEngine.UI): plain state, no layout or drawing.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        Material m_Material;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        public Material material
        {
            get
            {
                // Each graphic gets a new material of its own here, unlike Unity, which returns
                // one shared default material.
                if (m_Material == null) m_Material = new Material { name = "Default UI Material" };
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;

        /// <summary>Sizes the rectangle to the sprite.</summary>
        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.textureRect.width, sprite.textureRect.height);
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;

        /// <summary>Half the font size a character.</summary>
        public float preferredWidth { get { return (text ?? "").Length * fontSize * 0.5f; } }
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public Transition transition = Transition.ColorTint;
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public string text = "";

        /// <summary>What a player types: the host calls it by name.</summary>
        public void SetTextWithoutNotify(string input) { text = input; }
    }

    public class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public MovementType movementType = MovementType.Elastic;
        public RectTransform content;
    }

    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout;
    }

    public class HorizontalOrVerticalLayoutGroup : UIBehaviour
    {
        public float spacing;
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class AspectRatioFitter : UIBehaviour
    {
        public float aspectRatio = 1;
    }

    /// <summary>Nothing is drawn: a touch hits the touched object (Engine.Click) when it holds an active raycast-target graphic.</summary>
    public class GraphicRaycaster : UIBehaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            // eventData's position is not read, unlike Unity, which tests the pointer against each
            // graphic's rectangle and sorts the hits.
            Graphic graphic = Engine.s_Touched == null ? null : Engine.s_Touched.GetComponent<Graphic>();
            if (graphic != null && graphic.isActiveAndEnabled && graphic.raycastTarget) resultAppendList.Add(new RaycastResult { gameObject = Engine.s_Touched });
        }
    }
}
