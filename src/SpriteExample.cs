/*
 * Each component sets the static instance on Awake; the last awakened wins.
 */
using UnityEngine;

public class SpriteExample : MonoBehaviour {

	public static SpriteExample instance;
	public SuSprite MainAtlasSpriteToClone;
	public FontSheetAsset fontSheetAsset;

	protected void Awake() {
		instance = this;
	}
}
