//
using Prime31;
//
using UnityEngine;

#pragma warning disable 0414

/// <summary>
/// Declares no members, so all its behaviour comes from CommonAMA.
/// </summary>
public class AndroidAMA : CommonAMA
{
}
