/// <summary>
/// A Blueprint subtype that declares no members of its own.
/// </summary>
public class Townhouse : Blueprint { }
