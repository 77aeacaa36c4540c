// Stand-in for the Unity engine: the UI, event system and assertions namespaces. Nothing is drawn: a
// Text writes itself to the console when it shows and when it changes while shown.
using System;

namespace UnityEngine
{
    public class RectOffset
    {
        public int left, right, top, bottom;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        [SerializeField]
        string m_Text = "";

        public string text
        {
            get => m_Text;
            set
            {
                if (m_Text == value)
                    return;
                m_Text = value;
                Show();
            }
        }

        void OnEnable() => Show();

        void Show()
        {
            if (running && !string.IsNullOrEmpty(m_Text))
                Console.WriteLine(m_Text);
        }
    }

    public class LayoutElement : MonoBehaviour
    {
        public float preferredWidth, preferredHeight;
    }

    public class LayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
    }

    public class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100), spacing;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        /// <summary>Host: whether the pointer is over a UI element.</summary>
        public bool pointerOverUI;

        void OnEnable() => current = this;

        public bool IsPointerOverGameObject() => pointerOverUI;
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>Nothing here is called; the type makes the namespace that MaterialFactory names.</summary>
    public static class Assert { }
}
