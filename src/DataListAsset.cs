/*
 * Finds an assigned text asset by comparing the hash code of each asset name with that of the
 * requested name, returning the first match or null.
 */
using UnityEngine;
using System.Linq;

public class DataListAsset : ScriptableObject
{
    public TextAsset[] textAssets;


    public TextAsset GetTextAsset(string name)
    {
        TextAsset textAsset = null;
        if (textAssets != null)
        {
            int hash   = name.GetHashCode();
            textAsset = textAssets.FirstOrDefault(asset => asset != null && asset.name.GetHashCode() == hash);
        }

        return textAsset;
    }
}
