/// <summary>
/// Smaller enemy kind set holding only the Stationary and Patrol values.
/// </summary>
public enum EnemyType1{ Stationary, Patrol};
