/*
 * Overrides nothing, so every call uses the do-nothing FAASystem defaults.
 */
using UnityEngine;
using FAA;

public class WP8FAA : FAASystem
{
}
