using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// The stage of a match, sent by the server as the bytes of the song's stage file: UTF-8 text, one
/// entry a line, a key and its values split by tabs or spaces ('#' starts a comment):
/// offset SECONDS (music before round 1), roundtime SECONDS, dancetime SECONDS (dancing starts),
/// matchtime SECONDS (music ends), kspeed FACTOR (ball speed), bpm BEATS (of the song, the stage
/// dance speed's base), showtime BEGIN END (rounds, 1-based),
/// round SLOT... (the next round's slots, as the mode's ball values). Each mode keeps its rounds.
/// </summary>
public abstract class CMatchStageInfo
{
	public float mOffset;
	public float mDanceTime;
	public float mMatchTime;
	public float mKSpeed = 1f;
	public float mBPM = PlayerStageStyle.DefaultBpm;
	private float m_RoundTime;

	public float RoundTime
	{
		get { return m_RoundTime; }
	}

	public void LoadStage(byte[] data)
	{
		ClearRounds();
		string[] lines = Encoding.UTF8.GetString(data).Split('\n');
		foreach (string line in lines)
		{
			string text = line;
			int comment = text.IndexOf('#');
			if (comment >= 0)
			{
				text = text.Substring(0, comment);
			}
			string[] parts = text.Split(new char[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
			{
				continue;
			}
			int[] values = new int[parts.Length - 1];
			switch (parts[0])
			{
				case "offset":
					mOffset = ParseFloat(parts[1]);
					break;
				case "roundtime":
					m_RoundTime = ParseFloat(parts[1]);
					break;
				case "dancetime":
					mDanceTime = ParseFloat(parts[1]);
					break;
				case "matchtime":
					mMatchTime = ParseFloat(parts[1]);
					break;
				case "kspeed":
					mKSpeed = ParseFloat(parts[1]);
					break;
				case "bpm":
					mBPM = ParseFloat(parts[1]);
					break;
				case "showtime":
					AddShowTime(int.Parse(parts[1]), int.Parse(parts[2]));
					break;
				case "round":
					for (int i = 0; i < values.Length; i++)
					{
						values[i] = int.Parse(parts[i + 1]);
					}
					AddRound(values);
					break;
			}
		}
	}

	static float ParseFloat(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	protected abstract void ClearRounds();

	protected abstract void AddShowTime(int beginRound, int endRound);

	/// <summary>
	/// The next round, its slots as ball values.
	/// </summary>
	protected abstract void AddRound(int[] slots);
}
