/*
 * Exposes the last-awoken LevelManager through a static instance; Start is empty.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    internal static LevelManager instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }
}
