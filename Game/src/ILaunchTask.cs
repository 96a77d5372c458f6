/// <summary>
/// A task LaunchFinisher waits for before it loads the Main scene.
/// </summary>
public interface ILaunchTask
{
	bool Done();
}
