/*
 * Keeps the hall's inspector-set spots (the applicant and up to eight rookies) and a title object,
 * and runs the ceremony as one coroutine. StartCeremony restarts that coroutine. For each index it
 * messages this GameObject to show that rookie, waits m_fRookieShowTime, then hides it, and after
 * the last one it asks for the praise button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// The ceremony hall level: where the applicant and the rookies (slots 1 to 8) stand, and the
    /// ceremony itself, which shows each rookie in turn (ShowRookie, HideRookie sent to the scene)
    /// and then opens the praise (ShowPraiseBtn).
    /// </summary>
    public class CeremonySceneBehaviour : CSceneBehaviour
    {
        [SerializeField]
        private GameObject m_UIRoot;

        [SerializeField]
        private Transform m_TransApplicant;

        [SerializeField]
        private Transform[] m_TransRookies = new Transform[8];

        [SerializeField]
        private GameObject m_GoPlayerTitle;

        [SerializeField]
        private float m_fRookieShowTime = 3f;

        public GameObject UIRoot
        {
            get { return m_UIRoot; }
        }

        public Transform TransApplicant
        {
            get { return m_TransApplicant; }
        }

        /// <summary>
        /// Slots count from 1: index 1 gives m_TransRookies[0] and 8 gives [7]. Zero, negatives or
        /// anything past the array length give null.
        /// </summary>
        public Transform GetRookieTransByIndex(int index)
        {
            return index >= 1 && index <= m_TransRookies.Length ? m_TransRookies[index - 1] : null;
        }

        public void StartCeremony(List<int> rookieIndexes)
        {
            // Stopping first keeps a second call from running two ceremonies at once.
            StopAllCoroutines();
            StartCoroutine(PlayCeremony(rookieIndexes));
        }

        public void StopCeremony()
        {
            StopAllCoroutines();
            if (m_GoPlayerTitle != null)
            {
                m_GoPlayerTitle.SetActive(false);
            }
        }

        public void ShowPlayerTitle()
        {
            if (m_GoPlayerTitle != null)
            {
                m_GoPlayerTitle.SetActive(true);
            }
        }

        private IEnumerator PlayCeremony(List<int> rookieIndexes)
        {
            // An empty list sends ShowPraiseBtn at once. The list must not change while the
            // ceremony is running.
            foreach (int index in rookieIndexes)
            {
                SendMessage("ShowRookie", index, SendMessageOptions.DontRequireReceiver);
                // With three rookies at 3 seconds each, the praise comes about 9 seconds after the
                // start.
                yield return new WaitForSeconds(m_fRookieShowTime);
                SendMessage("HideRookie", SendMessageOptions.DontRequireReceiver);
            }
            SendMessage("ShowPraiseBtn", SendMessageOptions.DontRequireReceiver);
        }
    }
}
