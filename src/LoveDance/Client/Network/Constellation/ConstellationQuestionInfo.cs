namespace LoveDance.Client.Network.Constellation
{
    /// <summary>
    /// A question of the constellation match and its answers (three).
    /// </summary>
    public class ConstellationQuestionInfo
    {
        public string question = string.Empty;
        public string[] answers = new string[0];

        /// <summary>
        /// The question, then a count of answers and each answer.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            question = DataIn.GetPerfixString();
            ushort count = DataIn.GetUShort();
            answers = new string[count];
            for (int i = 0; i < count; i++)
            {
                answers[i] = DataIn.GetPerfixString();
            }
        }
    }
}
