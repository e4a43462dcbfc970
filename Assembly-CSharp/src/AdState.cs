/*
 * Holds one static integer, adView, shared process-wide and starting at zero.
 */
using UnityEngine;

class AdState
{
	public static int adView = 0;

}
