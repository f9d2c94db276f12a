/// <summary>
/// The characters that PlayerChange can show.
/// </summary>
public enum PlayerType {
    easy,
    hard,
    BT
}
