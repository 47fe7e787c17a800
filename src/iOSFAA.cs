/*
 * Overrides nothing, so every call falls back to the FAASystem defaults.
 */
using UnityEngine;
using FAA;

public class iOSFAA : FAASystem
{
}
