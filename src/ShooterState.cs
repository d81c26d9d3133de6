/// <summary>
/// The shooter's current action: idle, moving, firing or reloading.
/// </summary>
public enum ShooterState
{
		Idle,
		Move,
		Fire,
		Reload
}
