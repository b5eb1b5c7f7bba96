/// <summary>
/// Garage text of a planet, filled by PlayerInfo.InitPlanetInfo.
/// </summary>
public struct PlanetData
{
	public string name;
	public string content;
	public int buyPrice;	// gems
}
