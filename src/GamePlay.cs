/*
 * Keeps the score in one static field, used without any GamePlay instance.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour
{
    public static int score;
}
