using UnityEngine;

namespace Tortavel.Utils.UserInterface
{
	/// <summary>
	/// Lays its active children out in rows of maxPerLine cells, each row centred, rows going
	/// down from the grid's origin.
	/// </summary>
	public class UIAdvancedGrid : MonoBehaviour
	{
		public float cellWidth = 200f;
		public float cellHeight = 200f;
		public int maxPerLine = 0;

		private void Start()
		{
			Reposition();
		}

		private void Reposition()
		{
			int count = 0;
			for (int i = 0; i < transform.childCount; i++)
			{
				if (transform.GetChild(i).gameObject.activeSelf)
				{
					count++;
				}
			}

			int perLine = maxPerLine > 0 ? maxPerLine : count;
			int index = 0;
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				if (!child.gameObject.activeSelf)
				{
					continue;
				}

				int row = index / perLine;
				int inRow = Mathf.Min(perLine, count - row * perLine);
				float x = (index % perLine - (inRow - 1) * 0.5f) * cellWidth;
				child.localPosition = new Vector3(x, -row * cellHeight, child.localPosition.z);
				index++;
			}
		}
	}
}
