/*
 * An empty script that adds nothing to what MonoBehaviour gives it.
 */
using UnityEngine;

public class Rotateobject : MonoBehaviour
{
}
