/*
 * Holds a width and height, 1024x576 by default, and logs them through Utils.CLog.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ScreenResolution {

    public int width = 1024;
    public int height = 576;
	
	public void ShowCurrentResolution()
	{
		Utils.CLog("[SETTINGS]", string.Concat("(Build only) Display resolution: ", width , "x", height), "green");
	}
}
