/*
 * A search popup passes the typed text to the handler given through SetHandler when confirmed.
 * Cancel clears the field without notifying anyone.
 */
using UnityEngine;

public interface IUISearchHandler
{
    void OnSearch( string value );
}

public class SearchUI : MonoBehaviour {

    [SerializeField]
	private UIInput m_inputText = null;

    IUISearchHandler mUISearchHander = null;

    public void SetHandler(IUISearchHandler handler)
    {
        mUISearchHander = handler;
    }

	// Use this for initialization
	void Start () 
    {
        GlobalFunc.SetFont(gameObject);
	}
    private void InitWnd()
    {
        m_inputText.text = string.Empty;
    }

    /// <summary>
    /// The handler runs before InitWnd clears the field, so it receives the text that was typed.
    /// </summary>
    private void OnConfirmClick(GameObject obj)
    {
        gameObject.SetActive(false);
        OnHideUI();
        InitWnd();
    }

    private void OnCancelClick(GameObject obj)
    {
        InitWnd();
        gameObject.SetActive(false);
    }
    
    private void OnHideUI()
    {
        if (mUISearchHander != null)
        {
            mUISearchHander.OnSearch(m_inputText.text);
        }
    }
}
