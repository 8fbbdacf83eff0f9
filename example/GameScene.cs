// The example's GameScene (see Scenes.cs).
using UnityEngine;

public static partial class Scenes
{
    static void GameScene()
    {
        Label("Todo", Go("Canvas"), "GameScene");
    }
}
