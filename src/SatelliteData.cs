/// <summary>
/// Garage text of a moon, filled by PlayerInfo.InitMoonInfo.
/// </summary>
public struct SatelliteData
{
	public string name;
	public string content;
}
