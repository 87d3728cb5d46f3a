/// <summary>
/// A value kept in an EL_IDMap under the ID it gives.
/// </summary>
public interface EL_IDMapValue<T>
{
	T GetID();
}
