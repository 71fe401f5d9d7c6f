/// <summary>
/// The game modes. Only EndlessMode is started; it is the default.
/// </summary>
public enum Scenemode {
	EndlessMode,
	DeathMode,
	SceondMode
}
