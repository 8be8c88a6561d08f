/// <summary>
/// Lists four action stages: not running, running, paused and complete.
/// </summary>
public enum ActionState	{
	ActionNotRunning,
	ActionRun,
	ActionPause,
	ActionComplete
}
