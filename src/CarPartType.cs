/// <summary>
/// The car parts CarBehaviour can report as open; TRUNK is the only one.
/// </summary>
public enum CarPartType
{
	TRUNK
}
