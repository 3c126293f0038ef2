/// <summary>
/// Something Persistence loads when registered and saves on demand.
/// </summary>
public interface IPersistable
{
	void Save();
	void Load();
}
