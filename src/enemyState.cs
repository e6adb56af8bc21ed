/// <summary>
/// An enemy's state: OnEnable sets Idle and onDead sets Dead, and shots, Play's aiming and
/// EventBlock.cleared all treat Dead enemies as out.
/// </summary>
public enum enemyState
{
	Idle,
	Alert,
	Attack,
	Dead
}
