/*
 * Delegate type for a method taking a WWW object and returning an IEnumerator.
 */
using System.Collections;
using UnityEngine;

public delegate IEnumerator rewardsRequestHandler(WWW www);
