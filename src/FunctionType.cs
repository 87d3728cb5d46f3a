/// <summary>
/// The game functions a function note can unlock; the note's keys are these names.
/// </summary>
public enum FunctionType
{
	BASICS,
	EXPLORER,
}
