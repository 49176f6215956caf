// Stand-in of NGUI: forwards the presses, drags and scrolls on an object to the draggable panel it belongs to.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    void Start()
    {
        if (draggablePanel == null)
        {
            draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        }
    }

    void OnPress(bool pressed)
    {
        if (enabled && gameObject.activeInHierarchy && draggablePanel != null)
        {
            draggablePanel.Press(pressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && gameObject.activeInHierarchy && draggablePanel != null)
        {
            draggablePanel.Drag();
        }
    }

    void OnScroll(float delta)
    {
        if (enabled && gameObject.activeInHierarchy && draggablePanel != null)
        {
            draggablePanel.Scroll(delta);
        }
    }
}
