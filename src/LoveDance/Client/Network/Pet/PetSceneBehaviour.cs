/*
 * Holds references to the pet room's scene objects, assigned in the Unity inspector, and hands
 * them out through read-only properties. It has no logic of its own; the getters are its only
 * members besides the fields, and nothing here changes a reference after the scene loads.
 */
using UnityEngine;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// The pet room level: its FSM and camera, the incubator's price, time and level labels and
    /// countdown, where the pet and the egg stand, and the places (with their top-left and
    /// bottom-right corners) the pet guide points at.
    /// </summary>
    public class PetSceneBehaviour : CSceneBehaviour
    {
        /// <summary>
        /// SerializeField lets Unity fill these private fields from the scene, while code outside
        /// the class can only read them through the getters below.
        /// </summary>
        [SerializeField] private PlayMakerFSM m_PetSceneFSM;
        [SerializeField] private GameObject m_LabelGroup;
        [SerializeField] private GameObject m_TransCountdown;
        [SerializeField] private UISprite m_PreNumPic;
        [SerializeField] private UISimpleGrid m_GridCountDown;
        [SerializeField] private Camera m_UseCamera;
        [SerializeField] private UISprite m_PicMoney;
        [SerializeField] private UILabel m_TxtPayValue;
        [SerializeField] private UILabel m_TxtTimeValue;
        [SerializeField] private UILabel m_TxtIncubatorLevel;
        [SerializeField] private UITweener m_TweenAllTitle;
        [SerializeField] private Transform m_PetPos;
        [SerializeField] private Transform m_PetEggPos;
        /// <summary>
        /// Each guide place follows one pattern: the Dock transform, then its TL and BR corners; a
        /// new place needs all three fields and all three getters.
        /// </summary>
        [SerializeField] private Transform m_HatchSpeedUpDock;
        [SerializeField] private Transform m_HatchSpeedUpDockTL;
        [SerializeField] private Transform m_HatchSpeedUpDockBR;
        [SerializeField] private Transform m_IncubationDock;
        [SerializeField] private Transform m_IncubationDockTL;
        [SerializeField] private Transform m_IncubationDockBR;
        [SerializeField] private Transform m_HatchBtnDock;
        [SerializeField] private Transform m_HatchBtnDockTL;
        [SerializeField] private Transform m_HatchBtnDockBR;
        [SerializeField] private Transform m_HatchShellDock;
        [SerializeField] private Transform m_HatchShellDockTL;
        [SerializeField] private Transform m_HatchShellDockBR;
        [SerializeField] private Transform m_MyPetDock;
        [SerializeField] private Transform m_MyPetDockTL;
        [SerializeField] private Transform m_MyPetDockBR;
        /// <summary>
        /// The level-up dock is the only place with no TL and BR corners.
        /// </summary>
        [SerializeField] private Transform m_HatchLevelUpDock;

        /// <summary>
        /// Each getter returns the field as assigned; a field left empty in the inspector gives
        /// null, so a caller cannot count on every reference being set in every scene.
        /// </summary>
        public PlayMakerFSM PetSceneFSM { get { return m_PetSceneFSM; } }
        public GameObject LabelGroup { get { return m_LabelGroup; } }
        public GameObject TransCountdown { get { return m_TransCountdown; } }
        public UISprite PreNumPic { get { return m_PreNumPic; } }
        public UISimpleGrid GridCountDown { get { return m_GridCountDown; } }
        public Camera UseCamera { get { return m_UseCamera; } }
        public UISprite PicMoney { get { return m_PicMoney; } }
        public UILabel TxtPayValue { get { return m_TxtPayValue; } }
        public UILabel TxtTimeValue { get { return m_TxtTimeValue; } }
        public UILabel TxtIncubatorLevel { get { return m_TxtIncubatorLevel; } }
        public UITweener TweenAllTitle { get { return m_TweenAllTitle; } }
        public Transform PetPos { get { return m_PetPos; } }
        public Transform PetEggPos { get { return m_PetEggPos; } }
        /// <summary>
        /// The getters keep the same Dock, TL, BR order as the fields, one group per place.
        /// </summary>
        public Transform HatchSpeedUpDock { get { return m_HatchSpeedUpDock; } }
        public Transform HatchSpeedUpDockTL { get { return m_HatchSpeedUpDockTL; } }
        public Transform HatchSpeedUpDockBR { get { return m_HatchSpeedUpDockBR; } }
        public Transform IncubationDock { get { return m_IncubationDock; } }
        public Transform IncubationDockTL { get { return m_IncubationDockTL; } }
        public Transform IncubationDockBR { get { return m_IncubationDockBR; } }
        public Transform HatchBtnDock { get { return m_HatchBtnDock; } }
        public Transform HatchBtnDockTL { get { return m_HatchBtnDockTL; } }
        public Transform HatchBtnDockBR { get { return m_HatchBtnDockBR; } }
        public Transform HatchShellDock { get { return m_HatchShellDock; } }
        public Transform HatchShellDockTL { get { return m_HatchShellDockTL; } }
        public Transform HatchShellDockBR { get { return m_HatchShellDockBR; } }
        public Transform MyPetDock { get { return m_MyPetDock; } }
        public Transform MyPetDockTL { get { return m_MyPetDockTL; } }
        public Transform MyPetDockBR { get { return m_MyPetDockBR; } }
        public Transform HatchLevelUpDock { get { return m_HatchLevelUpDock; } }
    }
}
