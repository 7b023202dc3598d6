/// <summary>
/// Which fighters the computer plays.
/// </summary>
public enum Players {
	Player1,
	Player2,
	Both
}
