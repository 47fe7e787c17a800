/*
 * Wraps a single string so it can be stored as a Unity asset.
 */
using UnityEngine;

public class StringAsset : ScriptableObject {

	public StringAsset() {		
	}

	public string	theString;	
}
