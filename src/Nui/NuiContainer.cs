/*
 * Creates plain grouping controls that have no renderer and sit at depth 0.
 */
using UnityEngine;

public class NuiContainer : NuiControl {

	public static NuiContainer Create(string name, Vector2 localPosition) {
		return Make<NuiContainer>(name, null, localPosition, 0);
	}
}
