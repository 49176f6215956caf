/*
 * Shows the matching questions one at a time, each with three answers, and collects the chosen
 * answer indices into one reusable message. After the third choice the answers are sent, the panel
 * hides itself and the scene moves to the door of the matched constellation.
 */
using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Constellation;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;

public class QuestionController : MonoBehaviour
{
    [SerializeField]
    private UILabel question;
    [SerializeField]
    private UILabel answerA;
    [SerializeField]
    private UILabel answerB;
    [SerializeField]
    private UILabel answerC;
    private int mAnswerCount;
    /// <summary>
    /// Reused for every answer and indexed by mAnswerCount.
    /// </summary>
    private GameMsg_C2S_SendAnswer mSendAnswerMsg = new GameMsg_C2S_SendAnswer();

    public void UpdatePanel(ConstellationQuestionInfo info)
    {
        question.text = info.question;
        answerA.text = info.answers[0];
        answerB.text = info.answers[1];
        answerC.text = info.answers[2];
    }

    void OnButtonClick(GameObject go)
    {
        // Buttons are told apart by GameObject name: A, B and C store 0, 1 and 2. Any other name
        // stores nothing but still counts as an answer.
        if (go.name == "A")
        {
            mSendAnswerMsg.answers[mAnswerCount] = 0;
        }
        else if (go.name == "B")
        {
            mSendAnswerMsg.answers[mAnswerCount] = 1;
        }
        else if (go.name == "C")
        {
            mSendAnswerMsg.answers[mAnswerCount] = 2;
        }
        mAnswerCount++;   
        // Counts 0, 1 and 2 are the three questions, and the third click raises the count to 3,
        // which sends the message. The next question comes from
        // ConstellationLobbyData.questionInfos[count], so that list needs at least three entries.
        if (mAnswerCount > 2)
        {
            NetworkMgr.SendMsg(mSendAnswerMsg);

            gameObject.SetActive(false);
            //开启相应星座小门动画
            ConstellationScene scene = CSceneBehaviour.Current.GetComponent<ConstellationScene>();
            if (scene != null)
            {
                // Uses the partner's constellation from the stored match info.
                scene.MoveToYourDoor(ConstellationLobbyData.CMatchSucInfo.m_nConstellation);
            }
        }
        else
        {
            UpdatePanel(ConstellationLobbyData.questionInfos[mAnswerCount]);
        }
    }
}
