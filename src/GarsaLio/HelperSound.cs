/*
 * Plays a sound by enum through AudioController and returns its audio ID for later stopping. The
 * ID is an empty string when the name is unknown or nothing played, and StopSound ignores empty
 * IDs.
 */
using BunnyBonker;

namespace GarsaLio
{
	public class HelperSound
	{
		internal static string PlaySound(SoundNames name)
		{
			string soundName = SoundData.getSoundName(name);
			if (!string.IsNullOrEmpty(soundName))
			{
				AudioObject audioObject = AudioController.Play(soundName);
				if (audioObject != null)
				{
					return audioObject.audioID;
				}
			}
			return string.Empty;
		}

		internal static void StopSound(string audioID)
		{
			if (!string.IsNullOrEmpty(audioID))
			{
				AudioController.Stop(audioID);
			}
		}
	}
}
