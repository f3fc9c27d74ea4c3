namespace PlayerCreation {
    /// <summary>
    /// Defines the type of the player
    /// </summary>
    public enum PlayerType {
        AI,
        HUMAN
    }
}
