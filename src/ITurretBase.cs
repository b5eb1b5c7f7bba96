/// <summary>
/// Marks every turret (TurretBase); nothing is called through it.
/// </summary>
public interface ITurretBase
{
}
