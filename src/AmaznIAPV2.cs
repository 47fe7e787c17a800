/*
 * Concrete AndroidIAP subclass that adds nothing beyond an empty public constructor.
 */
using UnityEngine;

public class AmaznIAPV2 : AndroidIAP
{
	public AmaznIAPV2()
	{
	}
}
