using UnityEngine;

/// <summary>
/// iOS chartboost.
/// </summary>

public class iOSCB : CommonCB
{
    #region init

    public iOSCB()
        : base()
    {
    }
    #endregion
}
