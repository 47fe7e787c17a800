using UnityEngine;

/// <summary>
/// Data asset listing per platform asset files.
/// </summary>

public class DataAsset : ScriptableObject
{
    public DataListAsset iOS;
    public DataListAsset android;
    public DataListAsset osx;
    public DataListAsset win;
    public DataListAsset wp8;
    public DataListAsset w8Store;
}
