/// <summary>
/// What a cat is doing: None (0) means free, and the rest name a decoration routine.
/// </summary>
public enum CharacterState {
	None = 0,
	Decoparts_Fountain2,
	Decoparts_Fountain3,
	Decoparts_FirePlace,
	Decoparts_Flower
}
