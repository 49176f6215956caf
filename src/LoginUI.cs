using UnityEngine;

/// <summary>
/// The entry to the login: it stands in the first scene, and comes again as the prefab
/// DynamicPrefabMgr.LoginUI after a disconnect; once started it prepares the login screen
/// (MainLogic.PrepareLogin: the login tables, the shared widgets, then the login window).
/// </summary>
public class LoginUI : MonoBehaviour
{
    private void Start()
    {
        MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.PrepareLogin());
    }
}
