/*
 * Static values shared by the menu and game scenes for the whole app run.
 */
using UnityEngine;

internal class Vars{
	public static float screenWid;
	public static int bgm;
	public static int snd = 1;
	
	public static SoundSource soundSource;
	public static string filename = "block0";

	public static int bestScore;

	public static int playTime;
}
