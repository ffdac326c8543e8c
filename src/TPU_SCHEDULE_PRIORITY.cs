/// <summary>
/// Priorities rising from TSP_OFF (0, the default) to TSP_HIGH (3).
/// </summary>
public enum TPU_SCHEDULE_PRIORITY
{
	TSP_OFF,
	TSP_LOW,
	TSP_MEDIUM,
	TSP_HIGH,
}
