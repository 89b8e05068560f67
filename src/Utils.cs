/*
 * Logging helper: CLog writes a line with its tag shown in the given rich-text colour.
 */
using UnityEngine;

public static class Utils
{
	public static void CLog(string tag, string message, string color)
	{
		Debug.Log(string.Concat("<color=", color, ">", tag, "</color> ", message));
	}
}
