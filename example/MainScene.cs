using UnityEngine;

public static partial class Scenes
{
    static void BuildMain()
    {
    }

    static void RegisterMainPrefabs()
    {
    }
}
