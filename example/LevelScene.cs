using UnityEngine;

public static partial class Scenes
{
    static void BuildLevel(int level)
    {
    }

    static void RegisterLevelPrefabs()
    {
    }
}
