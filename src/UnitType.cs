/// <summary>
/// Unit categories; the player takes contact damage only from Enemy and Asteroid units.
/// </summary>
public enum UnitType
{
    Enemy = 0,
    Asteroid = 1,
    Ore = 2
}
