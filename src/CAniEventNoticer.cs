using UnityEngine;

/// <summary>
/// Forwards the events of an Animation's clips to another object. It sits on the Animation's
/// GameObject, where the clips' events are called; AddAniEvent points an event at this component,
/// which sends the event's own function, with the event, to the object given in Bind.
/// </summary>
public class CAniEventNoticer : MonoBehaviour
{
    private const string ForwardFunction = "OnAniEvent";

    private Animation m_Animation = null;
    private GameObject m_Receiver = null;

    /// <summary>
    /// False, and nothing bound, when either is missing.
    /// </summary>
    public bool Bind(Animation ani, GameObject receiver)
    {
        if (ani == null || receiver == null)
        {
            Debug.LogError("CAniEventNoticer Bind failed, the animation and the receiver can not be null.");
            return false;
        }
        m_Animation = ani;
        m_Receiver = receiver;
        return true;
    }

    /// <summary>
    /// Adds the event to the clip named clipName (a state name of the bound Animation, or the name
    /// of a clip it plays); aniEvent.functionName is what the receiver is sent.
    /// </summary>
    public void AddAniEvent(string clipName, AnimationEvent aniEvent)
    {
        AnimationClip clip = FindClip(clipName);
        if (clip == null || aniEvent == null)
        {
            Debug.LogError("CAniEventNoticer AddAniEvent failed, no clip " + clipName);
            return;
        }
        aniEvent.stringParameter = aniEvent.functionName;
        aniEvent.functionName = ForwardFunction;
        clip.AddEvent(aniEvent);
    }

    private AnimationClip FindClip(string clipName)
    {
        if (m_Animation == null || string.IsNullOrEmpty(clipName))
        {
            return null;
        }
        AnimationClip clip = m_Animation.GetClip(clipName);
        if (clip == null)
        {
            foreach (AnimationState state in m_Animation)
            {
                if (state.clip != null && state.clip.name == clipName)
                {
                    return state.clip;
                }
            }
        }
        return clip;
    }

    private void OnAniEvent(AnimationEvent aniEvent)
    {
        if (m_Receiver != null)
        {
            m_Receiver.SendMessage(aniEvent.stringParameter, aniEvent, SendMessageOptions.DontRequireReceiver);
        }
    }
}
