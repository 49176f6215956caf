using UnityEngine;

namespace LoveDance.Client.Logic
{
    /// <summary>
    /// Lets the object it is on turn the pages of the UIOverlappedGrid above it: presses and drags on
    /// it go to the grid while it is enabled.
    /// </summary>
    public class UIOverlappedContents : MonoBehaviour
    {
        private UIOverlappedGrid m_Grid = null;

        private UIOverlappedGrid Grid
        {
            get
            {
                if (m_Grid == null)
                {
                    m_Grid = NGUITools.FindInParents<UIOverlappedGrid>(gameObject);
                }
                return m_Grid;
            }
        }

        private void OnPress(bool isPressed)
        {
            if (enabled && Grid != null)
            {
                Grid.Press(isPressed);
            }
        }

        private void OnDrag(Vector2 delta)
        {
            if (enabled && Grid != null)
            {
                Grid.Drag(delta);
            }
        }
    }
}
