/*
 * An empty component that adds no fields, state or behaviour.
 */
using UnityEngine;

public class Market91 : MonoBehaviour {
}
