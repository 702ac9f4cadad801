/// <summary>
/// 游戏状态
/// </summary>
public enum EU_GAME_STATE {
    enum_game_state_ready,
    enum_game_state_running,
}

/// <summary>
/// 游戏管理
/// </summary>
public class GameMgr {

    /// <summary>
    /// 单例实例
    /// </summary>
    public static readonly GameMgr Instance = new GameMgr();

    /// <summary>
    /// 当前游戏状态
    /// </summary>
    public EU_GAME_STATE m_euGameState;
}
