/// <summary>
/// Global-namespace Yes/No flag; Yes is 0, so an unset value is Yes.
/// </summary>
public enum Supported
{
	Yes,
	No_
}
