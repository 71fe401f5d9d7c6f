/// <summary>
/// The type of ZombieDamageReceiver.myState; the scripts name no state.
/// </summary>
public enum ZombieState {
}
