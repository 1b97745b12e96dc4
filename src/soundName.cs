/// <summary>
/// The sound effects SoundManager plays, in the order of its clips.
/// </summary>
public enum soundName {
	SE_Enter,
	SE_Time_Over,
	SE_DoorOpen,
	SE_Elevator,
	SE_Ending
}
