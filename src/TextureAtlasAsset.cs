/*
 * Parses the text asset into a TextureAtlas once base loading leaves both the material and the
 * text asset present; refresh rebuilds it through OnDisable then OnEnable.
 */
using UnityEngine;

public class TextureAtlasAsset : CompoundTexture {
	
	protected TextureAtlas _textureAtlas;
	public TextureAtlasAsset() {		
	}
	
	public TextureAtlas theTextureAtlas { 
		get { return _textureAtlas; }
	}
	
	protected override void OnEnable() 
	{
		base.OnEnable();
		createTextureAtlas();
	}
	
	protected override void OnDisable() {
		_textureAtlas = null;
		base.OnDisable();
	}
	
	
	protected void createTextureAtlas() {
		if (material != null && textAsset != null) {
			_textureAtlas = new TextureAtlas(textAsset.text);
		}
	}

	public void refresh() {
		// Flag as unloaded to force recreation of the texture atlas
		OnDisable();
		OnEnable();
	}	
}
