namespace OBTARO.Facemania.Models
{
	/// <summary>
	/// A level left unfinished and the playtime it had reached; saved inside PlayerModel.
	/// </summary>
	public class PausedLevelModel
	{
		[SerializeThis]
		private int _level;

		[SerializeThis]
		private float _playtime;

		public int Level { get { return _level; } }
		public float Playtime { get { return _playtime; } }

		public PausedLevelModel()
		{
		}

		public PausedLevelModel(int level, float playtime)
		{
			_level = level;
			_playtime = playtime;
		}
	}
}
