/*
 * Adds two public fields, an availability flag and a played percentage, to VGLSystem without
 * overriding anything.
 */
using UnityEngine;

public class EditorVGL : VGLSystem
{
	public bool adAvailable      = true;
	public int  percentagePlayed = 100;
}
