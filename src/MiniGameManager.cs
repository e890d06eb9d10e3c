/*
 * Holds an instrument count, raised by one per instrument command line.
 */
using UnityEngine;

public class MiniGameManager : MonoBehaviour
{
    public int instrumentCount;
}
