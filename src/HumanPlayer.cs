/// <summary>
/// Marker subclass for a player at the controls.
/// </summary>
public class HumanPlayer : Player { }
