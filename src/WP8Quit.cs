/*
 * Empty Unity component with nothing defined inside its class body.
 */
using UnityEngine;

public class WP8Quit : MonoBehaviour {
}
