// Stand-in of NGUI: the camera that delivers touches to UI objects.
using UnityEngine;

/// <summary>
/// Nothing touches the screen here: the host taps an object with Click, drags it with Drag and types with
/// Type, and the messages go out as NGUI sends them.
/// </summary>
public class UICamera : MonoBehaviour
{
    /// <summary>
    /// A touch (or the mouse) and the objects it is on.
    /// </summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public GameObject current;
        public GameObject pressed;
    }

    /// <summary>
    /// The touch being delivered, null between events.
    /// </summary>
    public static MouseOrTouch currentTouch;

    /// <summary>
    /// The camera of the UICamera delivering the event.
    /// </summary>
    public static Camera currentCamera;

    public static UICamera current;

    static GameObject s_Selected;

    public Camera cachedCamera
    {
        get { return GetComponent<Camera>(); }
    }

    /// <summary>
    /// The object that has the input focus; changing it sends OnSelect(false) to the old one and OnSelect(true) to the new one.
    /// </summary>
    public static GameObject selectedObject
    {
        get { return s_Selected; }
        set
        {
            if (s_Selected == value)
            {
                return;
            }
            if (s_Selected != null)
            {
                Notify(s_Selected, "OnSelect", false);
            }
            s_Selected = value;
            if (s_Selected != null)
            {
                Notify(s_Selected, "OnSelect", true);
            }
        }
    }

    /// <summary>
    /// Sends the message to the object when it is active.
    /// </summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// The UICamera that delivers events, null when every UICamera in the scene is disabled. A scene without
    /// any UICamera still receives the host's touches.
    /// </summary>
    static bool FindEventCamera(out UICamera cam)
    {
        cam = null;
        UICamera[] all = FindObjectsOfType<UICamera>();
        foreach (UICamera c in all)
        {
            if (c.enabled)
            {
                cam = c;
                return true;
            }
        }
        return all.Length == 0;
    }

    /// <summary>
    /// A disabled button has its collider off in NGUI, so touches pass it by.
    /// </summary>
    static bool IsTouchable(GameObject go)
    {
        UIImageButton ib = go.GetComponent<UIImageButton>();
        if (ib != null && !ib.isEnabled)
        {
            return false;
        }
        UIButton b = go.GetComponent<UIButton>();
        return b == null || b.isEnabled;
    }

    static bool Begin(GameObject go)
    {
        UICamera cam;
        if (go == null || !go.activeInHierarchy || !IsTouchable(go) || !FindEventCamera(out cam))
        {
            return false;
        }
        current = cam;
        currentCamera = cam != null ? cam.cachedCamera : null;
        Vector3 p = go.transform.position;
        currentTouch = new MouseOrTouch { pos = new Vector2(p.x, p.y), current = go };
        return true;
    }

    static void End()
    {
        currentTouch = null;
        currentCamera = null;
        current = null;
    }

    /// <summary>
    /// The host's tap on the object: OnPress(true), the selection moving to it, OnPress(false) and OnClick,
    /// with currentTouch set meanwhile; a finger that holds the press lets go after holdSeconds of frames.
    /// False when the tap reaches nothing (object inactive, button disabled, UI cameras off).
    /// </summary>
    public static bool Click(GameObject go, float holdSeconds = 0f)
    {
        if (!Begin(go))
        {
            return false;
        }
        currentTouch.pressed = go;
        Notify(go, "OnPress", true);
        if (holdSeconds > 0f)
        {
            EngineHost.Run(holdSeconds);
        }
        selectedObject = go;
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
        End();
        return true;
    }

    /// <summary>
    /// The host's drag from the object by (dx, dy) pixels: OnPress(true), OnDrag with the delta (the touch
    /// moved by it), OnPress(false).
    /// </summary>
    public static bool Drag(GameObject go, Vector2 delta)
    {
        if (!Begin(go))
        {
            return false;
        }
        currentTouch.pressed = go;
        Notify(go, "OnPress", true);
        currentTouch.pos += delta;
        currentTouch.delta = delta;
        Notify(go, "OnDrag", delta);
        Notify(go, "OnPress", false);
        End();
        return true;
    }

    /// <summary>
    /// The host's typing into the object: it takes the input focus and receives the text as OnInput
    /// ("\n" submits an input field).
    /// </summary>
    public static bool Type(GameObject go, string text)
    {
        if (!Begin(go))
        {
            return false;
        }
        selectedObject = go;
        Notify(go, "OnInput", text);
        End();
        return true;
    }
}
