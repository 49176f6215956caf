/*
 * Checks that DragpanelItemCache lays its items out in the UISimpleGrid one cell width apart.
 * After ResetCache, the cache is expected to hand back the same hidden items in their old order
 * and cells rather than make new ones.
 */
using UnityEngine;
using Xunit;

public class GridTests
{
    [Fact]
    public void CacheReusesItsItemsInTheirCellsAfterAReset()
    {
        EngineHost.Reset();
        GameObject prefab = new GameObject("AnnounItem");
        prefab.AddComponent<AnnounItem>();
        GameObject gridObject = new GameObject("Grid");
        UISimpleGrid grid = gridObject.AddComponent<UISimpleGrid>();

        DragpanelItemCache<AnnounItem> cache = new DragpanelItemCache<AnnounItem>(prefab, grid);
        AnnounItem first = cache.OccupyItem();
        AnnounItem second = cache.OccupyItem();
        AnnounItem third = cache.OccupyItem();
        Assert.Equal(3, gridObject.transform.childCount);
        Assert.Equal(new Vector3(0f, 0f, 0f), first.transform.localPosition);
        Assert.Equal(new Vector3(grid.CellWidth * 2, 0f, 0f), third.transform.localPosition);

        // Reset hides every item but leaves it a child of the grid, so the child count is still 3
        // at the end.
        cache.ResetCache();
        Assert.Empty(cache.ItemList);
        Assert.False(first.gameObject.activeSelf);

        Assert.Same(first, cache.OccupyItem());
        Assert.Same(second, cache.OccupyItem());
        Assert.Equal(new[] { first, second }, cache.ItemList);
        Assert.True(second.gameObject.activeSelf);
        Assert.False(third.gameObject.activeSelf);
        Assert.Equal(3, gridObject.transform.childCount);
    }
}
