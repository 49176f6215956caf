using UnityEngine;
using LoveDance.Client.Common;

namespace LoveDance.Client.Logic.Share
{
    /// <summary>
    /// The player a share photo is taken of: where it stands, its body and layer, the camera that
    /// shows it in the UI, and its sex.
    /// </summary>
    public class ShareInfo
    {
        public Transform PlayerTran = null;
        public GameObject RoleBody = null;
        public GameLayer CurrentPlayerLayer = GameLayer.Player;
        public Camera UIRoleCamera = null;
        public bool IsBoy = false;
    }
}
