namespace LoveDance.Client.Logic
{
    /// <summary>
    /// One step of the guide's dance (AnimationLoader.DanceAniSequence): the state's name, the clip it
    /// plays and the speed it plays it at.
    /// </summary>
    public class AniState
    {
        private string m_Name = string.Empty;
        private string m_Motion = string.Empty;
        private float m_Speed = 1f;

        public AniState(string name, string motion, float speed)
        {
            m_Name = name;
            m_Motion = motion;
            m_Speed = speed;
        }

        public string Name
        {
            get { return m_Name; }
        }

        public string Motion
        {
            get { return m_Motion; }
        }

        public float Speed
        {
            get { return m_Speed; }
        }
    }
}
