/// <summary>
/// Sound ids for AudioManager.PlayAudio((int)...). Achievement (level up, promotion) takes the next
/// free id of the 1000 common-sound block of AudioClipEnum.
/// </summary>
public enum TrackEnum
{
    Achievement = 1027,
}
