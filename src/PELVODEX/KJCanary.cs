using UnityEngine;

namespace PELVODEX
{
	public class KJCanary
	{
		/// <summary>
		/// Plays the clip of that name from Resources.
		/// </summary>
		public static void PlaySoundGameClips(string clipName)
		{
			AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>(clipName), Vector3.zero);
		}
	}
}
