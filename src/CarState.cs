using System;

/// <summary>
/// A car the player owns, saved by id.
/// </summary>
[Serializable]
public class CarState
{
    public string id;
}
