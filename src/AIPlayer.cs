/// <summary>
/// Marker subclass for a computer player.
/// </summary>
public class AIPlayer : Player { }
