/*
 * Android variant that adds nothing of its own and uses CommonTJ's behaviour unchanged.
 */
using UnityEngine;

public class AndroidTJ : CommonTJ
{
}
