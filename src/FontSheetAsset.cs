/*
 * Parses the text asset into a FontSheet once base loading leaves both the material and the text
 * asset present; refresh rebuilds it by disabling and then re-enabling.
 */
using UnityEngine;

public class FontSheetAsset : CompoundTexture {
	
	protected FontSheet _fontSheet;
	public FontSheetAsset() {		
	}
	
	public FontSheet theFontSheet { 
		get { return _fontSheet; }
	}
	
	protected override void OnEnable() 
	{
		base.OnEnable();
		createFontSheet();
	}
	
	protected override void OnDisable() {
		_fontSheet = null;
		base.OnDisable();
	}
	
	protected void createFontSheet() {
		if (material != null && textAsset != null) {
			_fontSheet = new FontSheet(textAsset.text);
		}
	}

	public void refresh() {
		// Flag as unloaded to force recreation of the font sheet
		OnDisable();
		OnEnable();
	}	
}
