/*
 * An empty script whose only members come from MonoBehaviour.
 */
using UnityEngine;

public class targetObject : MonoBehaviour
{
}
