/// <summary>
/// Called when a MovementMotor has moved the player where it was asked to.
/// </summary>
public delegate void OnFinished();
