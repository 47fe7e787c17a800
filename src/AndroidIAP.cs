/*
 * Abstract IAPSystem base for the Android store classes, adding only a protected constructor.
 */
using UnityEngine;

public abstract class AndroidIAP : IAPSystem
{
	protected AndroidIAP()
	{
	}
}
