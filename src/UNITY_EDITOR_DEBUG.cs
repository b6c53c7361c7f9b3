using UnityEngine;

// デバッグ用
public static class UNITY_EDITOR_DEBUG
{
    // 終了時のデバッグ
    public static void GameClear()
    {
    }

    // ゲームを開始するデバッグ
    public static void Title()
    {
    }
}
