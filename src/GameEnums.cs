/// <summary>
/// Shared enumerations with explicit integer values for country, player side, table, tween target
/// and tween repeat mode.
/// </summary>
public enum CountryType
{
    None = 0,
    China = 1,
    Japan = 2,
    Korea = 3,
    Americia = 4,
}

public enum PlayerType
{
    None = 0,
    Player = 1,
    Enemy = 2,
}

public enum Tables
{
    NameFile = 0,
}

public enum TweenObjType
{
    LocalPosition = 0,
    Rotation = 1,
    Position = 2,
    Scale = 3,
}

public enum TweenType
{
    Once = 0,
    Loop = 1,
    PingPong = 2,
}
