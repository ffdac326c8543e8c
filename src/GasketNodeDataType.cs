/// <summary>
/// Marks node data as either real or behavior, with no other kinds.
/// </summary>
public enum GasketNodeDataType
{
    GNDT_REAL,
    GNDT_BEHAVIOR,
}
