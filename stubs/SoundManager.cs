// Stand-in for SoundManager, the audio plug-in: there is no audio device here, so it keeps what
// plays and what is muted, and prints each call.
using System;

public class SoundManager
{
	public static string music, lastSFX;
	public static bool musicMuted, sfxMuted;

	public static void StopMusicImmediately()
	{
		music = null;
		Console.WriteLine("sound: music stops");
	}

	public static void PlayConnection(string connection, bool loop, int index)
	{
		music = connection;
		Console.WriteLine("sound: music plays " + connection);
	}

	public static void MuteMusic(bool mute) => Console.WriteLine("sound: music muted " + (musicMuted = mute));
	public static void MuteSFX(bool mute) => Console.WriteLine("sound: effects muted " + (sfxMuted = mute));

	public static void PlaySFX(string clip)
	{
		lastSFX = clip;
		Console.WriteLine("sound: effect " + clip);
	}
}
