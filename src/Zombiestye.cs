/// <summary>
/// The kind of game a zombie was spawned for; ZombieManager marks endless spawns.
/// </summary>
public enum Zombiestye {
	endless
}
