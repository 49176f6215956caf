using UnityEngine;

/// <summary>
/// Base of the items of a DragpanelItemCache: items in a grid that scrolls inside a draggable panel.
/// </summary>
public class DragpanelItem : CacheItemBase
{
    /// <summary>
    /// What lets the item drag its panel; the cache points it at the panel when it creates the
    /// item. By default the one on the item's own object.
    /// </summary>
    public virtual UIDragPanelContents DragPanelContents
    {
        get { return GetComponent<UIDragPanelContents>(); }
    }

    /// <summary>
    /// Called when the cache lets the item go; it is hidden until taken again.
    /// </summary>
    public virtual void OnHideItem()
    {
        gameObject.SetActive(false);
    }
}
