// Stand-in of NGUI: the math helpers the other NGUI stand-ins share (springs, bounds of widgets, constraints).
using System;
using UnityEngine;

internal static class NGUIMath
{
    /// <summary>
    /// How far a spring of that strength moves towards its target in the time, as a fraction.
    /// </summary>
    internal static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f)
        {
            deltaTime = 1f;
        }
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float step = 0.001f * strength;
        float cumulative = 0f;
        for (int i = 0; i < ms; i++)
        {
            cumulative = Mathf.Lerp(cumulative, 1f, step);
        }
        return cumulative;
    }

    internal static float SpringLerp(float from, float to, float strength, float deltaTime)
    {
        return Mathf.Lerp(from, to, SpringLerp(strength, deltaTime));
    }

    internal static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
    }

    /// <summary>
    /// Slows the velocity down over the time and returns the distance it covers meanwhile.
    /// </summary>
    internal static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
    {
        if (deltaTime > 1f)
        {
            deltaTime = 1f;
        }
        float dampening = 1f - strength * 0.001f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        Vector3 offset = Vector3.zero;
        for (int i = 0; i < ms; i++)
        {
            offset += velocity * 0.06f;
            velocity *= dampening;
        }
        return offset;
    }

    /// <summary>
    /// The offset that brings the rectangle inside the area; a rectangle larger than the area is kept covering it.
    /// </summary>
    internal static Vector3 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        Vector2 offset = Vector2.zero;
        float contentX = maxRect.x - minRect.x;
        float contentY = maxRect.y - minRect.y;
        float areaX = maxArea.x - minArea.x;
        float areaY = maxArea.y - minArea.y;
        if (contentX > areaX)
        {
            float diff = contentX - areaX;
            minArea.x -= diff;
            maxArea.x += diff;
        }
        if (contentY > areaY)
        {
            float diff = contentY - areaY;
            minArea.y -= diff;
            maxArea.y += diff;
        }
        if (minRect.x < minArea.x)
        {
            offset.x += minArea.x - minRect.x;
        }
        if (maxRect.x > maxArea.x)
        {
            offset.x -= maxRect.x - maxArea.x;
        }
        if (minRect.y < minArea.y)
        {
            offset.y += minArea.y - minRect.y;
        }
        if (maxRect.y > maxArea.y)
        {
            offset.y -= maxRect.y - maxArea.y;
        }
        return offset;
    }

    /// <summary>
    /// The box that the active widgets under child cover, in the local space of root; found is false when there is none.
    /// </summary>
    internal static void CalculateRelativeWidgetBounds(Transform root, Transform child, out Vector3 min, out Vector3 max, out bool found)
    {
        min = Vector3.zero;
        max = Vector3.zero;
        found = false;
        foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled)
            {
                continue;
            }
            Vector2 size = w.relativeSize;
            Vector2 offset = w.pivotOffset;
            float x = (offset.x + 0.5f) * size.x;
            float y = (offset.y - 0.5f) * size.y;
            size *= 0.5f;
            Transform t = w.cachedTransform;
            Vector3[] corners =
            {
                new Vector3(x - size.x, y - size.y, 0f),
                new Vector3(x - size.x, y + size.y, 0f),
                new Vector3(x + size.x, y + size.y, 0f),
                new Vector3(x + size.x, y - size.y, 0f),
            };
            foreach (Vector3 c in corners)
            {
                Vector3 v = root.InverseTransformPoint(t.TransformPoint(c));
                if (!found)
                {
                    min = v;
                    max = v;
                    found = true;
                }
                else
                {
                    min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                    max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
                }
            }
        }
    }
}
