/*
 * Pairs a material with a text asset, optionally loading both by name from Resources on enable and
 * dropping those references on disable; subclasses parse the pair after calling base OnEnable.
 */
using UnityEngine;
using System;

public abstract class CompoundTexture : ScriptableObject {

	
	public Material			material;
	public TextAsset		textAsset;
	public bool				loadFromResources;
	public string			materialResource;
	public string			textAssetResource;
	public bool				ignore2xResource;
	private bool			_x2;

	protected CompoundTexture() {
		
	}
	
	public bool x2 { 
		get { return _x2; }
	}
	
	public Texture texture { 
		get { return material == null ? null : material.mainTexture; }
	}	
	
	
	private T loadResource<T>(string resourceName) where T : UnityEngine.Object {
		string[] possiblePaths = {
			string.Format("{0}@2x", resourceName),
			string.Format("{0}", resourceName),
		};
		T asset = null;
		
		foreach(string sPath in possiblePaths) {
			if (!_x2 && sPath.Contains("@2x")) continue;
			asset = Resources.Load(sPath, typeof(T)) as T;
			if (asset != null) break;
		}
		return asset;
	}
	
	protected virtual void OnEnable() {
		if (loadFromResources) {
			_x2 = false;
			if (!ignore2xResource) {
			}
			loadResources();
		}		
	}
	
	protected virtual void OnDisable() {
		if (loadFromResources) {
			material = null;
			textAsset = null;
		}		
	}

	private void loadResources()
	{
		material = loadResource<Material>(materialResource);
		textAsset = loadResource<TextAsset>(textAssetResource);		
	}

}
