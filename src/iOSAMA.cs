using UnityEngine;

/// <summary>
/// iOS AMA.
/// </summary>

public class iOSAMA : CommonAMA
{
    #region init

    public iOSAMA()
        : base()
    {
    }
    #endregion
}
