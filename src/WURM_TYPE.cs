/// <summary>
/// WURM event kinds: START 0, DONE 1, HOST_CANCEL 2; NUM_OF_WURM_TYPES is 3.
/// </summary>
public enum WURM_TYPE
{
	WURM_START,
	WURM_DONE,
	WURM_HOST_CANCEL,
	NUM_OF_WURM_TYPES,
}
