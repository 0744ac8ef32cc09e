using UnityEngine;

/// <summary>
/// Created lazily on first Instance access, like the other ClassSingleton managers.
/// </summary>
public class SaveGameManager : ClassSingleton<SaveGameManager>
{
    private Texture2D mScreenImage; // 스크린샷이 저장될 변수
    private bool mSaving; // 저장중임을 기억
}
