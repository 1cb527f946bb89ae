/*
 * Keeps a single persistent object that asks the offer wall controller to refresh its state each
 * time the app resumes from pause.
 */
using UnityEngine;

namespace OBTARO.Facemania.API
{
	public class OfferWallUpdate : MonoBehaviour
	{
		void Start()
		{
			// The count includes this object, so a count below two means it is the only one.
			// Duplicates, or a disabled offer wall, destroy it instead.
			if (FindObjectsOfType(typeof(OfferWallUpdate)).Length < 2 && 
			    SimpleSingleton<GlobalSettings>.Instance.OfferwallEnabled)
			{
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				Destroy(gameObject);
			}
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			if (!pauseStatus)
			{//We are resuming
				SimpleSingleton<APIManager>.Instance.OfferWall.UpdateState();
			}
		}
	}
}
