/// <summary>
/// The round's states, in GameManger's order.
/// </summary>
public enum GameState {
    Loading,
    ShowTask,
    Wait,
    Countdown,
    Gaming,
    TaskComCloseup,
    GameOver
}
